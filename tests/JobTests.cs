/*
 * Plays the game through Host.Open and Host.Run as typed lines and checks the printed screen, plus
 * a few static fields and components read afterwards. Play starts a fresh run, and Then continues
 * the same run and returns only what was printed since it was called. The constants chain into one
 * another: ToLevel1 reaches Level1 after its load delay, Started accepts the objective, Flying
 * gets to flight, and AllRings collects everything and waits out the win. Parallel runs are
 * disabled because Engine, PlayerPrefs, Time and the scripts' counters are static and shared by
 * every test.
 */
using System.IO;
using EVP;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each job played through the host as a player would, read off the printed screen.
/// </summary>
public class JobTests
{
	/// <summary>
	/// A wait of S seconds plays round(S/0.02) frames in all, because Run's loop plays one fewer
	/// and every line adds one. So 3.1 gives 155 frames, which is past the pick-to-load delay that
	/// PickingALevelShowsAnAdThenLoadsIt shows.
	/// </summary>
	const string ToLevel1 = "MainMenuScript.PlayButtonClicked\nLevelSelectionScript.LevelButtonClicked 0\nwait 3.1\n";
	const string Started = ToLevel1 + "ObjectiveDialogScript.OkButtonClicked\n";
	/// <summary>
	/// The 0.1 wait lets VehicleNitro write BusSpeed so the fly button can show, since it shows
	/// from speed 20. AccelerometerSetting then starts the flight.
	/// </summary>
	const string Flying = Started + "drive 25\nwait 0.1\nGamePlayScript.SwitchToPlane\nGamePlayScript.AccelerometerSetting\n";
	/// <summary>
	/// Each touch sends OnTriggerEnter with CAR's collider, and CAR is tagged Player, so each
	/// pickup counts. The two rings equal totalRings, and the 9 seconds cover the win sequence.
	/// </summary>
	const string AllRings = "touch Coin1\ntouch Coin2\ntouch Ring1\ntouch Ring2\nwait 9\n";
	StringWriter screen;

	/// <summary>
	/// A new run with these saved ints, then the lines; returns what they printed.
	/// </summary>
	string Play (string lines, params (string key, int value)[] saved)
	{
		// Host.Open clears PlayerPrefs, and the menu's scripts start only with the next frame, so
		// ints set here are in place before they read them.
		screen = new StringWriter ();
		Host.Open (screen);
		foreach (var (key, value) in saved)
			PlayerPrefs.SetInt (key, value);
		return Then (lines);
	}

	string Then (string lines)
	{
		// Taking the length here leaves out the "saved" lines that Play's SetInt calls printed.
		int from = screen.ToString ().Length;
		Host.Run (new StringReader (lines));
		return screen.ToString ().Substring (from);
	}

	static T Car<T> () where T : Component
	{
		// GameObject.Find sees only active objects, so this needs a level scene loaded with CAR
		// active.
		return GameObject.Find ("CAR").GetComponent<T> ();
	}

	[Fact]
	public void RatePromptShowsOnEveryThirdStartUntilRated ()
	{
		Assert.DoesNotContain ("RateDialog shown", Play ("wait 0.1"));
		// Nothing saved, or AlreadyRated 1, gives no prompt; ShowRateDialog 2 alone shows it on
		// this start.
		Assert.DoesNotContain ("RateDialog shown", Play ("wait 0.1", ("ShowRateDialog", 2), ("AlreadyRated", 1)));
		Assert.Contains ("RateDialog shown\nRateDialog hidden\nsaved AlreadyRated = 1\nRateDialog shown\nRateDialog hidden\n" +
		                 "open market://details?id=com.quatenix.flying.car.futuristic.jet\n",
		                 Play ("wait 0.1\nMainMenuScript.LaterButtonClicked\nMainMenuScript.RateButtonClicked\nMainMenuScript.likeItClicked", ("ShowRateDialog", 2)));
	}

	[Fact]
	public void MoreOpensThePublisherPageAndPlayLoadsTheLevelSelection ()
	{
		Assert.Contains ("open market://search?q=pub:The Game Object\nscene Bus Selection loaded\n",
		                 Play ("wait 0.1\nMainMenuScript.MoreButtonClicked\nMainMenuScript.PlayButtonClicked"));
	}

	[Fact]
	public void MainMenuStartHandsTheCatalogueToTheStore ()
	{
		// Items print as currencies, then goods, then packs, because Initialize concatenates them
		// in that order. The currency has no market purchase, so it prints no price.
		Assert.Contains ("store offers coins_id \"Coins\"\n" +
		                 "store offers no_ads \"Unlock All\" as com.quatenix.flying.car.futuristic.jet.unlockall at 2.99\n" +
		                 "store offers coins10_ID \"10 Pack\" as com.game.pack10 at 0.99\nstore categories: 0\n", Play ("wait 0.1"));
	}

	[Fact]
	public void BackKeyShowsAnAdAndTheExitDialog ()
	{
		// Run resets the key after each frame, so each Escape acts once. After Application.Quit,
		// Run reads no more lines, so nothing follows "quit".
		Assert.EndsWith ("Unity ad shown\nExitDialog shown\nExitDialog hidden\nUnity ad shown\nExitDialog shown\nquit\n",
		                 Play ("wait 0.1\nkey Escape\nMainMenuScript.noButtonClicked\nkey Escape\nMainMenuScript.yesButtonCliekd\nwait 1"));
	}

	[Fact]
	public void LevelSelectionUnlocksSavedProgressWithItsStars ()
	{
		string shown = Play ("MainMenuScript.PlayButtonClicked\nwait 0.1", ("totalLevels", 3), ("Level1Stars", 3), ("Level2Stars", 1), ("Level4Stars", 2));
		// totalLevels 3 hides locks 1 to 3 only, and each level enables as many star images as it
		// has saved.
		Assert.Contains ("Lock1 hidden\nLock2 hidden\nLock3 hidden\nLevel1Star1 image enabled\nLevel1Star2 image enabled\n" +
		                 "Level1Star3 image enabled\nLevel2Star1 image enabled\n", shown);
		// Lock4 never changes state and Level4's saved stars never show, because only changes are
		// printed.
		Assert.DoesNotContain ("Lock4", shown);
		Assert.DoesNotContain ("Level2Star2", shown);
		Assert.DoesNotContain ("Level4Star", shown);
	}

	[Fact]
	public void PickingALevelShowsAnAdThenLoadsIt ()
	{
		// The button index counts from zero, so 4 saves CurrentLevel 5. The split waits show the
		// interstitial before the scene load, both within three seconds of the pick.
		Assert.EndsWith ("saved CurrentLevel = 5\nLoading image enabled\n", Play ("MainMenuScript.PlayButtonClicked\nwait 0.1\nLevelSelectionScript.LevelButtonClicked 4\nwait 1.9"));
		Assert.Equal ("interstitial shown\n", Then ("wait 0.9"));
		Assert.StartsWith ("scene Level5 loaded\n", Then ("wait 0.2"));
		Assert.EndsWith ("Unity ad shown\nscene Bus Selection loaded\n", Play ("MainMenuScript.PlayButtonClicked\nwait 0.1\nLevelSelectionScript.BackButtonClicked"));
	}

	[Fact]
	public void LevelStartsFrozenUntilTheObjectiveIsAccepted ()
	{
		// Until OK is pressed the countdown prints nothing.
		Assert.DoesNotContain ("TimeText", Play (ToLevel1 + "wait 2"));
		// Text prints only when it changes, so 1.5 seconds shows two ticks down from 1 : 30.
		Assert.Equal ("ObjectiveDialog hidden\nTimeText text: 1 : 29\nTimeText text: 1 : 28\n", Then ("ObjectiveDialogScript.OkButtonClicked\nwait 1.5"));
	}

	[Fact]
	public void TimeRunningOutFailsTheLevel ()
	{
		string shown = Play (Started + "wait 90.2");
		// Seconds print with two digits.
		Assert.Contains ("TimeText text: 1 : 05\n", shown);
		// Nothing is printed between 0 : 09 and 0 : 08.
		Assert.EndsWith ("TimeText text: 0 : 09\n", shown.Substring (0, shown.IndexOf ("TimeText text: 0 : 08")));
		Assert.EndsWith ("LevelText text: Level Failed.....\nLevelCompleteSound played\n", shown);
		Assert.Equal ("interstitial shown\n", Then ("wait 2"));
		Assert.Equal ("LevelText text: \nFailDialog shown\n", Then ("wait 1"));
		// With timeScale 0, Frame adds no time, so no Invoke comes due after the fail dialog.
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void FlyingThroughAllRingsWinsWithTheCoinReward ()
	{
		string shown = Play (Flying + AllRings);
		Assert.Contains ("Body hidden\nCarBtn hidden\n", shown);
		Assert.Contains ("LevelCompleteSound played\nLevelText text: Level Completed.....\nsaved totalLevels = 2\n", shown);
		// The two coins at 10 each make 20 of the 1020. UserCash started from an empty
		// PlayerPrefs.
		Assert.EndsWith ("Reward text: 1020\nsaved UserCash = 1020\ninterstitial shown\nCompleteDialog shown\n", shown);
	}

	[Fact]
	public void WinningSavesTheLevelsStarsForTheLevelSelection ()
	{
		Assert.Contains ("saved Level1Stars = 3\n", Play (Flying + AllRings));
		// The same run keeps PlayerPrefs, so going home and back into the selection shows the
		// saved third star.
		Assert.Contains ("Level1Star3 image enabled\n", Then ("GamePlayScript.pauseButtonClicked\nPauseMenuScript.HomeButtonClicked\nMainMenuScript.PlayButtonClicked\nwait 0.1"));
	}

	[Fact]
	public void ReplayingASlowerLowerLevelUnlocksNothingAndKeepsTheBestStars ()
	{
		// The 31-second delay earns fewer stars. With totalLevels already 3 and three stars saved,
		// nothing is overwritten.
		string shown = Play (Flying + "wait 31\n" + AllRings, ("totalLevels", 3), ("Level1Stars", 3));
		Assert.Contains ("Level Completed.....", shown);
		Assert.DoesNotContain ("totalLevels", shown);
		Assert.DoesNotContain ("Level1Stars", shown);
		// Two stars beat a saved one, so they are kept.
		Assert.Contains ("saved Level1Stars = 2\n", Play (Flying + "wait 31\n" + AllRings, ("Level1Stars", 1)));
	}

	[Fact]
	public void HealthPickupAddsOneHealthAndHides ()
	{
		// healthCount is static and outlives runs, so the test compares against its value before.
		int before = GamePlayScript.healthCount;
		Assert.EndsWith ("Health hidden\n", Play (Started + "touch Health"));
		Assert.Equal (before + 1, GamePlayScript.healthCount);
	}

	[Fact]
	public void FlyButtonShowsFromSpeedTwenty ()
	{
		// The pattern allows the BusSpeed saves between the two changes.
		Assert.Matches ("FlyButton shown\n(saved .*\n)*FlyButton hidden\n", Play (Started + "drive 20\nwait 0.1\ndrive 19.9\nwait 0.1"));
	}

	[Fact]
	public void SwitchingToFlyingLiftsTheCarAndTheAccelerometerButtonStartsFlight ()
	{
		Assert.EndsWith ("AccelerometerDialog shown\nCarBtn shown\nFlyButton hidden\nCarControls hidden\nPlaneControls shown\nWings1 shown\nWings2 shown\n" +
		                 "CAR at (0.0, 1.0, 0.0) angles (0.0, 0.0, 0.0)\n",
		                 Play (Started + "drive 25\nwait 0.1\nGamePlayScript.SwitchToPlane\nlook CAR"));
		// Flight makes the body kinematic and turns the driving controller off.
		Assert.True (Car<Rigidbody> ().isKinematic);
		Assert.False (Car<VehicleController> ().enabled);
		// After a second of flight the car has moved along positive z at the same height.
		Assert.Matches ("^AccelerometerDialog hidden\n(.*\n)*CAR at \\(0.0, 1.0, [1-9]", Then ("GamePlayScript.AccelerometerSetting\nwait 1\nlook CAR"));
	}

	[Fact]
	public void FlightSteersByTiltAndRampsSpeedWithNitro ()
	{
		// A tilt of 0.5 each way over 5 seconds turns the car by 35 degrees. The minus 35 about z
		// reads back as 325, because localEulerAngles wraps into 0..360.
		Assert.Contains ("angles (35.0, 35.0, 325.0)", Play (Flying + "tilt 0.5 0.5\nwait 5\nlook CAR"));
		Assert.StartsWith ("NitroFlames shown\n", Then ("GamePlayScript.speedUpCar\nwait 6"));
		// MoveCarScript.speed is static, so it is read straight after six seconds of nitro.
		Assert.Equal (40f, MoveCarScript.speed);
		Assert.StartsWith ("NitroFlames hidden\n", Then ("GamePlayScript.SlowDownCar\nwait 6"));
		Assert.Equal (10f, MoveCarScript.speed);
	}

	[Fact]
	public void TurnButtonsTurnTheCarInFlight ()
	{
		Assert.Contains ("angles (0.0, 329.4, 0.0)", Play (Flying + "GamePlayScript.LeftButtonDown\nwait 1\nGamePlayScript.LeftButtonUp\nlook CAR"));
		// Turning right for the same time undoes the left turn exactly.
		Assert.Contains ("angles (0.0, 0.0, 0.0)", Then ("GamePlayScript.RightButtonDown\nwait 1\nGamePlayScript.RightButtonUp\nlook CAR"));
	}

	[Fact]
	public void SwitchingBackToTheCarRestoresDriving ()
	{
		Assert.EndsWith ("FlyButton shown\nCarBtn hidden\nCarControls shown\nPlaneControls hidden\nWings1 hidden\nWings2 hidden\n",
		                 Play (Flying + "GamePlayScript.SwitchToCar"));
		Assert.False (Car<Rigidbody> ().isKinematic);
		Assert.False (Car<MoveCarScript> ().enabled);
		Assert.True (Car<VehicleController> ().enabled);
		Assert.True (GameObject.Find ("VehicleManager").GetComponent<VehicleStandardInput> ().enabled);
	}

	[Fact]
	public void BrakeLightsAndNitroFlamesFollowTheirButtons ()
	{
		Assert.EndsWith ("BackLights1 shown\nBackLights2 shown\nBackLights1 hidden\nBackLights2 hidden\nNitroFlames shown\nNitroFlames hidden\n",
		                 Play (Started + "GamePlayScript.BrakeButtonPress\nGamePlayScript.BrakeButtonUp\nGamePlayScript.NitroButtonDown\nGamePlayScript.NitroButtonUp"));
	}

	[Fact]
	public void PauseStopsTheCountdownUntilResumed ()
	{
		// With the game paused, two seconds print no countdown tick.
		Assert.EndsWith ("TimeText text: 1 : 29\nPauseDialog shown\n0\nUnity ad shown\n", Play (Started + "wait 0.5\nPauseMenuScript.PauseButtonClicked\nwait 2"));
		// Resuming carries on from the same time.
		Assert.Equal ("PauseDialog hidden\nTimeText text: 1 : 28\n", Then ("PauseMenuScript.ResumeButtonClicked\nwait 1"));
		Assert.Equal ("Unity ad shown\nPauseDialog shown\n", Then ("GamePlayScript.pauseButtonClicked\nwait 2"));
		Assert.StartsWith ("scene Level1 loaded\n", Then ("PauseMenuScript.RestartButtonClicked"));
		Assert.EndsWith ("scene MainMenu loaded\n", Then ("PauseMenuScript.HomeButtonClicked"));
	}

	[Fact]
	public void ControlStyleShowsOnlyItsCheckmarkAndControl ()
	{
		// SetActive prints only changes, so each option lists only the checks and controls that
		// flip, after saving its Controls value.
		Assert.EndsWith ("saved Controls = 2\nbuttonCheck hidden\njoyStickCheck hidden\nLeft hidden\nRight hidden\nCustom D-Pad-like Joystick hidden\n" +
		                 "saved Controls = 3\nsteerCheck hidden\njoyStickCheck shown\nSTEER hidden\nCustom D-Pad-like Joystick shown\n" +
		                 "saved Controls = 1\nbuttonCheck shown\njoyStickCheck hidden\nLeft shown\nRight shown\nCustom D-Pad-like Joystick hidden\n",
		                 Play (Started + "PauseMenuScript.SteeringOptionClicked\nPauseMenuScript.joystickOptionClicked\nPauseMenuScript.ButtonsOptionClicked"));
	}
}
