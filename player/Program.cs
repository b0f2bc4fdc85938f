using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// The start: does what the game's first scene does (the object holding InitLang), then plays frames
// on the engine stand-in and reads the player's commands, one a line, from standard input.
public static class Program
{
	public static void Main()
	{
		new GameObject("InitLang").AddComponent<InitLang>();
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] a = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			switch (a[0])
			{
			case "screen":
				StringBuilder sb = new StringBuilder();
				foreach (GameObject g in Engine.Roots())
					dump(g.transform, g.name, sb);
				Console.Write(sb.ToString());
				break;
			case "tap":
				tap(line.Trim().Substring(4).Trim());
				break;
			case "type":
				InputField input = find(a.Length > 1 ? a[1] : "")?.GetComponent<InputField>();
				if (input == null)
					Console.WriteLine("no input field at " + (a.Length > 1 ? a[1] : ""));
				else
					input.text = a.Length > 2 ? a[2] : "";
				Engine.Frame();
				break;
			case "slide":
				slide(a.Length > 1 ? a[1] : "", a.Length > 2 ? a[2] : "0");
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
				Engine.Frame();
				Engine.Frame();
				break;
			case "drag":
				drag(line.Trim().Substring(5).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
				break;
			case "wait":
				// The game saves and ends rounds on threads of its own, which run in real time: each
				// simulated frame gives them a little of it, as a device's frames would.
				for (int i = (int)Math.Round(num(a[1]) * 30); i > 0; i--)
				{
					Engine.Frame();
					Thread.Sleep(2);
				}
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("unknown command: " + a[0]);
				break;
			}
		}
	}

	static float num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// An object by its path from a root, among active objects; "name#2" is the third of that name
	// (list rows all bear their prefab's name).
	static GameObject find(string path)
	{
		Transform found = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			int dex = 0;
			int hash = part.LastIndexOf('#');
			if (hash > 0 && int.TryParse(part.Substring(hash + 1), out dex))
				name = part.Substring(0, hash);
			List<Transform> level = new List<Transform>();
			if (found == null)
			{
				foreach (GameObject g in Engine.Roots())
					level.Add(g.transform);
			}
			else
			{
				for (int i = 0; i < found.childCount; i++)
					level.Add(found.GetChild(i));
			}
			level = level.FindAll(t => t.name == name && t.gameObject.activeInHierarchy);
			if (dex >= level.Count)
				return null;
			found = level[dex];
		}
		return found == null ? null : found.gameObject;
	}

	static void tap(string path)
	{
		GameObject g = find(path);
		Button b = g == null ? null : g.GetComponent<Button>();
		if (b == null)
			Console.WriteLine("no button at " + path);
		else if (!b.interactable || !b.enabled)
			Console.WriteLine("button not interactable: " + path);
		else if (!reachable(b.transform))
			Console.WriteLine("button not reachable (its canvas takes no taps): " + path);
		else
		{
			// As Unity's event system does, an exception in a click is logged and the game goes on.
			try
			{
				b.onClick.Invoke();
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + e);
			}
		}
		Engine.Frame();
	}

	// The Slider at that path gets the value, as a finger moving its handle would (its onValueChanged runs).
	static void slide(string path, string value)
	{
		GameObject g = find(path);
		Slider s = g == null ? null : g.GetComponent<Slider>();
		if (s == null)
			Console.WriteLine("no slider at " + path);
		else if (!s.interactable || !s.enabled)
			Console.WriteLine("slider not interactable: " + path);
		else
		{
			try
			{
				s.value = num(value);
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + e);
			}
		}
		Engine.Frame();
	}

	// As Unity's event system: a tap reaches a button only through its enabled canvas and that canvas's enabled
	// GraphicRaycaster, and no CanvasGroup above it may be set not interactable.
	static bool reachable(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			CanvasGroup g = t.GetComponent<CanvasGroup>();
			if (g != null && !g.interactable)
				return false;
			Canvas c = t.GetComponent<Canvas>();
			if (c != null)
			{
				GraphicRaycaster r = t.GetComponent<GraphicRaycaster>();
				return c.enabled && (r == null || r.enabled);
			}
		}
		return true;
	}

	// A touch goes down at the first point, moves to the second over the given time, and lifts.
	static void drag(string[] a)
	{
		float x1 = num(a[0]), y1 = num(a[1]), x2 = num(a[2]), y2 = num(a[3]), seconds = num(a[4]);
		int frames = Math.Max(1, (int)Math.Round(seconds * 30));
		Engine.SetPointer(x1, y1, true);
		Engine.Frame();
		for (int i = 1; i <= frames; i++)
		{
			Engine.SetPointer(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames, true);
			Engine.Frame();
		}
		Engine.SetPointer(x2, y2, false);
		Engine.Frame();
	}

	static void dump(Transform t, string path, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		sb.Append(path).Append(" [");
		Component[] cs = t.GetComponents<Component>();
		for (int i = 0; i < cs.Length; i++)
		{
			if (cs[i] is Transform)
				continue;
			sb.Append(cs[i].GetType().Name);
			if (cs[i] is Text)
				sb.Append(" \"").Append(((Text)cs[i]).text).Append('"');
			else if (cs[i] is Button)
				sb.Append(((Button)cs[i]).interactable ? " on" : " off");
			else if (cs[i] is InputField)
				sb.Append(" \"").Append(((InputField)cs[i]).text).Append('"');
			else if (cs[i] is Slider)
				sb.Append(' ').Append(((Slider)cs[i]).value.ToString(CultureInfo.InvariantCulture));
			else if (cs[i] is Image && ((Image)cs[i]).sprite != null)
				sb.Append(" sprite=").Append(((Image)cs[i]).sprite.name);
			if (i < cs.Length - 1)
				sb.Append(", ");
		}
		sb.Append("]\n");
		for (int i = 0; i < t.childCount; i++)
			dump(t.GetChild(i), path + "/" + t.GetChild(i).name, sb);
	}
}
