/*
 * Drives the game as a player would and checks the results. Each test goes through Play: Do runs
 * steps such as call, hold, wait and slide through Game.Do, and Load jumps straight to a scene.
 * The checks then read the active scene's name, which named objects are active, component state
 * and how many printed lines match exactly. Sounds are checked through the line the AudioSource
 * stub prints, so a volume of 0.8f shows as 0.8. A scene load only takes effect at the end of a
 * frame, so each call that changes scene is followed by a short wait before Scene is read.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// One test for each job in ../shared/jobs.md, played with the example's steps.
public class Jobs : Play
{
    [Fact]
    public void MainMenuPlaysTheTutorialUntilItIsPassedThenTheDoors()
    {
        Assert.Equal("MainMenu", Scene);
        // The wait lets the requested scene load, since LoadScene only records it for Engine.Step.
        Do("call MainScreen.Introduction", "call MainScreen.Play", "wait 0.1");
        Assert.Equal(1, Count("Introduction"));
        Assert.Equal("Tutoriel", Scene);
        // These are the same steps as PassTutorial; afterwards MainScreen.Play goes to
        // Scene_doors, so the pass is kept across the return to the menu.
        Do("hold RightArrow 700", "wait 2.5", "call Pause.GoMenu", "wait 0.1", "call MainScreen.Play", "wait 0.1");
        Assert.Equal("Scene_doors", Scene);
    }

    [Fact]
    public void SettingsOpenAndCloseInTheMenuThePauseAndTheOutro()
    {
        Do("call Screen.SettingsMenu");
        // Shown means an object with that name is active in the hierarchy, because Find skips
        // inactive ones, so each check proves one panel is on and the other off.
        Assert.True(Shown("Settings") && !Shown("Main"));
        Do("call Screen.MainMenu");
        Assert.True(Shown("Main") && !Shown("Settings"));
        // The pause menu must be open, through the P press, before its settings panel can replace
        // it.
        Load("Level_1");
        Do("hold P 1", "call Pause.settingsPause");
        Assert.True(Shown("PauseSettings") && !Shown("PauseMenu"));
        Do("call Pause.backInPause");
        Assert.True(Shown("PauseMenu") && !Shown("PauseSettings"));
        // The outro reuses the panel names Settings and Main, so the same checks apply there.
        Load("Outro");
        Do("call OutroScreen.settingsOutro");
        Assert.True(Shown("Settings") && !Shown("Main"));
        Do("call OutroScreen.backInOutro");
        Assert.True(Shown("Main") && !Shown("Settings"));
    }

    [Fact]
    public void SoundsPlayByNameSlidersSetTheirVolumesAndTheVolumesCarryOver()
    {
        Load("Level_1");
        Do("call AudioManager.Play Door", "call AudioManager.Play Nope");
        Assert.Equal(1, Count("sound Door, volume 0.8"));
        // The prefix comes from the Debug.LogWarning stub, and the rest of the line is the game's
        // own message for an unknown name.
        Assert.Equal(1, Count("Warning: sound: Nope not found!"));
        Do("slide ThemeSlider 0.3", "slide InteractionSlider 0.2", "call AudioManager.Play Theme", "call AudioManager.Play Door");
        // Theme follows ThemeSlider and Door follows InteractionSlider; the printed volume has at
        // most two decimals, so 0.3f prints as 0.3.
        Assert.Equal(1, Count("sound Theme, volume 0.3"));
        Assert.Equal(1, Count("sound Door, volume 0.2"));
        Do("call Pause.GoSceneDoors", "wait 0.1", "call AudioManager.Play Door");
        Assert.Equal("Scene_doors", Scene);
        // The second Theme line comes from entering Scene_doors with no call, and it is still at
        // 0.3, so the slider values outlast the scene change.
        Assert.Equal(2, Count("sound Theme, volume 0.3"));
        Assert.Equal(2, Count("sound Door, volume 0.2"));
    }

    [Fact]
    public void SaveAndQuitWriteTheFileLoadGoesOnWhereItLeftOffAndQuitEnds()
    {
        PassTutorial();
        Do("call Pause.Save");
        // The save is text holding the field tutoPass set to true; its relative path lands in the
        // temporary folder that Play made current.
        Assert.Contains("\"tutoPass\":true", File.ReadAllText("Saves/save.binary"));
        // Deleted so that the next check proves Quit writes the file again.
        File.Delete("Saves/save.binary");
        Do("call Pause.GoMenu", "wait 0.1", "call MainScreen.Quit");
        Assert.True(File.Exists("Saves/save.binary"));
        Assert.True(Engine.quit);
        // Restart clears GlobalControl.Instance and starts the game anew but keeps the current
        // folder, so Load reads the file that Quit wrote.
        Restart();
        Do("call MainScreen.Load", "wait 0.1");
        Assert.Equal("Scene_doors", Scene);
    }

    [Fact]
    public void ArrowsRunFasterTheLongerTheyAreHeldAndTurnThePlayer()
    {
        Load("Level_1");
        var body = Player.GetComponent<Rigidbody2D>();
        Do("hold RightArrow 1");
        // One held step gives a speed just above 10; after 120 in all, the speed is exactly 20.
        Assert.InRange(body.velocity.x, 10f, 10.5f);
        Assert.Equal(1f, Player.transform.localScale.x);
        Do("hold RightArrow 119");
        Assert.Equal(20f, body.velocity.x);
        // Reversing keeps the speed at 20 in size and flips localScale.x to -1, which is how the
        // player faces left.
        Do("hold LeftArrow 1");
        Assert.Equal(-20f, body.velocity.x);
        Assert.Equal(-1f, Player.transform.localScale.x);
    }

    [Fact]
    public void SpaceOrUpJumpsFromTheGroundAndOnceMoreInTheAir()
    {
        Load("Level_1");
        // The first press jumps from the ground and the second jumps again in the air; the third
        // finds no jump left, so only two Jump lines print.
        Do("hold Space 1", "wait 0.25", "hold Space 1", "wait 0.1", "hold Space 1");
        Assert.Equal(2, Count("sound Jump, volume 0.8"));
        Assert.True(Player.transform.position.y > 5);
        // Once landed, UpArrow alone jumps just as Space does.
        Do("wait 2", "hold UpArrow 1");
        Assert.Equal(3, Count("sound Jump, volume 0.8"));
    }

    [Fact]
    public void UpUnderALadderClimbsItAndDownAtTheGroundLeavesIt()
    {
        Load("Scene_doors");
        var animator = Player.GetComponent<Animator>();
        // 36 steps right puts the player under the ladder, and Up then climbs above a y of 5.
        Do("hold RightArrow 36", "hold UpArrow 30");
        Assert.True(Player.transform.position.y > 5);
        Assert.Equal(true, animator.parameters["Climbing"]);
        // Holding Down until the ground leaves the ladder, and gravityScale must then read 4.
        Do("hold DownArrow 60");
        Assert.Equal(false, animator.parameters["Climbing"]);
        Assert.Equal(4f, Player.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void DownWhileRunningFastSlidesForEightTenthsOfASecond()
    {
        Load("Level_1");
        var behavior = Object.FindObjectOfType<CharacterBehavior>();
        // Down with no running speed must not enable the slide collider.
        Do("hold DownArrow 1");
        Assert.False(behavior.slideCollider.enabled);
        // Twenty steps right build the speed; the slide collider is still on at 0.7 s after the
        // press and the regular one is back by 0.8 s, which bounds the slide between the two.
        Do("hold RightArrow 20", "hold RightArrow+DownArrow 1", "wait 0.7");
        Assert.True(behavior.slideCollider.enabled && !behavior.regularCollider.enabled);
        Do("wait 0.1");
        Assert.True(behavior.regularCollider.enabled && !behavior.slideCollider.enabled);
    }

    [Fact]
    public void PickupsAddACoinAHealthPointAndKeysThatUnlockTheirDoors()
    {
        Load("Level_1");
        Do("hold RightArrow 45");
        // Health starts at 3, as the three lit hearts in the HUD test show, so the heart raises it
        // to 4.
        Assert.Equal((1, 4, 1), (Player.getCoinsAmount(), Player.getHealthPoint(), Player.getKeysAmount()));
        // The Animator stub stores the value as an int, which is why it equals the 1 here.
        Assert.Equal(1, GameObject.Find("Door_2").GetComponent<Animator>().parameters["KeysAmount"]);
        Assert.False(Shown("Coin") || Shown("Heart") || Shown("Key"));
        // The key count carries into Scene_doors, and every door's animator there receives it.
        Load("Scene_doors");
        Do("hold RightArrow 20");
        Assert.Equal(1, Player.getKeysAmount());
        Assert.All(Enumerable.Range(1, 5), n => Assert.Equal(1, GameObject.Find("Door_" + n).GetComponent<Animator>().parameters["KeysAmount"]));
    }

    [Fact]
    public void LavaAndAMonstersBodyCostAHealthPointAndLandingOnItsHeadDestroysIt()
    {
        Load("Level_1");
        Do("hold RightArrow 75");
        // The 75 steps also pass the heart: 3 plus 1, less 1 for lava and 1 for the monster,
        // leaves 2.
        Assert.Equal((1, 1), (Count("Collision with lava"), Count("Collision with Enemy")));
        Assert.Equal(2, Player.getHealthPoint());
        Load("Level_1");
        // A jump at step 40 lands on the monster's head, so it disappears and health ends at 4,
        // which is 3 plus the heart with nothing taken.
        Do("hold RightArrow 40", "hold RightArrow+Space 1", "hold RightArrow 24", "wait 1");
        Assert.False(Shown("Monster"));
        Assert.Equal(4, Player.getHealthPoint());
    }

    [Fact]
    public void AtZeroHealthPointsThePlayerDiesOnceAndTheReplayScreenShows()
    {
        Load("Level_1");
        Do("wait 3");
        Assert.Equal(0, Count("You are Dead !"));
        Assert.False(Shown("Replay"));
        // Setting the shared data before Load starts the player in Level_2 with one point, so a
        // single hit reaches zero.
        GlobalControl.Instance.LocalCopyOfData.healthPoint = 1;
        Load("Level_2");
        Do("hold RightArrow 75", "wait 1");
        Assert.Equal(0, Player.getHealthPoint());
        // The PlayerDeath line prints once although health stays at zero through the wait, so the
        // death runs one time only.
        Assert.Equal(1, Count("sound PlayerDeath, volume 0.8"));
        Assert.True(Shown("Replay"));
        Do("call Pause.GoMenu", "wait 0.1");
        // Going back to the menu puts the shared health back at 3.
        Assert.Equal(3, GlobalControl.Instance.LocalCopyOfData.healthPoint);
    }

    [Fact]
    public void TheHudShowsTheHealthPointsCoinsKeysAndTheJackpot()
    {
        Load("Level_1");
        Assert.Equal(new[] { true, true, true, false, false }, Hearts());
        Do("hold RightArrow 45");
        Assert.Equal(new[] { true, true, true, true, false }, Hearts());
        Assert.Equal(("1", "1"), (Text("CoinsAmount"), Text("KeysAmount")));
        // Further right, the key opens Level_1's door, and Level_2 is loaded within the 2.5 s
        // wait.
        Do("hold RightArrow 120", "wait 2.5");
        Assert.Equal("Level_2", Scene);
        Do("call Pause.GoSceneDoors", "wait 0.1");
        Assert.Equal("1", Text("Jackpot"));
    }

    /// <summary>
    /// Gives one bool per heart slot from Heart_1 to Heart_5, true where its Image is enabled; an
    /// inactive slot would make Find return null and throw.
    /// </summary>
    static bool[] Hearts()
    {
        return Enumerable.Range(1, 5).Select(n => GameObject.Find("Heart_" + n).GetComponent<Image>().enabled).ToArray();
    }

    [Fact]
    public void ADoorWithAKeyTakesItSavesTheProgressAndLoadsItsLevelTwoSecondsLater()
    {
        Load("Level_5");
        Do("hold RightArrow 150");
        Assert.Equal(1, Count("sound Door, volume 0.8"));
        // Level_5's door raises the saved level to 6 and uses up the key.
        Assert.Equal((6, 0), (GlobalControl.Instance.LocalCopyOfData.level, GlobalControl.Instance.LocalCopyOfData.keysAmount));
        Do("wait 1.5");
        // The waits of 1.5 and then 0.6 bracket the two-second delay: the scene is still Level_5
        // at 1.5 s and Outro by 2.1 s.
        Assert.Equal("Level_5", Scene);
        Do("wait 0.6");
        Assert.Equal("Outro", Scene);
    }

    [Fact]
    public void LaddersOpenUpToTheLevelReachedOnceAKeyIsHeld()
    {
        Load("Scene_doors");
        Assert.False(Shown("Ladder_1"));
        Do("hold RightArrow 36", "hold UpArrow 60", "wait 2.5");
        Assert.Equal("Level_1", Scene);
        Do("hold RightArrow 165", "wait 2.5", "call Pause.GoSceneDoors", "wait 0.1");
        // Back in Scene_doors, the ladders stay hidden until the player moves on.
        Assert.False(Shown("Ladder_1"));
        Do("hold RightArrow 20");
        // After 20 steps right, ladders 1 and 2 show and 3 to 5 stay hidden, matching the two
        // levels reached.
        Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(n => Shown("Ladder_" + n)));
    }

    [Fact]
    public void PPausesAndResumesAndThePauseMenuReplaysOrLeaves()
    {
        Load("Level_1");
        var monster = GameObject.Find("Monster").transform;
        Do("hold P 1");
        // Read after pausing, so that any later change in x would show the monster moving during
        // the pause.
        float x = monster.position.x;
        Do("hold RightArrow 30");
        Assert.True(Shown("PauseMenu"));
        // While paused, 30 steps of right leave the player at its starting x of 0 and the monster
        // where it was.
        Assert.Equal((0f, x), (Player.transform.position.x, monster.position.x));
        Do("hold P 1", "hold RightArrow 30");
        // Once resumed, the same 30 steps reach the coin, so its absence shows that the player
        // moved.
        Assert.False(Shown("PauseMenu") || Shown("Coin"));
        Assert.NotEqual(x, monster.position.x);
        Do("call Pause.pressedStartAgain", "wait 0.1");
        // Starting again reloads Level_1, which brings the coin back.
        Assert.True(Scene == "Level_1" && Shown("Coin"));
        Do("call Pause.GoSceneDoors", "wait 0.1");
        Assert.Equal("Scene_doors", Scene);
        Do("call Pause.GoMenu", "wait 0.1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MonstersWalkBetweenTheirWaypointsTurningAtEachAndPlatformsTravelBetweenTheirs()
    {
        Load("Level_1");
        Transform monster = GameObject.Find("Monster").transform, platform = GameObject.Find("Platform").transform;
        var seen = new System.Collections.Generic.List<(float monster, float turn, float platform)>();
        // Runs Game.Run once at a time, 600 times in all, recording the monster's x, its
        // localScale.x as its facing and the platform's x.
        for (int i = 0; i < 600; i++)
        {
            Game.Run(1);
            seen.Add((monster.position.x, monster.localScale.x, platform.position.x));
        }
        // Each extreme must fall inside a band 0.4 wide.
        Assert.InRange(seen.Min(s => s.monster), 16.9f, 17.3f);
        Assert.InRange(seen.Max(s => s.monster), 22.7f, 23.1f);
        // Zip pairs each sample with the next, so this counts facing changes; four in 600 samples
        // is two full trips.
        Assert.Equal(4, seen.Zip(seen.Skip(1)).Count(p => p.First.turn != p.Second.turn));
        Assert.InRange(seen.Min(s => s.platform), 25.9f, 26.3f);
        Assert.InRange(seen.Max(s => s.platform), 33.7f, 34.1f);
    }

    [Fact]
    public void TheCameraFollowsThePlayerWithinItsBounds()
    {
        Load("Level_1");
        var camera = GameObject.Find("Camera").transform;
        Do("hold RightArrow 20");
        // Within the bounds, the camera's x equals the player's exactly.
        Assert.Equal(Player.transform.position.x, camera.position.x);
        Do("hold LeftArrow 150");
        Assert.True(Player.transform.position.x < -10 && Player.transform.position.y < -10);
        // The player is past -10 on both axes, but the camera stops at -10 on each.
        Assert.Equal((-10f, -10f), (camera.position.x, camera.position.y));
    }

    [Fact]
    public void TutorialHintsChangeAsThePlayerGoesAlong()
    {
        // On a fresh save, MainScreen.Play goes to the tutorial, where Tuto_0 and Tuto_1 show
        // first.
        Do("call MainScreen.Play", "wait 0.1");
        Assert.True(Shown("Tuto_0") && Shown("Tuto_1") && !Shown("Tuto_2"));
        Do("hold RightArrow 40");
        Assert.True(Shown("Tuto_2") && !Shown("Tuto_0"));
        // Each stretch of steps brings the next hint; every check requires the new hint to show
        // and the previous one to be gone.
        Do("hold RightArrow 250", "hold RightArrow+Space 1", "hold RightArrow 20");
        Assert.True(Shown("Tuto_3") && !Shown("Tuto_2"));
        Do("hold RightArrow 200");
        Assert.True(Shown("Tuto_4") && !Shown("Tuto_3"));
        Do("hold RightArrow 120");
        Assert.True(Shown("Tuto_5") && !Shown("Tuto_4"));
        // Pausing hides the hint currently shown.
        Do("hold P 1");
        Assert.False(Shown("Tuto_5"));
    }

    [Fact]
    public void TheOutroPlaysTheEndMusicAndGoesBackToTheMenuKeepingTheVolumesOrQuits()
    {
        Load("Outro");
        // EndMusic plays on entering Outro at 0.5, unlike the 0.8 the other sounds print.
        Assert.Equal(1, Count("sound EndMusic, volume 0.5"));
        Do("slide ThemeSlider 0.3", "call OutroScreen.Menu", "wait 0.1");
        Assert.Equal("MainMenu", Scene);
        // The menu's ThemeSlider reads 0.3, so the value set in the outro carries over.
        Assert.Equal(0.3f, GameObject.Find("ThemeSlider").GetComponent<Slider>().value);
        Load("Outro");
        Do("call OutroScreen.Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AnimationEventsPlayFootstepsLadderSlideHitAndTheCrushedSpider()
    {
        Load("Level_1");
        Do("call CharacterBehavior.footstepAudio", "call CharacterBehavior.ladderAudio", "call CharacterBehavior.slideAudio",
            "call CharacterBehavior.HitAudio", "call MonsterBehavior.CrushAudioPlay");
        // With the player standing, only the footstep, hit and crush sounds print; the ladder and
        // slide calls stay silent outside their states.
        Assert.Equal((1, 0, 0), (Count("sound PlayerFootstep, volume 0.8"), Count("sound Ladder, volume 0.8"), Count("sound Slide, volume 0.8")));
        Assert.Equal((1, 1), (Count("sound Hit, volume 0.8"), Count("sound CrushSpider, volume 0.8")));
        // Here slideAudio is called mid-slide, and ladderAudio below while climbing, so each of
        // them prints once.
        Do("hold RightArrow 20", "hold RightArrow+DownArrow 1", "call CharacterBehavior.slideAudio");
        Load("Scene_doors");
        Do("hold RightArrow 36", "hold UpArrow 20", "call CharacterBehavior.ladderAudio");
        Assert.Equal((1, 1), (Count("sound Ladder, volume 0.8"), Count("sound Slide, volume 0.8")));
    }
}
