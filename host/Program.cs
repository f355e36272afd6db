using System;
using System.Globalization;
using UnityEngine;

// The start: plays Unity's part. Registers the assets and scenes, loads the boot scene and runs
// frames of 1/60 s until the game quits or for the seconds given (30 when none), logging to stdout.
public static class Program {
	public static int Main(string[] args) {
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;
		Engine.Reset();
		Application.logMessageReceived += (message, stackTrace, type) => Console.WriteLine("[" + type + "] " + message);
		Scenes.Setup();
		Engine.Load(0);
		bool quit = Engine.Run(seconds, true);
		Console.WriteLine(quit ? "The game quit in scene " + Application.loadedLevel + "." : "Stopped after " + seconds + " s in scene " + Application.loadedLevel + ".");
		return 0;
	}
}
