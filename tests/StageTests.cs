/*
 * Plays each stage (DressUp, the WristCheckUp checkup, SurgeryScene, MiniGame and HappyFace)
 * through Game with taps, drags (down, move, up) and waits, and checks positions, visibility,
 * alpha, scale and PlayerPrefs progress. Drags are written as the points a tool must reach, and
 * waits are timed against the stages' animations, so changing a duration in a stage breaks the
 * matching wait here. Several tests load a scene directly after a fresh start instead of walking
 * from the menu, while the full walk-throughs also check that finishing a stage raises GameLevel.
 * PlayMiniGame is shared by two tests and ends with the mini game's NextButton shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	[Fact]
	public void DressUpNextUnlocksLevelTwoAfterTheNewRank()
	{
		var start = Game.Play("tap Play", "tap Level1");
		Assert.Contains("DMAD: event DressUpScene", start);
		Assert.Contains("text \"DressUp The Patient\"", Game.Show("SceneText"));
		// Two Next taps and 3 s still leave the player in DressUp while LevelAchieved becomes 2;
		// the scene changes only after a further 0.1 s, just past the 3 s the level-up popup stays
		// in MenuTests.
		Assert.DoesNotContain("[scene", Game.Run("tap NextButton", "tap NextButton", "wait 3"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelAchieved"));
		Assert.Contains("[scene LevelSelection]", Game.Run("wait 0.1"));
		// GameLevel 2 puts Shadow and Level2 at x -3.5, that is 1.5 * 2 - 5.
		Assert.Equal(2, PlayerPrefs.GetInt("GameLevel"));
		Assert.Contains("Shadow: active at -3.5, 0", Game.Show("Shadow"));
		Assert.Contains("Level2: active at -3.5, 0 angle 0 scale 1, 1 tk2dButton\n", Game.Show("Level2"));
		Assert.Contains("Lock2: hidden", Game.Show("Lock2"));
		// Back from a stage returns to LevelSelection.
		Assert.Contains("[scene LevelSelection]", Game.Run("tap Level1", "tap Back"));
	}

	/// <summary>
	/// Each row: the level tapped, the scene it opens, GameLevel expected after Next, and the
	/// GameLevel seeded. LevelAchieved 2 is seeded so the stage's Next brings no new rank.
	/// </summary>
	[Theory]
	[InlineData("Level5", "DressUp", 6, 5)]
	[InlineData("Level6", "WristCheckUp", 7, 6)]
	[InlineData("Level7", "SurgeryScene", 8, 7)]
	[InlineData("Level2", "WristCheckUp", 3, 2)]
	[InlineData("Level3", "SurgeryScene", 4, 3)]
	public void NextWithoutANewRankUnlocksTheNextLevelAtOnce(string level, string scene, int unlocked, int marked)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("GameLevel", marked);
		PlayerPrefs.SetInt("LevelAchieved", 2);
		Assert.Contains("[scene " + scene + "]", Game.Restart("tap Play", "tap " + level));
		Assert.Contains("[scene LevelSelection]", Game.Run("tap NextButton"));
		Assert.Equal(unlocked, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(marked, Tk2dGameManager.Instance.LevelId);
		// Shadow marks the level just played, not the one unlocked: x = 1.5 * marked - 5, e.g.
		// marked 7 gives 5.5.
		Assert.Contains($"Shadow: active at {1.5 * marked - 5}, 0", Game.Show("Shadow"));
	}

	[Fact]
	public void CheckUpStagePlaysThroughAllTools()
	{
		// WristCheckUp is loaded directly after Level1, so character 1 is shown and Chracter2
		// stays hidden.
		var start = Game.Play("tap Play", "tap Level1", "load WristCheckUp");
		Assert.Contains("DMAD: event CheckUpScene", start);
		Assert.Contains("text \"Checkup Patient\"", Game.Show("SceneText"));
		Assert.Contains("Chracter2: hidden", Game.Show("Chracter2"));
		// Tapping a cap hides it and gives the tool under it (Injection, then Picker) a
		// BoxCollider and Animator.
		Assert.Contains("BottleCap: hidden", Game.Run("tap BottleCap", "show BottleCap"));
		Assert.Contains("BoxCollider Animator\n", Game.Show("Injection"));
		Assert.Contains("DBcap: hidden", Game.Run("tap DBcap", "show DBcap"));
		Assert.Contains("BoxCollider Animator\n", Game.Show("Picker"));
		// Each drag ends on the tool's target point, and each wait covers its animation before the
		// next tool arrives.
		Game.Run("down Thermometer", "move -0.06 2.01", "up", "wait 4");
		Game.Run("down StethoScop", "move 0.33 -0.59", "up", "wait 7");
		Game.Run("down BpMachine", "move 1.92 -1.38", "up", "tap Pump", "wait 5");
		// dripPin arriving at the tray spot (0, -3.81) follows the last tool.
		Assert.Contains("dripPin: active at 0, -3.81", Game.Show("dripPin"));
		// Finishing the checkup sets GameLevel 3, as in the Level2 row above, though it was
		// entered from Level1.
		Game.Run("tap NextButton", "wait 3.1");
		Assert.Equal(3, PlayerPrefs.GetInt("GameLevel"));
	}

	[Fact]
	public void ThermometerReadsOnlyAtItsPointer()
	{
		Game.Play("load WristCheckUp", "down Thermometer");
		// ThermoPointer marks the point (-0.06, 2.01) the drag must reach.
		Assert.Contains("ThermoPointer: active at -0.06, 2.01", Game.Show("ThermoPointer"));
		// Released away from the pointer, the thermometer is back at its tray spot within 0.3 s
		// and the pointer hides.
		Game.Run("move 0 0", "up", "wait 0.3");
		Assert.Contains("Thermometer: active at -0.18, -3.81", Game.Show("Thermometer"));
		Assert.Contains("ThermoPointer: hidden", Game.Show("ThermoPointer"));
		// A point 0.51 below the pointer still starts the reading.
		Assert.Contains("ThermoAnim: active", Game.Run("down Thermometer", "move -0.06 1.5", "show ThermoAnim"));
		// At 2.9 s the stethoscope still waits off-screen at x 8; by 4.1 s it is on the tray and
		// the thermometer has left to x -8.
		Assert.Contains("StethoScop: active at 8,", Game.Run("wait 2.9", "show StethoScop"));
		Assert.Contains("StethoScop: active at 0, -3.81", Game.Run("wait 1.2", "show StethoScop"));
		Assert.Contains("Thermometer: active at -8,", Game.Show("Thermometer"));
	}

	[Fact]
	public void StethoscopeShowsTheCurrentForFiveSeconds()
	{
		// At (3, 3), away from the chest point, the ECG machine stays off-screen at x 8.
		Game.Play("load WristCheckUp", "down StethoScop", "move 3 3");
		Assert.Contains("EcgMachine: active at 8,", Game.Run("wait 1", "show EcgMachine"));
		// At (0.33, -0.59) it slides in to x -2.
		Game.Run("move 0.33 -0.59", "wait 1");
		Assert.Contains("EcgMachine: active at -2,", Game.Show("EcgMachine"));
		Assert.Contains("Current: active", Game.Run("wait 4.9", "show Current"));
		// Once the current has shown, BpMachine waits at x 8 until the stethoscope and ECG leave
		// to x -8 and it takes the tray.
		Assert.Contains("BpMachine: active at 8,", Game.Show("BpMachine"));
		Game.Run("wait 1.2");
		Assert.Contains("StethoScop: active at -8,", Game.Show("StethoScop"));
		Assert.Contains("EcgMachine: active at -8,", Game.Show("EcgMachine"));
		Assert.Contains("BpMachine: active at 0, -3.81", Game.Show("BpMachine"));
	}

	[Fact]
	public void BpMachinePumpsOnlyAfterItsCuffIsOn()
	{
		// Dropping at the cuff point puts the cuff on, turns off the machine's mesh and shows
		// BpPointer over the pump.
		Game.Play("load WristCheckUp", "down BpMachine", "move 1.92 -1.38", "up");
		Assert.Contains("BpCuff: active", Game.Show("BpCuff"));
		Assert.Contains("MeshRenderer(off)", Game.Show("BpMachine"));
		Assert.Contains("BpPointer: active at 2.79, 0.85", Game.Show("BpPointer"));
		// The pump gains sound and animation and the needle animates.
		Game.Run("tap Pump");
		Assert.Contains("AudioSource Animator\n", Game.Show("Pump"));
		Assert.Contains("Animator\n", Game.Show("Needle"));
		// The cuff stays until about 3 s after the pump tap: still on at 2.9 s, gone at 3.1 s.
		Assert.Contains("BpCuff: active", Game.Run("wait 2.9", "show BpCuff"));
		Assert.Contains("BpCuff: hidden", Game.Run("wait 0.2", "show BpCuff"));
		// dripPin reaches the tray within 2 s more.
		Assert.Contains("dripPin: active at 0, -3.81", Game.Run("wait 2", "show dripPin"));
	}

	[Fact]
	public void SurgeryStagePlaysThroughAllTools()
	{
		var start = Game.Play("tap Play", "tap Level1", "load SurgeryScene");
		Assert.Contains("DMAD: event SurgeryScene", start);
		Assert.Contains("text \"Do Operation\"", Game.Show("SceneText"));
		// Here BottleCap uncovers the Picker.
		Assert.Contains("BoxCollider Animator\n", Game.Run("tap BottleCap", "show Picker"));
		// Tongs: cotton at (3, -1), the bowl at (-2.5, -3) to wet it, then the wound at (-0.06,
		// 1.61).
		Game.Run("down Tongs", "move 3 -1", "move -2.5 -3", "wait 1.2", "move -0.06 1.61", "wait 3.5", "up");
		Game.Run("down BloodSucker");
		// Six blood drops along y 1, from x -2.5 to 2.5 in steps of 1, with 1.1 s each.
		foreach (var x in new[] { -2.5, -1.5, -0.5, 0.5, 1.5, 2.5 }) Game.Run($"move {x} 1", "wait 1.1");
		Game.Run("up", "down BoneStreighter", "move -0.19 1.7", "wait 7.5", "up");
		// Two joints in order: pointer 1 at x 0.4, then pointer 2 at x -1.3.
		Game.Run("down Bjoin", "move 0.4 1.7", "up", "wait 1", "down Bjoin", "move -1.3 1.7", "up", "wait 1.1");
		// The wrench visits four screws, 3 s each plus the time to leave, hence 13.2 s.
		Game.Run("down rench", "move -0.15 2.07", "wait 13.2", "up");
		Game.Run("down BandageTool", "move 0 2", "wait 3.6", "up");
		// After the bandage, NextButton rises to (2.33, -4).
		Assert.Contains("NextButton: active at 2.33, -4", Game.Show("NextButton"));
		Game.Run("tap NextButton", "wait 3.1");
		Assert.Equal(4, PlayerPrefs.GetInt("GameLevel"));
	}

	[Fact]
	public void ToolsReleasedShortGoBack()
	{
		Game.Play("load SurgeryScene");
		// Released short, these four tools return to the tray spot (-0.18, -3.81) within 0.3 s.
		foreach (var tool in new[] { "BloodSucker", "BoneStreighter", "Bjoin", "rench" })
			Assert.Contains(tool + ": active at -0.18, -3.81", Game.Run("down " + tool, "move 0 0", "up", "wait 0.3", "show " + tool));
		// Tongs and the bandage tool have their own rest spots; the bandage rests turned 270.
		Assert.Contains("Tongs: active at 2, -3.21", Game.Run("down Tongs", "move 0 0", "up", "wait 0.3", "show Tongs"));
		Assert.Contains("BandageTool: active at 0, -3.8 angle 270", Game.Run("down BandageTool", "move 0 0", "up", "wait 0.3", "show BandageTool"));
		Assert.Contains("Pointer1: hidden", Game.Show("Pointer1"));
		Assert.Contains("BandagePointer: hidden", Game.Show("BandagePointer"));
	}

	[Fact]
	public void TongsCleanTheWoundWithWetCotton()
	{
		// Dry tongs at the wound do nothing: CottonEffect stays at alpha 0.
		Game.Play("load SurgeryScene", "down Tongs", "move -0.06 1.61", "wait 1");
		Assert.Contains("alpha 0 ", Game.Show("CottonEffect"));
		// At the cotton, Cotton hides and CCotton appears held at the tongs point.
		Game.Run("move 3 -1");
		Assert.Contains("Cotton: hidden", Game.Show("Cotton"));
		Assert.Contains("CCotton: active at 3, -1 angle 0 scale 1, 1 BoxCollider MeshRenderer\n", Game.Show("CCotton"));
		// Dipping: MCotton reaches alpha 0.62 after 0.5 s, and Bowl, at the dip point then, has
		// moved 0.5 s later.
		Game.Run("move -2.5 -3", "wait 0.5");
		Assert.Contains("alpha 0.62", Game.Show("MCotton"));
		Assert.Contains("Bowl: active at -2.5, -3 ", Game.Show("Bowl"));
		Game.Run("wait 0.5");
		Assert.DoesNotContain("Bowl: active at -2.5, -3 ", Game.Show("Bowl"));
		// Wet cotton on the wound fades CottonEffect: 0.3 after 1 s, hidden 2.4 s later, then the
		// scalpel arrives.
		Game.Run("move -0.06 1.61", "wait 1");
		Assert.Contains("alpha 0.3", Game.Show("CottonEffect"));
		Assert.Contains("CottonEffect: hidden", Game.Run("wait 2.4", "show CottonEffect"));
		Assert.Contains("Scalpel: active at 0,", Game.Run("wait 1", "show Scalpel"));
	}

	[Fact]
	public void BloodSuckerTakesEachDropThenBringsTheRetractors()
	{
		// At drop 1 the mark hides, the sucker snaps to (-0.8, 0.4) and the drop plays sound.
		Game.Play("load SurgeryScene", "down BloodSucker", "move -2.5 1");
		Assert.Contains("DropMark1: hidden", Game.Show("DropMark1"));
		Assert.Contains("BloodSucker: active at -0.8, 0.4", Game.Show("BloodSucker"));
		Assert.Contains("AudioSource\n", Game.Show("BloodDrop1"));
		// BovieMeter is at half width 0.5 s into the suction.
		Assert.Contains("scale 0.5, 1", Game.Run("wait 0.5", "show BovieMeter"));
		// Moving to drop 2 while drop 1 is still running leaves its mark; moving there again after
		// it ends takes it.
		Assert.Contains("DropMark2: active", Game.Run("move -1.5 1", "show DropMark2"));
		Game.Run("wait 0.6", "move -1.5 1");
		Assert.Contains("DropMark2: hidden", Game.Show("DropMark2"));
		foreach (var x in new[] { -0.5, 0.5, 1.5, 2.5 }) Game.Run("wait 1.1", $"move {x} 1");
		// After the last drop the retractors wait at x 8, slide in within 2 s and the sucker
		// leaves to x -8.
		Assert.Contains("Retracters: active at 8,", Game.Show("Retracters"));
		Assert.Contains("Retracters: active at 0,", Game.Run("wait 2", "show Retracters"));
		Assert.Contains("BloodSucker: active at -8,", Game.Show("BloodSucker"));
	}

	[Fact]
	public void BoneStraightenerSetsBothBones()
	{
		Game.Play("load SurgeryScene", "down BoneStreighter", "move -0.19 1.7", "wait 2.3");
		// At 2.3 s the left bone is set while the right is still at 330; it is straight 4 s later.
		Assert.Contains("LeftBone: active at -0.6, 0.6 angle 0", Game.Show("LeftBone"));
		Assert.Contains("RightBone: active at 0.6, 0.6 angle 330", Game.Show("RightBone"));
		Assert.Contains("RightBone: active at 0.6, 0.6 angle 0", Game.Run("wait 4", "show RightBone"));
		Assert.Contains("Bjoin: active at 0, -3.81", Game.Run("wait 1", "show Bjoin"));
	}

	[Fact]
	public void BoneJointJoinsOnePointerAtATime()
	{
		Game.Play("load SurgeryScene", "down Bjoin", "move 0.4 1.7");
		Assert.Contains("Bjoin1: active", Game.Show("Bjoin1"));
		Assert.Contains("Bjoin2: hidden", Game.Show("Bjoin2"));
		// Pointer 2 does not join before pointer 1.
		Assert.Contains("Bjoin2: hidden", Game.Run("move -1.3 1.7", "show Bjoin2"));
		Game.Run("up", "wait 0.6", "down Bjoin");
		// After release pointer 1 hides and pointer 2 takes over.
		Assert.Contains("Pointer1: hidden", Game.Show("Pointer1"));
		Assert.Contains("Pointer2: active", Game.Show("Pointer2"));
		Assert.Contains("Bjoin2: active", Game.Run("move -1.3 1.7", "show Bjoin2"));
		Assert.Contains("rench: active at 0, -3.81", Game.Run("wait 1", "show rench"));
	}

	[Fact]
	public void WrenchTurnsAtFourScrewsThenStops()
	{
		// The drag stays at screw 1; the wrench turns (angle 10 at 0.25 s) and moves itself to the
		// next screw every 3 s.
		Game.Play("load SurgeryScene", "down rench", "move -0.15 2.07", "wait 0.25");
		Assert.Contains("rench: active at -0.15, 2.07 angle 10", Game.Show("rench"));
		Assert.Contains("rench: active at -0.15, 1.61", Game.Run("wait 3", "show rench"));
		Assert.Contains("rench: active at -0.66, 2.07", Game.Run("wait 3", "show rench"));
		Assert.Contains("rench: active at -0.66, 1.61", Game.Run("wait 3", "show rench"));
		Game.Run("wait 4");
		// After the fourth screw the wrench and retractors leave to x -8 and the pin arrives.
		Assert.Contains("rench: active at -8, 1.61 angle 0", Game.Show("rench"));
		Assert.Contains("Retracters: active at -8,", Game.Show("Retracters"));
		Assert.Contains("Pin: active at 0,", Game.Show("Pin"));
	}

	[Fact]
	public void BandageUnrollsThenBalloonsRise()
	{
		Game.Play("load SurgeryScene", "down BandageTool", "move 0 2", "wait 1.5");
		// At 1.5 s the bandage is half unrolled (y scale 0.5) and the tool rides with it to
		// (-0.41, 1.48).
		Assert.Contains("scale 1, 0.5", Game.Show("Bandage"));
		Assert.Contains("BandageTool: active at -0.41, 1.48", Game.Show("BandageTool"));
		Game.Run("wait 1.6");
		// By 3.1 s stars show and balloons rise from near y -4.
		Assert.Contains("StarParticle: active", Game.Show("StarParticle"));
		Assert.Contains("Baloon1: active at -2, -4.", Game.Show("Baloon1"));
		Assert.Contains("NextButton: active at 2.33,", Game.Run("wait 0.5", "show NextButton"));
		// "no object" means Baloon3 was destroyed within 3 s more.
		Assert.Contains("no object Baloon3", Game.Run("wait 3", "show Baloon3"));
	}

	[Fact]
	public void MiniGameLeadsPatientOneToHappyFaceAndUnlocksLevelFive()
	{
		PlayerPrefs.DeleteAll();
		// GameLevel 4 opens Level4, which leads to the mini game.
		PlayerPrefs.SetInt("GameLevel", 4);
		Game.Restart("tap Play", "tap Level4");
		Assert.Contains("[scene LevelSelection]", Game.Run("tap Back"));
		Game.Run("tap Level4");
		PlayMiniGame();
		Assert.Contains("[scene HappyFace]", Game.Run("tap NextButton"));
		Assert.Equal(5, PlayerPrefs.GetInt("GameLevel"));
		// Finishing sets GameLevel 5 but leaves stagesUnlocked at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("stagesUnlocked"));
		Assert.Contains("[scene LevelSelection]", Game.Run("tap NextPatient", "tap Yes"));
		Assert.Contains("Level5: active at 1, 0 angle 0 scale 1, 1 tk2dButton\n", Game.Show("Level5"));
		Assert.Contains("Lock5: hidden", Game.Show("Lock5"));
		// Shadow marks level 4, the one just played, at x 1; Level5's button is at the same x.
		Assert.Contains("Shadow: active at 1, 0", Game.Show("Shadow"));
		Assert.Contains("Firebase event: Dressupcharacetr2", Game.Run("tap Level5"));
	}

	/// <summary>
	/// Plays the mini game from its start: the spray washes dirt along y 2 from x -3.5 to 3.5, then
	/// the vacuum sucks food along y -1, leaving NextButton shown.
	/// </summary>
	static void PlayMiniGame()
	{
		// Tap selects the spray; pressing at (-3.5, 2) plays its particles, fades Dirt1 and turns
		// off its collider.
		Game.Run("tap WaterSpray", "down -3.5 2");
		Assert.Contains("(playing)", Game.Show("SprayParticle"));
		Assert.Contains("Animator[IsFadeOut=True] BoxCollider2D(off)", Game.Show("Dirt1"));
		foreach (var x in new[] { -2.5, -1.5, -0.5, 0.5, 1.5, 2.5 }) Game.Run($"move {x} 2");
		// The vacuum appears between 1.9 and 2 s after release; the spray hides and the food
		// becomes touchable.
		Assert.Contains("Vaccum: hidden", Game.Run("move 3.5 2", "up", "wait 1.9", "show Vaccum"));
		Game.Run("wait 0.1");
		Assert.Contains("Vaccum: active", Game.Show("Vaccum"));
		Assert.Contains("WaterSpray: hidden", Game.Show("WaterSpray"));
		Assert.Contains("Animator BoxCollider2D", Game.Show("DirtyFood1"));
		Assert.Contains("(playing)", Game.Show("sceneEndParticles"));
		Assert.Contains("(playing)", Game.Show("bg"));
		Game.Run("tap Vaccum", "down -3 -1");
		Assert.Contains("Animator[isSucking=True] BoxCollider2D(off) AudioSource(playing)", Game.Show("DirtyFood1"));
		// The destroyObject message is sent by hand; it turns off the food's Animator.
		Assert.Contains("Animator(off)", Game.Run("send DirtyFood1 destroyObject", "show DirtyFood1"));
		foreach (var x in new[] { -2, -1, 0, 1, 2, 3 }) Game.Run($"move {x} -1");
		// NextButton appears between 0.9 and 1 s after the last release.
		Assert.Contains("NextButton: hidden", Game.Run("up", "wait 0.9", "show NextButton"));
		Assert.Contains("NextButton: active", Game.Run("wait 0.1", "show NextButton"));
	}

	[Fact]
	public void HappyFaceOffersTheNextPatientOrTheWayHome()
	{
		PlayerPrefs.DeleteAll();
		// GameLevel 8 is seeded, so finishing levels 4 and 8 unlocks nothing and it stays 8.
		PlayerPrefs.SetInt("GameLevel", 8);
		Game.Restart("tap Play", "tap Level4");
		PlayMiniGame();
		var happy = Game.Run("tap NextButton");
		Assert.Contains("DMAD: event HappyFaceScene", happy);
		Assert.Contains("DMAD: cross promotion CP", happy);
		Assert.Contains("text \"HappyFace\"", Game.Show("SceneText"));
		// HomeButton stays hidden while a next patient is available.
		Assert.Contains("HomeButton: hidden", Game.Show("HomeButton"));
		Assert.Contains("NextSurgeryPopup: active", Game.Run("tap NextPatient", "show NextSurgeryPopup"));
		// Escape closes NextSurgeryPopup without leaving.
		Assert.Contains("NextSurgeryPopup: hidden", Game.Run("key escape", "show NextSurgeryPopup"));
		Assert.Contains("[scene LevelSelection]", Game.Run("tap NextPatient", "tap Yes"));
		Assert.Equal(8, PlayerPrefs.GetInt("GameLevel"));
		Game.Run("tap Level8");
		PlayMiniGame();
		Assert.Contains("[scene HappyFace]", Game.Run("tap NextButton"));
		Assert.Equal(8, PlayerPrefs.GetInt("GameLevel"));
		// After level 8 NextPatient is hidden and HomeButton leads to MainMenu.
		Assert.Contains("NextPatient: hidden", Game.Show("NextPatient"));
		Assert.Contains("OpenURL store://rate-us", Game.Run("tap Rate"));
		Assert.Contains("OpenURL store://more-fun", Game.Run("tap MoreFun"));
		Assert.Contains("[scene MainMenu]", Game.Run("tap HomeButton"));
	}
}
