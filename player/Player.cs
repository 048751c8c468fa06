// The start: a console program that does the engine's part for the game's scripts on the engine
// stand-in, and no more. It fills the scene table (Scenes.cs), loads the first scene, runs the frame
// loop at the engine's pace until Application.Quit or the frame limit, and sends each line read from
// standard input to the object it names, as a tap would. The game's log goes to standard output.
//
//   dotnet run --project player [-- [--offline] [frames]]
//
// Online (the default) it logs in to the game-server stand-in (stubs/GameServer) that the patch files
// in stubs/GameServer/Patch name; --offline takes the code's own no-server path.
// An input line is "<object or component name> <method> [argument]", e.g. "Press OnClick"; it waits
// until an active object of that name, or a component of that type on an active object (the newest
// of them), is there with its collider on (if it has one), its scripts started and no longer moving
// (Moving), while no pop-up is closing (Closing), while no loader's screen or fade covers the
// scene and while no career map's stage animation plays (Animating); a manual's page takes one
// touch, once its tips have shown (Untouchable); "<name>#<n>" names the n-th active object of that
// name in the scene, in the order of the tree. "<name> OnPress true" holds a touch down on it,
// "<name> OnPress false" lets it go; "<name> OnInput <text>" types the text, in which "\b" is a
// backspace (it removes the last character).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		bool offline = false;
		int frames = int.MaxValue;
		foreach (string arg in args)
		{
			if (arg == "--offline")
			{
				offline = true;
			}
			else
			{
				frames = int.Parse(arg);
			}
		}

		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				lines.Enqueue(line);
			}
		});
		reader.IsBackground = true;
		reader.Start();

		Start(offline);
		Stopwatch clock = Stopwatch.StartNew();
		string held = null;
		while (!EngineHost.QuitRequested && EngineHost.FrameCount < frames)
		{
			// One tap a frame at most, as a person taps: what a tap destroys is gone before the next.
			string line;
			if (lines.TryPeek(out line))
			{
				if (Send(line))
				{
					lines.TryDequeue(out line);
					held = null;
				}
				else if (line != held)
				{
					held = line;
					Console.WriteLine("(waiting for " + line + ")");
				}
			}
			EngineHost.Frame();
			int ahead = (int)(EngineHost.FrameCount * 1000L / 30 - clock.ElapsedMilliseconds);
			if (ahead > 0)
			{
				Thread.Sleep(ahead);
			}
		}
	}

	/// <summary>
	/// Fills the scene table and loads the first scene, as the engine does when the game starts.
	/// </summary>
	public static void Start(bool offline)
	{
		Scenes.Register(offline);
		Application.LoadLevelAsync(Scenes.First);
	}

	/// <summary>
	/// Sends "method [argument]" to the object the line names; false while no such object is there.
	/// </summary>
	public static bool Send(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2)
		{
			return true;
		}
		// No tap gets through the loader's screen, which covers a scene until the scene is ready
		// and takes it away, or the global GUI's screen-wide collider, on while a fade is.
		if ((ZpGlobals.SceneM != null && ZpGlobals.SceneM.m_RootOfLoader != null) || (ZpGlobals.GlobalGUI != null && ZpGlobals.GlobalGUI.m_Collider.enabled) || Animating())
		{
			return false;
		}
		// "<name>#<n>": the n-th active object of that name in the scene, in the order of the tree
		// (the n-th row's button of a list: each row holds its own).
		string[] indexed = words[0].Split('#');
		GameObject target = indexed.Length > 1 ? Nth(indexed[0], int.Parse(indexed[1])) : GameObject.Find(words[0]);
		if (target == null)
		{
			// Of several, the newest: the one on top.
			Type type = FindType(words[0]);
			UnityEngine.Object[] found = type != null ? UnityEngine.Object.FindObjectsOfType(type) : new UnityEngine.Object[0];
			Component component = found.Length > 0 ? found[found.Length - 1] as Component : null;
			target = component != null ? component.gameObject : null;
		}
		// A button whose collider is off, whose scripts have not started, or that is still moving
		// (a pop-up opening or closing), takes no tap yet.
		if (target == null || target.GetComponent<Collider>() != null && !target.GetComponent<Collider>().enabled || !EngineHost.Started(target) || Moving(target) || Unseen(target) || Closing() || Untouchable(target))
		{
			return false;
		}
		Console.WriteLine("> " + line);
		if (words.Length > 2)
		{
			// "OnPress true" holds a touch down on the object, "OnPress false" lets it go; in typed
			// text, "\b" is a backspace.
			target.SendMessage(words[1], words[1] == "OnPress" ? (object)bool.Parse(words[2]) : words[2].Replace("\\b", "\b"), SendMessageOptions.RequireReceiver);
		}
		else
		{
			target.SendMessage(words[1], SendMessageOptions.RequireReceiver);
		}
		return true;
	}

	// A person taps once what the tap lands on has stopped moving: while a tween that plays once
	// runs on the object's root or under it (a pop-up opening or closing, a menu sliding in).
	private static bool Moving(GameObject target)
	{
		foreach (UITweener tween in target.transform.root.GetComponentsInChildren<UITweener>())
		{
			if (tween.enabled && tween.style == UITweener.Style.Once)
			{
				return true;
			}
		}
		return false;
	}

	// A person waits for the career map's stage animation (its entry, the token's walk), whose
	// taps the map drops, unless a pop-up that the animation waits on is open over it.
	private static bool Animating()
	{
		ZpCareerMode map = ZpGlobals.SceneM != null ? ZpGlobals.SceneM.CareerMode : null;
		return map != null && map.m_bPlayStageAnimation && (ZpGlobals.GlobalGUI == null || !ZpGlobals.GlobalGUI.IsExistPopup());
	}

	// A pop-up that is closing still covers the screen under it: a person taps there once it is
	// gone (its scale's tween shrinks it to nothing).
	private static bool Closing()
	{
		foreach (ZpPopupDialogBase popup in UnityEngine.Object.FindObjectsOfType(typeof(ZpPopupDialogBase)))
		{
			TweenScale tween = popup.m_TweenScale != null ? popup.m_TweenScale.GetComponent<TweenScale>() : null;
			if (tween != null && tween.enabled && tween.style == UITweener.Style.Once && tween.to == Vector3.zero)
			{
				return true;
			}
		}
		return false;
	}

	// A manual's page takes a touch (the manual's own button's) once its tips have shown, and the
	// first one only (ZpTutorial_MANUAL.OnTouchNextStep drops the others): a person touches each
	// page once, then.
	private static ZpTutorial_Manual_STEP s_pageTouched;

	private static bool Untouchable(GameObject target)
	{
		UIButtonMessage touch = target.GetComponent<UIButtonMessage>();
		ZpTutorial_MANUAL manual = touch != null && touch.target != null ? touch.target.GetComponent<ZpTutorial_MANUAL>() : null;
		if (manual == null)
		{
			return false;
		}
		ZpTutorial_Manual_STEP page = manual.GetComponentsInChildren<ZpTutorial_Manual_STEP>().Where(step => !step.IsCompleted).OrderBy(step => step.m_nStep).FirstOrDefault();
		if (page == null || !page.IsShowEnd() || page == s_pageTouched)
		{
			return true;
		}
		s_pageTouched = page;
		return false;
	}

	// A tap reaches no object while the camera that takes the taps of its scene is off (the career
	// map's camera, during the map's own moves).
	private static bool Unseen(GameObject target)
	{
		foreach (UICamera camera in target.transform.root.GetComponentsInChildren<UICamera>())
		{
			if (!camera.enabled)
			{
				return true;
			}
		}
		return false;
	}

	private static GameObject Nth(string name, int n)
	{
		foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			Transform root = (Transform)found;
			if (root.parent == null && (root = Nth(root, name, ref n)) != null)
			{
				return root.gameObject;
			}
		}
		return null;
	}

	private static Transform Nth(Transform node, string name, ref int n)
	{
		if (!node.gameObject.activeInHierarchy)
		{
			return null;
		}
		if (node.name == name && --n == 0)
		{
			return node;
		}
		foreach (Transform child in node)
		{
			Transform found = Nth(child, name, ref n);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	private static Type FindType(string name)
	{
		foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type type = assembly.GetType(name);
			if (type != null && typeof(Component).IsAssignableFrom(type))
			{
				return type;
			}
		}
		return null;
	}
}
