using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaRuleTests : ArenaTest {
	// The force that the jump gave: the first step's velocity change less gravity, times the mass.
	static float JumpForce(int frames) {
		Until(() => Blue.getClimb(), 5);
		Run(0.1f);
		Rigidbody2D body = Blue.getRigidbody();
		Jump(Blue, frames);
		Until(() => body.velocity != Vector2.zero, 1);
		return (body.velocity - new Vector2(0, -9.81f * 4 * 0.02f)).magnitude * body.mass / 0.02f;
	}

	[Fact]
	public void JumpForceGrowsToSpeedsLimitAndMorePast55Degrees() {
		Fight(false);
		Red.transform.position = new Vector3(4.3f, 8.5f, 0);
		// Champion c1: speed 6, agility 5, so at most 1000 + 20 * 6 and 150 more past 55 degrees.
		Assert.InRange(JumpForce(12), 300f, 700f);
		Assert.Equal(1120f, JumpForce(39), 0);
		Assert.Equal(1270f, JumpForce(47), 0);
	}

	[Fact]
	public void TheLowerFighterIsCreditedWhenTheHigherIsClimbing() {
		Fight(false);
		Red.transform.position = new Vector3(4.3f, 3.9f, 0);
		Jump(Blue, 30);
		Until(() => GameMamager.Instance.getRedHealth() < 3, 1);
		Run(0.1f);
		Assert.Equal(2, GameMamager.Instance.getRedHealth());
		Assert.Equal(3, GameMamager.Instance.getBlueHealth());
	}

	[Fact]
	public void HealingAddsOneHeartUpToThree() {
		Fight(false);
		GameMamager.Instance.redAttack();
		GameMamager.Instance.redAttack();
		GameMamager.Instance.healing(true);
		Assert.Equal(2, GameMamager.Instance.getBlueHealth());
		GameMamager.Instance.healing(true);
		GameMamager.Instance.healing(true);
		Assert.Equal(3, GameMamager.Instance.getBlueHealth());
		Assert.True(GamePlay.Instance.blueHealth[2].activeSelf);
	}

	static void WinRound(bool blue) {
		for (int i = 0; i < 3; i++) {
			if (blue) {
				GameMamager.Instance.blueAttack();
			} else {
				GameMamager.Instance.redAttack();
			}
		}
		GameMamager.Instance.resetRound();
	}

	[Fact]
	public void MatchCoinsDependOnTheMode() {
		foreach (bool single in new[] { true, false }) {
			Fresh();
			Fight(single);
			WinRound(true);
			WinRound(false);
			WinRound(true);
			GameMamager.Instance.checkNextRound();
			// One player: 3 a blue round, 1 a red round, 2 for the blue match; two players: 2 a round.
			int coins = single ? 9 : 6;
			Assert.Contains("> " + coins + " coin", GamePlay.Instance.endGamePanel.rewardText.text);
			Assert.Equal(1 + coins, PlayerPrefs.GetInt("Medals"));
		}
	}

	[Fact]
	public void AnInterstitialShowsAtMostOnceIn19Seconds() {
		Fight(false);
		for (int i = 0; i < 3; i++) {
			Tap("Pause");
			Run(0.15f);
			Tap("Resume");
			Run(i == 0 ? 18.5f : 1f);
		}
		Assert.Equal(2, log.Count(l => l == "InterstitialAd shown"));
	}

	// From y 0.4, where an Ice Wall leaves a climber, a short hold sends the fighter slowly along
	// the ground, and below it between frames.
	[Fact]
	public void ALowJumpAlongTheGroundEndsOnTheOtherWall() {
		Fight(false);
		Red.transform.position = new Vector3(4.3f, 8.5f, 0);
		Blue.transform.position = new Vector3(-4.3f, 0.4f, 0);
		Jump(Blue, 3);
		Until(() => Blue.getClimb(), 5);
		Assert.True(Blue.transform.position.x > 4f);
	}

	// Red is grabbed in the frame its own jump is let go.
	[Fact]
	public void AFighterGrabbedWhileMovingComesBackAtRestOnItsWall() {
		Fight(false);
		Blue.transform.position = new Vector3(-4.3f, 3.5f, 0);
		Red.transform.position = new Vector3(4.3f, 3f, 0);
		Red.myBtn.press();
		Jump(Blue, 30);
		Red.myBtn.mouseUp();
		Until(() => GameMamager.Instance.getRedHealth() == 2, 1);
		Assert.True(Red.getJump());
		Until(() => Red.gameObject.activeSelf && Red.getClimb(), 3);
		Run(1f);
		Assert.Equal(Vector2.zero, Red.getRigidbody().velocity);
		Assert.Equal(4.3f, Red.transform.position.x, 2);
		Assert.Equal(-1f, Red.transform.localScale.x);
		Blue.transform.position = new Vector3(-4.3f, 8.5f, 0);
		Jump(Red, 30);
		Until(() => Red.getClimb(), 3);
		Assert.True(Red.transform.position.x < -4f);
	}
}
