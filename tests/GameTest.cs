using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared helper: a fresh engine with the host's scenes and empty PlayerPrefs for each test; the
// test fails on any exception that the log shows.
public abstract class GameTest : IDisposable {
	protected readonly List<string> log = new List<string>();
	readonly List<string> exceptions = new List<string>();
	protected bool exceptionsExpected;

	protected GameTest() {
		Fresh();
	}

	// A new install: a fresh engine, the host's scenes, empty PlayerPrefs.
	protected void Fresh() {
		Engine.Reset();
		log.Clear();
		Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests", "PlayerPrefs.txt");
		PlayerPrefs.DeleteAll();
		Application.logMessageReceived += (message, stackTrace, type) => {
			log.Add(message);
			if (type == LogType.Exception) {
				exceptions.Add(message);
			}
		};
		Scenes.Setup();
	}

	// From the boot scene to the menu (behind ShowAdmob's check, which records the quit).
	protected void Boot() {
		Engine.Load(0);
		Engine.Frame();
	}

	// Straight into a scene once "Game Manager" exists.
	protected void Open(int scene) {
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static void Run(float seconds) {
		Engine.Run(seconds);
	}

	protected static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void Tap(string button) {
		Button b = Find<Button>(button);
		Assert.True(b.interactable, button + " takes no taps");
		b.onClick.Invoke();
	}

	protected static AudioSource[] Sources {
		get { return GameMamager.Instance.GetComponents<AudioSource>(); }
	}

	public void Dispose() {
		Assert.True(exceptionsExpected || exceptions.Count == 0, string.Join("\n", exceptions));
	}
}
