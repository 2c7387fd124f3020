// The start: registers the scene layouts, loads "Splash", which goes on to "main", and runs the
// game from commands typed on standard input, one a line, until it ends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>
	/// Reset comes first because it empties Resources.registered, which Register then fills. "load
	/// Splash" keeps running frames until both Splash and main are built.
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		Layouts.Register();
		Do("load Splash");
	}

	// Each input is one frame, and a frame that switches scenes is followed by the new scene's
	// first; wait runs frames of 0.02 s.
	public static void Do(string line)
	{
		// Runs of spaces are ignored, and a blank line does nothing and runs no frame.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				// A missing argument throws IndexOutOfRangeException, which the catch below
				// prints.
				case "click": Click(w[1]); break;
				case "hold": case "release": Input.SetKey(w[1], w[0] == "hold"); break;
				case "tilt": Input.acceleration.x = float.Parse(w[1]); break;
				// The phase name matches regardless of case. The touch lasts one frame, because
				// the loop below clears Input.touches after every frame it runs.
				case "touch": Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) } }; break;
				// The frame count is rounded: "wait 1" runs 50 frames, while "wait 0.01" gives
				// 0.5, which rounds to even, so no frame runs. The follow-up loop is skipped.
				case "wait": Engine.Run(float.Parse(w[1])); return;
				case "load": SceneManager.LoadScene(w[1]); break;
				case "prefs": foreach (var p in PlayerPrefs.stored) Console.WriteLine(p.Key + " = " + p.Value); return;
				case "show": Show(); return;
				default: Console.WriteLine("commands: click Type.Method, hold KEY, release KEY, tilt X, touch PHASE X Y, wait SECONDS, load SCENE, prefs, show"); return;
			}
			// loads starts at -1, so at least one frame runs, and frames repeat while the last one
			// loaded a scene. For "load Splash", the first frame builds Splash, whose layout
			// queues main, and the second builds main. The third loads nothing and ends the loop.
			for (int loads = -1; loads != Engine.loads; Input.touches = new Touch[0])
			{
				loads = Engine.loads;
				Engine.Frame();
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot do '" + line + "': " + e.Message);
		}
	}

	// A UI button's OnClick: the public method on the active behaviour of that type, unless a
	// Button that the behaviour holds is not interactable.
	static void Click(string target)
	{
		string[] tm = target.Split('.');
		// The target is split on '.', so the type name cannot carry a namespace. It is looked up
		// in the game's assembly, then in the one holding the ads script.
		Type type = typeof(Drive).Assembly.GetType(tm[0]) ?? typeof(GoogleMobileAdsDemoScript).Assembly.GetType(tm[0]);
		Object b = type == null ? null : Object.FindObjectOfType(type);
		if (!b) throw new ArgumentException("no active " + tm[0]);
		// Any public field of the behaviour that holds a non-interactable Button blocks the click.
		if (type.GetFields().Select(f => f.GetValue(b)).OfType<Button>().Any(button => !button.interactable))
		{
			Console.WriteLine(target + ": the button is disabled");
			return;
		}
		// An unknown method name gives null here, and the call throws into Do's catch. An
		// exception from inside the method is printed, and the frames still run.
		try { type.GetMethod(tm[1]).Invoke(b, null); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
	}

	static IEnumerable<T> All<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>();

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + (Time.timeScale == 0 ? " (time frozen)" : ""));
		Console.WriteLine("canvases: " + string.Join(", ", All<Canvas>().Where(c => c.enabled).Select(c => c.gameObject.name)));
		Console.WriteLine("images: " + string.Join(", ", All<RawImage>().Where(r => r.enabled).Select(r => r.gameObject.name + (r.texture ? "=" + r.texture.name : ""))));
		Console.WriteLine("texts: " + string.Join(", ", All<Text>().Select(t => t.gameObject.name + "=" + t.text)));
		Console.WriteLine("disabled buttons: " + string.Join(", ", All<Button>().Where(b => !b.interactable).Select(b => b.gameObject.name)));
		Console.WriteLine("playing: " + string.Join(", ", All<AudioSource>().Where(a => a.isPlaying).Select(a => a.gameObject.name)));
		Console.WriteLine("sizes: " + string.Join(", ", All<RectTransform>().Where(r => r.sizeDelta.x != 0).Select(r => r.gameObject.name + " " + r.sizeDelta.x + "x" + r.sizeDelta.y)));
		foreach (carRotation c in All<carRotation>())
			Console.WriteLine("showcase car " + c.gameObject.name + ", yaw " + c.transform.eulerAngles.y.ToString("0.0") + (c.rotate ? ", spinning" : ""));
		GameObject car = GameObject.FindWithTag("car");
		// Nothing more is printed outside PlayArea or when no live object is tagged car.
		if (Application.loadedLevelName != "PlayArea" || !car) return;
		Console.WriteLine("car " + car.name + " at " + car.transform.position + ", yaw " + car.transform.eulerAngles.y.ToString("0.0") + ", speed " + car.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.0")
			+ ", camera at " + GameObject.Find("Main Camera").transform.position);
		Console.WriteLine("road: " + string.Join(", ", All<Transform>().Where(t => t.gameObject.name.StartsWith("PATH_") || t.gameObject.name.StartsWith("RoadObj")).Select(t => t.gameObject.name + " z " + t.position.z)));
		Console.WriteLine("animations played: " + string.Join(", ", All<Animator>().Select(a => a.gameObject.name + " " + a.played.Count)));
		foreach (Transform t in All<Transform>())
		{
			float ahead = t.position.z - car.transform.position.z;
			// && binds tighter than ||. So objects tagged other than Untagged and car, or any
			// explosion, are listed when they lie from 20 behind to 600 ahead of the car along z.
			if ((t.tag != "Untagged" && t.tag != "car" || t.GetComponent<explosion>()) && ahead >= -20 && ahead <= 600)
				Console.WriteLine("  " + t.tag + " " + t.gameObject.name + " at " + t.position);
		}
	}
}
