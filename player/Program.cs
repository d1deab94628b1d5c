// The start: plays the Unity player's part. It makes the build's levels, loads level 0 and reads
// commands from standard input, one a line (see README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The invariant culture makes the command parsing and the printed positions that follow
		// use a dot as the decimal mark.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// The first argument, when given, is the save folder. Otherwise it is .aventura in the
		// user's home. The folder is created before any level runs.
		Application.persistentDataPath = args.Length > 0 ? Path.GetFullPath(args[0])
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".aventura");
		Directory.CreateDirectory(Application.persistentDataPath);
		Escenas.Registra();
		Application.LoadLevel(0);
		// Two frames run before the first command is read, fewer if a quit is requested.
		Frames(2);
		string linea;
		while (!Engine.QuitRequested && (linea = Console.ReadLine()) != null)
		{
			// An ArgumentException prints its message and reading goes on. Any other exception
			// ends the program.
			try { Ejecuta(linea.Trim()); }
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
		}
		// Reaching the end of input quits, unless a quit was already requested.
		if (!Engine.QuitRequested) Application.Quit();
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
	}

	/// <summary>An active object by name (or by the text it shows), or a world point "X Y".</summary>
	static Vector3 Donde(string que)
	{
		string[] xy = que.Split(' ');
		// Two numbers make a world point: "2 3" gives (2, 3, 0). Otherwise the name is matched
		// against active object names, then against the text of active text sprites, taking the
		// first match in Engine.Objects order.
		if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y))
			return new Vector3(x, y, 0);
		GameObject g = Engine.Objects.FirstOrDefault(o => o.active && o.name == que)
			?? Engine.Objects.FirstOrDefault(o => o.active && o.GetComponent<OTTextSprite>() && o.GetComponent<OTTextSprite>().text == que);
		if (!g) throw new ArgumentException("No active object: " + que);
		return g.transform.position;
	}

	static void Apunta(string que) => Engine.SetPointer(Camera.main.WorldToScreenPoint(Donde(que)));

	/// <summary>Runs one command: a frame or a few.</summary>
	public static void Ejecuta(string linea)
	{
		string[] p = linea.Split(new[] { ' ' }, 2);
		string resto = p.Length > 1 ? p[1] : string.Empty;
		switch (p[0])
		{
			case "point": Apunta(resto); Frames(1); break;
			case "click":
			case "rclick":
				// click uses button 0 and rclick uses button 1. The press and the release each
				// take one frame.
				int boton = p[0] == "click" ? 0 : 1;
				Apunta(resto);
				Engine.PressButton(boton); Frames(1);
				Engine.ReleaseButton(boton); Frames(1);
				break;
			case "drag":
				// Two targets are split at the first space, so the first must be a name without
				// spaces.
				string[] d = resto.Split(new[] { ' ' }, 2);
				Apunta(d[0]); Engine.PressButton(0); Frames(1);
				Apunta(d[1]); Frames(1);
				Engine.ReleaseButton(0); Frames(1);
				break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), resto);
				Engine.PressKey(k); Frames(1);
				Engine.ReleaseKey(k); Frames(1);
				break;
			// wait takes seconds and runs the number of frames they cover at the current
			// deltaTime, rounded: 1 second at 0.02 gives 50 frames.
			case "wait": Frames((int)Math.Round(float.Parse(resto) / Time.deltaTime)); break;
			case "look": Mira(); break;
			case "quit": Application.Quit(); break;
			case "": break;
			default: throw new ArgumentException("Commands: point, click, rclick, drag, key, wait, look, quit");
		}
	}

	/// <summary>Each active object: name, tag, position, and what it shows or plays.</summary>
	static void Mira()
	{
		foreach (GameObject g in Engine.Objects.Where(o => o.active))
		{
			Vector3 pos = g.transform.position;
			string linea = g.name + " [" + g.tag + "] " + pos;
			OTSprite s = g.GetComponent<OTSprite>();
			// Text takes precedence over image. The animation and any playing audio are added
			// after either.
			if (s is OTTextSprite t && t.text != string.Empty) linea += " text \"" + t.text + "\"";
			else if (s && s.image) linea += " image " + s.image.name;
			if (s is OTAnimatingSprite a && a.animation) linea += " animation " + a.animation.name + " " + a.animationFrameset;
			AudioSource au = g.GetComponent<AudioSource>();
			if (au && au.isPlaying) linea += " playing " + au.clip.name;
			Console.WriteLine(linea);
		}
	}
}
