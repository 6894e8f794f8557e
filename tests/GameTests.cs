/*
 * Drives the game's scenes end to end by sending text commands (tap, touch, mouse, key, wait)
 * through Program.Run, then checks scene names, which objects are shown, text meshes, saved
 * PlayerPrefs values and the lines printed to the console. xUnit builds a new instance for each
 * test, and the constructor puts the shared static state back to a fresh install before the test
 * body runs. It also points Console at a private writer, and Printed drains that writer so a test
 * sees only lines printed since its last call. Open loads a scene, runs two frames and then the
 * commands. Level saves the chosen level number and opens Level1, and Opens adds a check of the
 * scene the command leads to.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the scenes through the example's own scene code and drives them with the
/// example's commands, as a player would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// A static constructor runs once for the class, before any instance constructor, so scenes are
    /// registered a single time however many tests run.
    /// </summary>
    static GameTests() => Scenes.Register();

    /// <summary>
    /// Receives all console output once the constructor redirects Console to it. Each test instance
    /// has its own writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Engine and game state are static, so without this reset a pause flag, free mode or dino
    /// choice from one test would carry into the next.
    /// </summary>
    public GameTests()
    {
        // Wiping PlayerPrefs makes each test start as a fresh install. The level-choice test
        // relies on this to see UnlockedLevels saved as 1 on first open.
        PlayerPrefs.DeleteAll();
        StaticVariables.soundsEnabled = true;
        StaticVariables.DinoId = 1;
        StaticVariables.FreeMode = false;
        StaticVariables.game_Pause = false;
        // Tests start as a desktop player, and the tests that need Android behaviour switch the
        // platform themselves.
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Clears any finger or held mouse button left by an earlier test, so no joystick input
        // carries over.
        Input.finger = null;
        Input.mouseHeld = false;
        Console.SetOut(output);
    }

    static void Open(string scene, params string[] commands)
    {
        Application.LoadLevel(scene);
        // Runs two frames after loading so the scene has updated before the first command is sent.
        Program.Frames(2);
        Do(commands);
    }

    /// <summary>Opens the scene, runs the command and checks the scene it leads to.</summary>
    static void Opens(string scene, string command, string next)
    {
        Open(scene, command);
        Assert.Equal(next, Scene);
    }

    static void Level(int level, params string[] commands)
    {
        // Every level number opens the same Level1 scene, and only the saved SelectedLevel
        // differs. For example, Level(4) yields a target of /500 and a time of 06:39 in the
        // level-table test.
        PlayerPrefs.SetInt("SelectedLevel", level);
        Open("Level1", commands);
    }

    static void Do(params string[] commands)
    {
        // A reply that does not start with "[" fails the test. A refused command, such as tapping
        // a hidden button, returns a "no active object" reply instead, which the dino-choice test
        // checks by calling Program.Run directly.
        foreach (string command in commands)
            Assert.StartsWith("[", Program.Run(command));
    }

    /// <summary>What the stand-ins printed since the last call.</summary>
    string Printed()
    {
        string printed = output.ToString();
        // Clearing the builder after reading means the next call returns only later output. Tests
        // call Printed() on its own to throw away earlier lines.
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>
    /// Reports false once an object is hidden, as the dino-choice test relies on for Forward at the
    /// last dino.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Throws a NullReferenceException when no object has that name, so only call it for objects
    /// known to be shown.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
    static string Scene => Application.loadedLevelName;
    /// <summary>
    /// Reads MainScript's own TimeText, which is usable while the Buttons and Bars panels are
    /// hidden, as the objective test does before OK is tapped.
    /// </summary>
    static string Countdown => GameObject.Find("Level").GetComponent<MainScript>().TimeText.text;
    /// <summary>
    /// Finds the dino by its Player tag, so it returns whichever of Dino1 to Dino3 the level
    /// activated.
    /// </summary>
    static GameObject Dino => GameObject.FindWithTag("Player");

    [Fact]
    public void MainMenuPlaysMusicShowsIconAndAdOrbitsAndAsksAndroidForItsExitDialog()
    {
        // Set before Open, so the Android exit-dialog call is printed while the menu loads.
        Application.platform = RuntimePlatform.Android;
        Open("MainMenuScene");
        Vector3 camera = GameObject.Find("MainCamera").transform.position;
        Do("wait 1");
        string printed = Printed();
        Assert.Contains("Android: com.unity.exitdialog.MainActivity.instance.CreateExitDialog()", printed);
        Assert.Contains("plays music on loop", printed);
        Assert.Contains("Sound shows Sound", printed);
        Assert.Contains("Unity Ads: shows an ad", printed);
        Vector3 moved = GameObject.Find("MainCamera").transform.position;
        // Over one second the camera moves more than 0.5 units yet stays 10 units from (0, 2, 0),
        // which is an orbit of radius 10 around that point.
        Assert.True(Vector3.Distance(camera, moved) > 0.5f);
        Assert.Equal(10, Vector3.Distance(moved, Vector3.up * 2), 2);
    }

    [Fact]
    public void SoundToggleSwapsIconAndMusicAndLaterScenesStaySilent()
    {
        Open("MainMenuScene", "tap Sound", "tap Sound");
        // The first tap mutes (Mute icon, music stops) and the second restores the sound, in
        // exactly this printed order.
        Assert.Contains("Sound shows Mute\nstops music\nSound shows Sound\nplays music on loop\n", Printed());
        // A third tap leaves sound off, and no later scene prints a "plays" line.
        Do("tap Sound");
        Assert.False(StaticVariables.soundsEnabled);
        Printed();
        Do("tap Play", "tap Select");
        Assert.Equal("ModeSelection", Scene);
        Assert.DoesNotContain("plays", Printed());
    }

    [Fact]
    public void MainMenuPlayOpensDinoChoiceAndRateUsTheStorePage()
    {
        Open("MainMenuScene", "tap RateUs");
        Assert.Contains("plays click\nopens https://play.google.com/store/apps/details?id=com.example.dinogame", Printed());
        Do("tap Play");
        Assert.Equal("DinoSelection", Scene);
    }

    [Fact]
    public void NewMainMenuShowsLoadingThenOpensDinoChoiceTwoSecondsLater()
    {
        Open("MainMenuScene", "tap RateUsButton", "tap MoreAppsButton");
        // The newer button names take their links from AdNetwork rather than a fixed address.
        Assert.Contains("opens " + AdNetwork.rateUsLink() + "\nplays click\nopens " + AdNetwork.moreAppsLink(), Printed());
        // At 1.5 s after Play the loading screen is up and the scene is unchanged. The switch
        // happens only at the full 2 s.
        Do("tap PlayButton", "wait 1.5");
        Assert.True(Shown("LoadingScreen"));
        Assert.Equal("MainMenuScene", Scene);
        Do("wait 0.5");
        Assert.Equal("DinoSelection", Scene);
    }

    [Fact]
    public void DinoChoiceStaysWithinOneToThreeAndEasesTheCamera()
    {
        Open("DinoSelection");
        // DinoId starts at 1 from the constructor, so Backward is hidden. Two Forward taps reach
        // 3, where Forward hides and a third tap is refused.
        Assert.False(Shown("Backward"));
        Do("tap Forward", "tap Forward");
        Assert.Equal(3, StaticVariables.DinoId);
        Assert.False(Shown("Forward"));
        Assert.StartsWith("no active object", Program.Run("tap Forward"));
        Do("wait 8");
        // After 8 s the camera has eased to within 1 unit of FocusCube3.
        Assert.Equal(0, Vector3.Distance(GameObject.Find("MainCamera").transform.position, GameObject.Find("FocusCube3").transform.position), 1);
        Do("tap Backward");
        Assert.Equal(2, StaticVariables.DinoId);
        Do("tap Select");
        Assert.Equal("ModeSelection", Scene);
        Opens("DinoSelection", "tap Back", "MainMenuScene");
    }

    [Fact]
    public void ModeChoiceSetsFreeModeOrOpensLevelChoice()
    {
        Opens("ModeSelection", "tap FreeMode", "Level1");
        Assert.True(StaticVariables.FreeMode);
        Opens("ModeSelection", "tap Challenge", "LevelSelection");
        Assert.False(StaticVariables.FreeMode);
        Opens("ModeSelection", "tap Back", "DinoSelection");
        // The escape key behaves like the Back button.
        Opens("ModeSelection", "key escape", "DinoSelection");
    }

    [Fact]
    public void LevelChoiceUnlocksLevelOneOnAFreshInstallAndIgnoresLockedLevels()
    {
        // On a fresh install, opening level choice saves UnlockedLevels as 1, and the Dark2
        // overlay marks Level2 as locked.
        Open("LevelSelection", "tap Level2");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.False(Shown("Dark1"));
        Assert.True(Shown("Dark2"));
        // Even with its collider forced on, tapping the locked Level2 leaves the scene unchanged.
        GameObject.Find("Level2").GetComponent<BoxCollider>().enabled = true;
        Do("tap Level2");
        Assert.Equal("LevelSelection", Scene);
        Do("tap Level1");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal("Level1", Scene);
        // Raising UnlockedLevels to 3 lets Level3 open, and it saves SelectedLevel 3.
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        Opens("LevelSelection", "tap Level3", "Level1");
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
        Opens("LevelSelection", "key escape", "ModeSelection");
        Opens("LevelSelection", "tap Back", "ModeSelection");
    }

    [Fact]
    public void LevelShowsTheChosenDinoAndObjectiveAndHoldsTheCountdownBehindIt()
    {
        StaticVariables.DinoId = 2;
        // Without tapping OK, the objective stays up and the countdown holds at 05:00 after a
        // second.
        Level(1, "wait 1");
        Assert.Equal("Dino2", Dino.name);
        Assert.False(Shown("Dino1") || Shown("Dino3"));
        Assert.Equal("Get 200 Points", Text("PointsText"));
        Assert.Equal("0", Text("ScoreText"));
        Assert.False(Shown("Buttons") || Shown("Bars"));
        Assert.Equal("05:00", Countdown);
    }

    [Fact]
    public void OkHidesTheObjectiveSoTheCountdownRunsAndPauseHoldsIt()
    {
        Level(1, "tap OKbutton", "wait 1");
        Assert.False(Shown("Objective"));
        Assert.True(Shown("Buttons") && Shown("Bars"));
        Assert.Equal("04:58", Text("Time"));
        // Pausing and waiting 5 s leaves the countdown at 04:58.
        Do("tap Pause", "wait 5");
        Assert.Equal("04:58", Countdown);
    }

    [Fact]
    public void DinoRunningIntoAPropScoresItsPointsShowsItsLabelAndPlaysItsSound()
    {
        // Dragging from (120, 72) down-screen to (120, 120) pushes the dino forward for 0.8 s into
        // a tree worth 5 points. The label has two spaces before "+ 5".
        Level(1, "tap OKbutton", "touch 120 72", "touch 120 120", "wait 0.8", "lift");
        Assert.Equal(5, StaticVariables.mScore);
        Assert.Equal("Tree  + 5", Text("HitLabel"));
        Assert.Contains("plays hit1", Printed());
        Do("wait 1");
        // The hit label clears after one more second.
        Assert.Equal("", Text("HitLabel"));
    }

    [Fact]
    public void PropScoresOnlyOnceAndOnlyForThePlayer()
    {
        Level(1);
        CharacterController dino = Dino.GetComponent<CharacterController>();
        // Entering, leaving and re-entering the first prop scores its 5 points only once.
        dino.Move(new Vector3(0, 0, 2));
        dino.Move(new Vector3(0, 0, -2));
        dino.Move(new Vector3(0, 0, 2));
        Assert.Equal(5, StaticVariables.mScore);
        // A CharacterController on a non-player object scores nothing, and the hit prop keeps its
        // MailBox tag.
        new GameObject("Rock").AddComponent<CharacterController>().Move(new Vector3(0, 0, 4));
        Assert.Equal(5, StaticVariables.mScore);
        Assert.Equal("MailBox", GameObject.Find("MailBox").tag);
    }

    [Fact]
    public void ReachingTheTargetUnlocksTheNextLevelAndShowsSuccessTwoSecondsLater()
    {
        Level(1, "tap OKbutton");
        // Reaching level 1's target of 200 unlocks level 2 within 1.5 s, but the success screen
        // waits until 2 s have passed.
        StaticVariables.mScore = 200;
        Do("wait 1.5");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.False(Shown("ObjSuccess"));
        Printed();
        Do("wait 0.6");
        Assert.True(Shown("ObjSuccess"));
        // The success screen prints one interstitial and a banner.
        Assert.Contains("AdMob: shows an interstitial\nAdMob: shows a banner", Printed());
        // Loading another interstitial afterwards shows nothing more within a second.
        AdNetwork.LoadInterstitail();
        Do("wait 1");
        Assert.DoesNotContain("interstitial", Printed());
        Do("tap NextButton");
        Assert.Equal("LevelSelection", Scene);
    }

    [Theory]
    [InlineData(10, 10)]
    [InlineData(2, 5)]
    public void AWinNeverUnlocksPastTenNorLowersTheUnlockedLevels(int level, int unlocked)
    {
        PlayerPrefs.SetInt("UnlockedLevels", unlocked);
        Level(level, "tap OKbutton");
        StaticVariables.mScore = 2000;
        Do("wait 2.1");
        Assert.True(Shown("ObjSuccess"));
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void ReachingTheTargetOnTheFrameTimeRunsOutIsAFail()
    {
        Level(1, "tap OKbutton");
        StaticVariables.mScore = 200;
        // Reaching the target in the same step in which the countdown ends still fails, and
        // UnlockedLevels stays at the 0 left by the wiped PlayerPrefs.
        Engine.Frame(301);
        Assert.True(Shown("ObjFail"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void CountdownReachingZeroShowsTheFailScreenAndAds()
    {
        // The level 1 budget is 300 s. After 299 s there is no fail, and one more second shows the
        // fail screen at 00:00 with ads.
        Level(1, "tap OKbutton", "wait 299");
        Assert.False(Shown("ObjFail"));
        Printed();
        Do("wait 1");
        Assert.True(Shown("ObjFail"));
        Assert.Equal("00:00", Countdown);
        Assert.Contains("AdMob: shows an interstitial\nAdMob: shows a banner", Printed());
    }

    [Fact]
    public void LevelTableSetsTargetAndTimeAndALevelOutsideItFailsAtOnce()
    {
        Level(4, "tap OKbutton");
        Assert.Equal("/500", Text("TotalPoints"));
        Assert.Equal("06:39", Text("Time"));
        Level(10);
        Assert.Equal("Get 1500 Points", Text("PointsText"));
        // Level 11 lies outside the level table, so its target reads 0 and the fail screen shows
        // at once.
        Level(11);
        Assert.True(Shown("ObjFail"));
        Assert.Equal("Get 0 Points", Text("PointsText"));
    }

    [Fact]
    public void FreeModeHidesObjectiveScoreAndBarsAndNeverWinsOrFails()
    {
        StaticVariables.FreeMode = true;
        Open("Level1");
        // A score of 500, well past level 1's target of 200, still neither wins nor fails in free
        // mode.
        StaticVariables.mScore = 500;
        Do("wait 3");
        Assert.False(Shown("Objective") || Shown("Score") || Shown("Bars"));
        Assert.False(Shown("ObjSuccess") || Shown("ObjFail"));
    }

    [Fact]
    public void TouchJoystickTurnsAndMovesTheDinoAndLiftingPlaysIdle()
    {
        // A touch starting at (400, 300) does not move the dino, while one starting at (120, 72)
        // and dragged to (130, 80) walks it forward and to the right, facing +x.
        Level(1, "tap OKbutton", "touch 400 300", "touch 420 400", "lift");
        Assert.Equal(0, Dino.transform.position.z);
        Do("touch 120 72", "touch 130 80", "wait 0.5");
        Assert.Equal("walk", Dino.animation.playing);
        Assert.True(Dino.transform.position.z > 0.2f && Dino.transform.position.x > 0);
        Assert.True(Dino.transform.forward.x > 0);
        Do("lift");
        Assert.Equal("idle", Dino.animation.playing);
    }

    [Fact]
    public void MouseJoystickMovesTheDinoOnDesktopAndTouchesOnAndroid()
    {
        // On desktop, dragging the mouse down-screen moves the dino more than 1 unit in 0.5 s, and
        // dragging up-screen to y 30 moves it back by between 0.2 and 1 unit.
        Level(1, "tap OKbutton", "mouse 120 72", "mouse 120 120", "wait 0.5");
        Assert.Equal("walk", Dino.animation.playing);
        Assert.True(Dino.transform.position.z > 1);
        Do("mouseup");
        Assert.Equal("idle", Dino.animation.playing);
        float forward = Dino.transform.position.z;
        Do("mouse 120 72", "mouse 120 30", "wait 0.5", "mouseup");
        Assert.InRange(Dino.transform.position.z, forward - 1, forward - 0.2f);
        Application.platform = RuntimePlatform.Android;
        // With PlayerJoyStick disabled on Android, a touch drag still moves the dino more than 1
        // unit, so touch movement there does not depend on that component.
        GameObject.Find("JoyStick").GetComponent<PlayerJoyStick>().enabled = false;
        float z = Dino.transform.position.z;
        Do("touch 120 72", "touch 120 110", "wait 0.5", "lift");
        Assert.True(Dino.transform.position.z > z + 1);
        Assert.Equal("idle", Dino.animation.playing);
    }

    [Fact]
    public void PauseMenuResumesRestartsOrReturnsToTheMainMenu()
    {
        Level(1, "tap OKbutton", "tap Pause");
        Assert.True(Shown("PauseScreen"));
        // The pause screen hides the Buttons panel, and NotNowButton brings it back.
        Assert.False(Shown("Buttons"));
        Do("tap NotNowButton");
        Assert.False(Shown("PauseScreen"));
        Assert.True(Shown("Buttons"));
        Printed();
        Do("tap Pause", "tap Restart");
        Assert.Contains("loads scene Level1", Printed());
        Assert.True(Shown("Objective"));
        // The pause flag is forced on so that MainMenuButton can be seen to clear it.
        StaticVariables.game_Pause = true;
        Do("tap OKbutton", "tap Pause", "tap MainMenuButton");
        Assert.False(StaticVariables.game_Pause);
        Assert.Equal("MainMenuScene", Scene);
    }

    [Fact]
    public void FailScreenRetriesTheLevelOrReturnsToTheMainMenu()
    {
        // Level 0 also lies outside the level table, so the fail screen is up without any waiting.
        Level(0);
        Printed();
        Do("tap RetryButton");
        Assert.Contains("loads scene Level1", Printed());
        Assert.Equal("Level1", Scene);
        Do("tap MainMenuButton");
        Assert.Equal("MainMenuScene", Scene);
    }

    [Fact]
    public void FreeModeDinosActivatesOnlyTheChosenDino()
    {
        Level(1);
        StaticVariables.DinoId = 2;
        FreeModeDinos scene = GameObject.Find("Level").GetComponent<FreeModeDinos>();
        // A second FreeModeDinos gets the scene's three dinos after DinoId changes to 2. One frame
        // later only Dino2 is active.
        FreeModeDinos dinos = new GameObject("FreeModeDinos").AddComponent<FreeModeDinos>();
        dinos.Dino1 = scene.Dino1;
        dinos.Dino2 = scene.Dino2;
        dinos.Dino3 = scene.Dino3;
        Program.Frames(1);
        Assert.Equal(new[] { false, true, false }, new[] { scene.Dino1.activeSelf, scene.Dino2.activeSelf, scene.Dino3.activeSelf });
    }

    [Fact]
    public void AdRemovalIsSavedAndRestoreCountsAsDisabledOnlyWithBothFlags()
    {
        // DisableAds saves removeads=1 to PlayerPrefs.txt, but the restore button counts as
        // disabled only once "unlocked" is also 1.
        GameConstants.DisableAds();
        Assert.False(GameConstants.isAdsEnabled);
        Assert.Contains("removeads=1", File.ReadAllText("PlayerPrefs.txt"));
        Assert.False(GameConstants.isRestoreButtonDisabled());
        PlayerPrefs.SetInt("unlocked", 1);
        Assert.True(GameConstants.isRestoreButtonDisabled());
        GameConstants.isGameOver = GameConstants.isMissionFailed = true;
        StaticVariables.mScore = 40;
        StaticVariables.soundsEnabled = false;
        // Reset clears the game-over and mission-failed flags, and StaticVariables.reset zeroes
        // the score but leaves soundsEnabled as it was.
        GameConstants.Reset();
        StaticVariables.reset();
        Assert.False(GameConstants.isGameOver || GameConstants.isMissionFailed);
        Assert.Equal(0, StaticVariables.mScore);
        Assert.False(StaticVariables.soundsEnabled);
    }
}
