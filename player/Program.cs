// The start: a console player that does the engine's part. It builds the scenes (Scenes.cs), runs
// frames only when told, takes typed commands from standard input and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int prefs = Array.IndexOf(args, "--prefs");
		Boot(args.Contains("--android"), prefs >= 0 ? args[prefs + 1] : "playerprefs.txt");
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>Starts the game as a fresh run would: as an Android phone or on the desktop, at scene splash.</summary>
	public static void Boot(bool android, string prefs)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		SystemInfo.deviceType = android ? DeviceType.Handheld : DeviceType.Desktop;
		Input.touchScreen = android;
		PlayerPrefs.path = prefs;
		EtceteraAndroidManager.alertButtonClickedEvent = null;
		Scenes.Register();
		Engine.Load("splash");
	}

	public static void Command(string line)
	{
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = a.Length > 1 ? line.Substring(line.IndexOf(a[1])) : "";
		try
		{
			switch (a.FirstOrDefault())
			{
				case null: return;
				case "wait":
					for (int n = (int)Math.Round(float.Parse(a[1]) / Engine.frameTime); n > 0 && !Application.quitting; n--) Engine.Frame();
					return;
				case "click":
					var g = GameObject.Find(rest);
					if (g == null) Console.WriteLine("no active object " + rest);
					else
					{
						var at = Screen(g);
						Press(at, at, 0);
					}
					return;
				case "tap":
					Press(Point(a, 1), Point(a, 1), 0);
					return;
				case "drag":
					Press(Point(a, 1), Point(a, 3), 10);
					return;
				case "key":
					if (rest != "Escape") Console.WriteLine("no key " + rest);
					Input.escape = rest == "Escape";
					Engine.Frame();
					return;
				case "alert":
					// The press, then a frame in which a scene that it opens starts.
					EtceteraAndroidManager.Press(rest);
					Engine.Frame();
					Engine.Frame();
					return;
				case "show":
					Show();
					return;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
		}
		Console.WriteLine("unknown command: " + line + " (wait S, click NAME, tap X Y, drag X1 Y1 X2 Y2, key Escape, alert LABEL, show)");
	}

	static Vector2 Point(string[] a, int i) => new Vector2(float.Parse(a[i]), float.Parse(a[i + 1]));

	/// <summary>Presses at from, moves to to over that many frames (or holds a frame), and releases there.</summary>
	static void Press(Vector2 from, Vector2 to, int moves)
	{
		Frame(TouchPhase.Began, from);
		for (int i = 1; i <= moves; i++) Frame(TouchPhase.Moved, from + (to - from) * ((float)i / moves));
		if (moves == 0) Frame(TouchPhase.Stationary, from);
		Frame(TouchPhase.Ended, to);
	}

	static void Frame(TouchPhase phase, Vector2 at)
	{
		if (Application.quitting) return;
		Input.pointer = phase;
		Input.mousePosition = at;
		Engine.Frame();
	}

	/// <summary>The camera that draws an object: its sprite's render camera, else the main camera.</summary>
	static Camera Drawer(GameObject g) => g.GetComponent(typeof(exSprite)) is exSprite s && s.renderCamera != null ? s.renderCamera : Camera.main;

	static Vector3 Screen(GameObject g) => Drawer(g) is Camera c ? c.WorldToScreenPoint(g.transform.position) : Vector3.zero;

	static void Show()
	{
		Console.WriteLine("screen " + Application.loadedLevelName);
		foreach (var g in Engine.objects.Where(o => o.live))
		{
			var p = Screen(g);
			string line = g.name + " (" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")";
			var sprite = g.GetComponent(typeof(exSprite)) as exSprite;
			if (sprite is exSpriteFont font) line += " text \"" + font.text + "\"";
			else if (sprite != null) line += " color (" + string.Join(", ", new[] { sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a }.Select(c => c.ToString("0.##"))) + ")";
			var r = g.transform.rotation.eulerAngles;
			if (r.x != 0 || r.y != 0 || r.z != 0) line += " rotation (" + r.x + ", " + r.y + ", " + r.z + ")";
			if (g.animation != null) line += " animation " + g.animation.playing;
			Console.WriteLine(line);
		}
	}
}
