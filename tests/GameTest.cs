using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, PlayerPrefs and files, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty world with its own save folder.
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Engine.Reset();
		freshProgram();
	}

	// The game's statics as the first test finds them, before any game code ran: what a new start of the program has.
	static readonly List<KeyValuePair<FieldInfo, object>> startStatics = readStatics();

	static List<KeyValuePair<FieldInfo, object>> readStatics()
	{
		List<KeyValuePair<FieldInfo, object>> list = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GameSession).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						list.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		return list;
	}

	// Every static of the game back to its start value (the save folder read anew, nothing loaded, no mode, level or
	// replay left by an earlier test); a list or object it starts with is made anew, as its initializer makes it.
	protected static void freshProgram()
	{
		foreach (KeyValuePair<FieldInfo, object> p in startStatics)
		{
			object v = p.Value;
			if (v is Array)
				v = ((Array)v).Clone();
			else if (v is System.Collections.ICollection)
				v = Activator.CreateInstance(v.GetType(), v);
			else if (v != null && !(v is string) && !(v is Delegate) && !v.GetType().IsValueType)
				v = Activator.CreateInstance(v.GetType());
			p.Key.SetValue(null, v);
		}
	}

	protected static void click(Transform t)
	{
		Assert.True(t.gameObject.activeInHierarchy, t.name);
		Button b = t.GetComponent<Button>();
		Assert.True(b.interactable, t.name);
		b.onClick.Invoke();
		Engine.Frame();
	}

	// The end of a round and the saves run on threads of their own, in real time: frames run until they are done.
	protected static void waitFor(Func<bool> done, string what)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done() && sw.ElapsedMilliseconds < 20000)
		{
			Thread.Sleep(1);
			Engine.Frame();
		}
		Assert.True(done(), what);
	}

	// A touch pulled across the screen in half a second, as the player's drag does.
	protected static void drag(Vector3 from, Vector3 to)
	{
		Engine.SetPointer(from.x, from.y, true);
		Engine.Frame();
		for (int i = 1; i <= 15; i++)
		{
			Vector3 p = Vector3.Lerp(from, to, i / 15f);
			Engine.SetPointer(p.x, p.y, true);
			Engine.Frame();
		}
		Engine.SetPointer(to.x, to.y, false);
		Engine.Frame();
	}

	protected static void waitForSave()
	{
		waitFor(() => SaveLeagueThread.instance == null, "the save");
	}

	// The game's first scene: the object holding InitLang, which loads StartScene.
	protected void start()
	{
		new GameObject("InitLang").AddComponent<InitLang>();
		Engine.Run(1f);
	}

	protected static GameObject root(string name)
	{
		foreach (GameObject g in Engine.Roots())
			if (g.name == name && g.activeInHierarchy)
				return g;
		return null;
	}

	public void Dispose()
	{
		Engine.Reset();
		try
		{
			Directory.Delete(dataPath, true);
		}
		catch (IOException)
		{
		}
	}
}
