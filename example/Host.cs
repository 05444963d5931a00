// The host's part: settings from the command line, then the menu scene, then one typed command a
// line: frames N, key NAME down|up, tap IMAGE [K], screen.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Host
{
	public static void start(string[] args)
	{
		// Options are read as name-value pairs, and a last name with no value after it is skipped
		// by the loop bound; an unknown name throws before any scene is loaded.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--prefs": PlayerPrefs.path = args[i + 1]; break;
				case "--idnet": Idnet.I.dataPath = args[i + 1]; break;
				case "--nickname": Idnet.I.nickname = args[i + 1]; break;
				// Enum.Parse throws on a name that is not a RuntimePlatform member.
				case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]); break;
				case "--url": Application.absoluteURL = args[i + 1]; break;
				default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
		// Both builders are registered before the menu loads, so a later load of the Gameplay name
		// can find its builder.
		Scenes.register();
		EngineHost.loadScene(Scenes.MENU);
	}

	/// <summary>Runs one command and answers what it prints.</summary>
	public static string execute(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # give an empty answer, which Program does not
		// print.
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		switch (words[0])
		{
			case "frames":
				// The loop stops early once a quit is requested; a missing or non-numeric count
				// throws.
				for (int n = int.Parse(words[1]); n > 0 && !EngineHost.quitRequested; n--) EngineHost.runFrame();
				return "";
			case "key":
				// Any word other than down releases the key.
				Input.setKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[2] == "down");
				return "";
			case "tap":
				return tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
			case "screen":
				return screen();
		}
		return "unknown command: " + line.Trim();
	}

	static string tap(string image, int k)
	{
		foreach (UIObject o in UI.visibleElements())
		{
			UIButton button = o as UIButton;
			// k counts down over the visible buttons with that image, so tap btn_back.png 2 hits
			// the second one; a k of 0 or less never reaches 0 and ends in no button.
			if (button != null && button.imageName == image && --k == 0)
			{
				return UI.tap(button) ? "" : "disabled: " + image;
			}
		}
		return "no button: " + image;
	}

	static string screen()
	{
		StringBuilder s = new StringBuilder();
		foreach (UIObject o in UI.visibleElements())
		{
			if (o is UITextInstance)
			{
				List<string> lines = new List<string>();
				// Each line of a multi-line text is trimmed and joined with spaces, so it prints
				// as one line.
				foreach (string part in ((UITextInstance)o).text.Split('\n')) lines.Add(part.Trim());
				s.AppendLine("text: " + string.Join(" ", lines));
			}
			else if (o is UIButton)
			{
				s.AppendLine("button: " + ((UIButton)o).imageName + (((UIButton)o).disabled ? " (disabled)" : ""));
			}
		}
		// TrimEnd drops the last line break, and a screen with nothing visible answers an empty
		// string.
		return s.ToString().TrimEnd();
	}
}
