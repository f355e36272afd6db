using System;
using UnityEngine;
using Xunit;

// Arena helpers: both sides' champions chosen from the boot scene, then the fight started as the
// players start it.
public abstract class ArenaTest : GameTest {
	protected static Player Blue { get { return GamePlay.Instance.bluePlayer; } }
	protected static Player Red { get { return GamePlay.Instance.redPlayer; } }

	protected void Arena(bool single) {
		Boot();
		GameMamager.Instance.singlePlayer = single;
		Open(2);
		Tap("Blue c1");
		Tap("Red c2");
		Open(4);
	}

	protected void Fight(bool single) {
		Arena(single);
		if (single) {
			Tap("Blue Side");
		} else {
			Tap("Blue Ready");
			Tap("Red Ready");
		}
		Until(() => GamePlay.Instance.getStartFight(), 5);
	}

	// Runs frames until the condition holds; fails past the given seconds.
	protected static void Until(Func<bool> condition, float seconds) {
		for (float t = 0; !condition(); t += 1f / 60) {
			Assert.True(t < seconds, "timed out");
			Engine.Frame();
		}
	}

	// Holds the fighter's jump button for the given frames, then lets go.
	protected static void Jump(Player p, int frames) {
		p.myBtn.press();
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
		}
		p.myBtn.mouseUp();
	}

	// Blue jumps from the left wall onto red, level with it on the right wall, until it grabs.
	protected static void BlueGrabs() {
		int before = GameMamager.Instance.getRedHealth();
		for (int attempt = 0; GameMamager.Instance.getRedHealth() == before; attempt++) {
			Assert.True(attempt < 3, "no grab");
			Until(() => Blue.gameObject.activeSelf && Blue.getClimb() && !Blue.getStun() && Red.getClimb() && GamePlay.Instance.getStartFight(), 15);
			Run(0.1f);
			Blue.transform.position = new Vector3(-4.3f, 3f, 0);
			Red.transform.position = new Vector3(4.3f, 3f, 0);
			Jump(Blue, 30);
			for (int i = 0; i < 90 && GameMamager.Instance.getRedHealth() == before; i++) {
				Engine.Frame();
			}
		}
	}
}
