using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void J1_BootSavesUnlocksReadsMedalsAndLoadsTheMenu() {
		Engine.Load(0);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("c1Unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("c2Unlocked"));
		Assert.Equal(1, GameMamager.Instance.getMedals());
		Assert.NotNull(GameMamager.Instance.rft);
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("bg1", Sources[0].clip.name);
		Assert.True(Sources[0].isPlaying);
	}

	[Fact]
	public void J2_TheStartEndsAtTheAdUnitCheckInTheMenu() {
		Program.Main(new string[0]);
		Assert.True(Engine.Quit);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("bg1", Sources[0].clip.name);
		Assert.True(Time.time < 1);
	}
}
