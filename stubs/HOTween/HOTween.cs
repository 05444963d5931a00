// Stand-in for the HOTween tweening library (Holoville.HOTween): HOTween.To moves one property of
// the target to the end value that its plug-in names, over the duration after the delay, on the
// engine's frames, then calls OnComplete.
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}

	public class TweenParms
	{
		internal string _property;
		internal ABSTweenPlugin _plugin;
		internal float _delay;
		internal TweenDelegate.TweenCallback _onComplete;

		public TweenParms Prop(string p_propName, ABSTweenPlugin p_plugin)
		{
			// A second Prop call replaces the first here, so one tween moves only one property;
			// the real TweenParms keeps every Prop call and tweens all of those properties
			// together.
			_property = p_propName;
			_plugin = p_plugin;
			return this;
		}

		public TweenParms Delay(float p_delay)
		{
			_delay = p_delay;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
		{
			_onComplete = p_function;
			return this;
		}
	}

	public class Tweener
	{
		readonly object _target;
		readonly float _duration;
		readonly TweenParms _parms;
		float _elapsed;
		object _start;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			_target = target;
			_duration = duration;
			_parms = parms;
		}

		// Advances by the frame's time; true once the tween has ended.
		internal bool update(float deltaTime)
		{
			_elapsed += deltaTime;
			if (_elapsed < _parms._delay) return false;
			PropertyInfo property = _target.GetType().GetProperty(_parms._property);
			FieldInfo field = _target.GetType().GetField(_parms._property);
			if (_start == null) _start = property != null ? property.GetValue(_target) : field.GetValue(_target);
			float t = _duration <= 0f ? 1f : Mathf.Clamp01((_elapsed - _parms._delay) / _duration);
			object value = _parms._plugin.lerp(_start, t);
			if (property != null) property.SetValue(_target, value);
			else field.SetValue(_target, value);
			if (t < 1f) return false;
			if (_parms._onComplete != null) _parms._onComplete();
			return true;
		}
	}

	public static class HOTween
	{
		static List<Tweener> _tweens = new List<Tweener>();
		static GameObject _runner;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (!_runner)
			{
				_runner = new GameObject("HOTween");
				Object.DontDestroyOnLoad(_runner);
				_runner.AddComponent<HOTweenRunner>();
			}
			Tweener tween = new Tweener(p_target, p_duration, p_parms);
			_tweens.Add(tween);
			return tween;
		}

		internal static void update()
		{
			foreach (Tweener tween in _tweens.ToArray())
			{
				if (tween.update(Time.deltaTime)) _tweens.Remove(tween);
			}
		}
	}

	internal class HOTweenRunner : MonoBehaviour
	{
		void Update() { HOTween.update(); }
	}
}

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		internal abstract object lerp(object start, float t);
	}

	public class PlugColor : ABSTweenPlugin
	{
		readonly Color _end;

		public PlugColor(Color p_endVal) { _end = p_endVal; }

		internal override object lerp(object start, float t) { return Color.Lerp((Color)start, _end, t); }
	}
}
