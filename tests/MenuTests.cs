/*
 * Drives the main menu, level selection, profile, ranking and level-up flows through Game, which
 * feeds typed commands to the host and returns what it printed, then checks that text, PlayerPrefs
 * and the managers' state. Each test starts either with Game.Play, which clears PlayerPrefs, or by
 * seeding PlayerPrefs and calling Game.Restart, so the seeded values are what the new run reads.
 * Later Game.Run calls continue the same run, so each tap acts on whatever scene or popup the
 * earlier commands left showing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuStartsPlaysRatesAndQuits()
	{
		// A first start logs the main-menu event and shows the more-fun panel but no interstitial;
		// coming back to MainMenu later does show one (last line).
		var start = Game.Play();
		Assert.Contains("Firebase event: MainMenu", start);
		Assert.Contains("DMAD: more-fun panel shown", start);
		Assert.DoesNotContain("interstitial", start);
		Assert.Contains("OpenURL store://rate-us", Game.Run("tap Rate"));
		Assert.Contains("OpenURL store://more-fun", Game.Run("tap MoreFun"));
		// Escape toggles exitMenu: the first press opens it and the second hides it.
		Assert.Contains("exitMenu: active", Game.Run("key escape", "show exitMenu"));
		Assert.Contains("exitMenu: hidden", Game.Run("key escape", "show exitMenu"));
		Application.LoadLevel("MainMenu"); // a load that the key's frame carries out: the new scene sees no press
		Assert.Contains("exitMenu: hidden", Game.Run("key escape", "show exitMenu"));
		// Engine.quit records that Application.Quit was reached, beyond the printed line.
		Assert.Contains("Application.Quit", Game.Run("key escape", "tap Exit"));
		Assert.True(Engine.quit);
		// Play clears PlayerPrefs again, so this is a first visit to LevelSelection.
		var play = Game.Play("tap Play");
		Assert.Contains("DMAD: more-fun panel hidden", play);
		Assert.Contains("[scene LevelSelection]", play);
		Assert.Contains("DMAD: interstitial Interstitial", Game.Run("load MainMenu"));
	}

	[Fact]
	public void PersistentMenuAndProfilePopupStayOnce()
	{
		// Goes between scenes twice after opening and closing the profile; the persistent menu and
		// the Profile popup must each still exist exactly once.
		Game.Play("tap DP_inGame", "tap Done", "load MainMenu", "tap Play", "load MainMenu");
		Assert.Single(Engine.Live(), o => o.name == "Tk2dMenuFinal");
		Assert.Single(Engine.Live(), o => o.name == "Profile");
		Assert.Contains("Profile: active", Game.Run("tap DP_inGame", "show Profile"));
	}

	[Fact]
	public void LevelSelectionOpensUnlockedLevelsOnly()
	{
		// On a first start only level 1 is open: Lock2 stays active and tapping Level2 loads no
		// scene.
		var start = Game.Play("tap Play");
		Assert.Contains("DMAD: interstitial Interstitial", start);
		Assert.Contains("text \"Select Stage\"", Game.Show("SceneText"));
		Assert.Contains("Lock2: active", Game.Show("Lock2"));
		Assert.DoesNotContain("[scene", Game.Run("tap Level2"));
		var level1 = Game.Run("tap Level1", "show Chracter1", "show Chracter2");
		Assert.Contains("Firebase event: Dressupcharacetr1", level1);
		Assert.Contains("[scene DressUp]", level1);
		Assert.Contains("Chracter1: active", level1);
		Assert.Contains("Chracter2: hidden", level1);
	}

	[Fact]
	public void LevelsFiveToEightArePatientTwosStages()
	{
		// GameLevel 8 is seeded before the restart so all eight stages are open.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("GameLevel", 8);
		Game.Restart("tap Play");
		// The Shadow marker is at x 5.5, matching 1.5 * 8 - 5, the formula StageTests uses for the
		// level it marks.
		Assert.Contains("Level8: active at 5.5, 0 angle 0 scale 1, 1 tk2dButton\n", Game.Show("Level8"));
		Assert.Contains("Lock8: hidden", Game.Show("Lock8"));
		Assert.Contains("Shadow: active at 5.5, 0", Game.Show("Shadow"));
		// Levels from 5 on use character 2; Level6 opens the checkup and Level8 the mini game.
		var level6 = Game.Run("tap Level6", "show Chracter2");
		Assert.Contains("Firebase event: ChackUpPatient2", level6);
		Assert.Contains("[scene WristCheckUp]", level6);
		Assert.Contains("Chracter2: active", level6);
		Assert.Contains("[scene MiniGame]", Game.Run("tap Back", "tap Level8"));
		Assert.Equal(2, Tk2dGameManager.Instance.Chracter);
	}

	[Fact]
	public void HomeAsksBeforeGoingBackAndSkipsTheNextInterstitial()
	{
		// Home opens BackPopup, and escape closes it without leaving.
		Game.Play("tap Play", "tap Home");
		Assert.Contains("BackPopup: hidden", Game.Run("key escape", "show BackPopup"));
		// Yes returns to MainMenu and Play goes on to LevelSelection; across both steps exactly
		// one printed line mentions an interstitial.
		var back = Game.Run("tap Home", "tap Yes", "tap Play");
		Assert.Contains("Firebase event: HOmeClicked", back);
		Assert.Contains("[scene MainMenu]", back);
		Assert.Single(back.Split('\n'), l => l.Contains("interstitial"));
		// The skip is used up: a later Back from Level1 shows an interstitial again.
		Assert.Contains("interstitial", Game.Run("tap Level1", "tap Back"));
	}

	/// <summary>
	/// Each row holds LevelAchieved before the stage, the rank and badge number expected once it
	/// rises by one, and the TargetLevel expected afterwards.
	/// </summary>
	[Theory]
	[InlineData(1, "Student", 1, 4)]
	[InlineData(17, "Sr.Surgeon", 7, 24)]
	[InlineData(31, "Master", 9, 32)]
	public void ReachingTheTargetShowsTheRankForThreeSeconds(int achieved, string rank, int badge, int nextTarget)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("LevelAchieved", achieved);
		// Loading DressUp directly and tapping Next finishes one stage, which here raises
		// LevelAchieved to the target.
		Game.Restart("load DressUp", "tap NextButton");
		Assert.Contains("LevelUp: active", Game.Show("LevelUp"));
		Assert.Contains($"text \"{rank}\"", Game.Show("Rank"));
		Assert.Contains($"LevelBadge{badge}: active", Game.Show($"LevelBadge{badge}"));
		Assert.Contains($"Badge{badge}: active", Game.Show($"Badge{badge}"));
		Assert.Contains($"GreyBackGround{badge}: hidden", Game.Show($"GreyBackGround{badge}"));
		Assert.Contains($"text \"{achieved + 1}\"", Game.Show("LevelAchieved"));
		// The level-up popup hides after 3 seconds.
		Assert.Contains("LevelUp: hidden", Game.Run("wait 3", "show LevelUp"));
		Assert.Equal(nextTarget, PlayerPrefs.GetInt("TargetLevel"));
		// GameComplete becomes 1 only in the Master row.
		Assert.Equal(rank == "Master" ? 1 : 0, PlayerPrefs.GetInt("GameComplete"));
	}

	[Fact]
	public void AfterMasterNoMorePopupsAndTheCountStaysAtThirtyTwo()
	{
		// Seeds a finished game: LevelAchieved and TargetLevel both 32, GameComplete 1.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("LevelAchieved", 32);
		PlayerPrefs.SetInt("TargetLevel", 32);
		PlayerPrefs.SetInt("GameComplete", 1);
		// Next then goes straight to LevelSelection, with no popup and the count left at 32.
		var next = Game.Restart("load DressUp", "tap NextButton");
		Assert.Contains("[scene LevelSelection]", next);
		Assert.Equal(32, PlayerPrefs.GetInt("LevelAchieved"));
		Assert.Contains("LevelUp: hidden", Game.Show("LevelUp"));
	}

	[Fact]
	public void RankingPopupOpensOnlyWithoutOtherPopups()
	{
		Game.Play("tap Ranking");
		Assert.Contains("PopUp: active", Game.Show("PopUp"));
		Assert.Contains("Contents: active at 0, 0", Game.Show("Contents"));
		Assert.Contains("PopUp: hidden", Game.Run("tap Cross", "show PopUp"));
		// With the profile open, Ranking must leave PopUp closed.
		Assert.Contains("PopUp: hidden", Game.Run("tap DP_inGame", "tap Ranking", "show PopUp"));
		// After Done closes the profile, Next in DressUp is tapped first; Ranking tapped right
		// after must still leave PopUp hidden.
		Game.Run("tap Done", "load DressUp", "tap NextButton");
		Assert.Contains("PopUp: hidden", Game.Run("tap Ranking", "show PopUp"));
	}

	[Fact]
	public void ProfileKeepsTheChosenAvatarAndTypedName()
	{
		// Defaults on a first start: name Player and sprite 1.
		Game.Play();
		Assert.Contains("text \"Player\"", Game.Show("Name_InGame"));
		Assert.Contains("sprite 1 ", Game.Show("DP_inGame"));
		Game.Run("tap DP_inGame");
		Assert.Contains("Panel: active at 0, 0 angle 0 scale 1, 1 Animator\n", Game.Show("Panel"));
		Assert.Contains("PopUp_Wall: active", Game.Show("PopUp_Wall"));
		// Tapping avatar 2 marks it and previews sprite 3, so the tapped number and the sprite
		// name differ by one.
		Assert.Contains("Mark2: active", Game.Run("tap 2", "show Mark2"));
		Assert.Contains("sprite 3 ", Game.Show("Dp_Preview"));
		Assert.Contains("text \"Dr Ada\"", Game.Run("tap EditName", "type Dr Ada", "show Name_Preview"));
		// Done copies the preview name and avatar to the in-game display and closes the profile.
		Game.Run("tap Done");
		Assert.Contains("Profile: hidden", Game.Show("Profile"));
		Assert.Contains("sprite 3 ", Game.Show("DP_inGame"));
		Assert.Contains("text \"Dr Ada\"", Game.Show("Name_InGame"));
		// Restart keeps PlayerPrefs, so both name and avatar must have been saved and reloaded
		// into display and preview.
		Game.Restart();
		Assert.Contains("text \"Dr Ada\"", Game.Show("Name_InGame"));
		Assert.Contains("text \"Dr Ada\"", Game.Show("Name_Preview"));
		Assert.Contains("sprite 3 ", Game.Show("DP_inGame"));
		Assert.Contains("sprite 3 ", Game.Show("Dp_Preview"));
	}

	[Fact]
	public void AdsCallsReachTheAdManager()
	{
		// Console is captured directly because these calls print without any host command.
		var output = new StringWriter();
		Console.SetOut(output);
		AdsCalling.Instance.ShowBanner();
		AdsCalling.Instance.HideBanner();
		AdsCalling.Instance.ShowInterstitial();
		AdsCalling.Instance.ShowCrossPromotion();
		AdsCalling.Instance.ShowRewardBasedVideo();
		// One line per call in call order; Trim drops the final newline so Split yields exactly
		// five lines.
		Assert.Equal(new[] { "DMAD: banner shown", "DMAD: banner hidden", "DMAD: interstitial Interstitial", "DMAD: cross promotion CP", "DMAD: rewarded video" },
			output.ToString().Trim().Split('\n'));
	}

	[Fact]
	public void MenuDecorationsMoveAndPointersPulse()
	{
		Game.Play("wait 1.5");
		Assert.Contains("scale 0.5, 1", Game.Show("LoadingBar"));
		// Play pulses: scale 0.8 at 1.5 s and back to 1 half a second later.
		Assert.Contains("scale 0.8, 0.8", Game.Show("Play"));
		Assert.Contains("RotateLeft: active at 0, 3 angle 270 scale 1, 1 RotateLeft iTween", Game.Show("RotateLeft"));
		Game.Run("wait 0.5");
		Assert.Contains("scale 1, 1", Game.Show("Play"));
		Assert.Contains("RotateLeft: active at 0, 2.3 angle 0", Game.Show("RotateLeft"));
		// The loading screen is gone by 3 s.
		Assert.Contains("LoadingScreen: hidden", Game.Run("wait 1", "show LoadingScreen"));
		Assert.Contains("RotateLeft: active at 0, 1.6 angle 0", Game.Run("wait 1", "show RotateLeft"));
		// ThermoPointer's alpha pulses: 0.95 right after the drag starts, 0.6 half a second later.
		Assert.Contains("alpha 0.95", Game.Run("load WristCheckUp", "down Thermometer", "show ThermoPointer"));
		Assert.Contains("alpha 0.6 ", Game.Run("wait 0.5", "show ThermoPointer"));
	}
}
