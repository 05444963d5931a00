// Starts the game afresh for each test, as a new run of the program would: every static of the
// game and the stand-ins back to its first value, the menu scene loaded through the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs");
	public static string idnet = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".idnet");

	static Dictionary<FieldInfo, object> _firstValues;

	// Every static field of the game and the stand-ins back to the value it had when the process
	// started; collections, which all start empty, are made anew.
	public static void reset(bool keepSaves = false)
	{
		if (_firstValues == null)
		{
			_firstValues = new Dictionary<FieldInfo, object>();
			foreach (Assembly a in new Assembly[] { typeof(GameLogic).Assembly, typeof(EngineHost).Assembly })
			{
				foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				{
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsLiteral && !f.IsInitOnly) _firstValues[f] = f.GetValue(null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in _firstValues)
		{
			object value = pair.Value;
			if (value is Array) value = ((Array)value).Clone();
			else if (value is ICollection || (value != null && value.GetType().Name.StartsWith("HashSet"))) value = Activator.CreateInstance(value.GetType());
			pair.Key.SetValue(null, value);
		}
		if (!keepSaves)
		{
			File.Delete(prefs);
			File.Delete(idnet);
		}
		Debug.output = TextWriter.Null;
	}

	/// <summary>A fresh start of the program with these options, on saves kept from before when asked.</summary>
	public static void start(bool keepSaves = false, params string[] options)
	{
		reset(keepSaves);
		Host.start(new string[] { "--prefs", prefs, "--idnet", idnet }.Concat(options).ToArray());
	}

	public static string run(params string[] commands)
	{
		return string.Join("\n", commands.Select(Host.execute).Where(s => s.Length > 0));
	}

	public static T find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	public static object field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}
}
