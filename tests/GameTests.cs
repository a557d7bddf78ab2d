/*
 * End-to-end tests that launch the game as a child process under dotnet, feed it commands on
 * standard input and read back the text it prints. Output is cut into screens at each line
 * starting with "> ", so screen N holds what followed command N and screen 0 what the start
 * printed. Saved state lives in a temporary prefs file of tab-separated key and value lines. A
 * test that passes its own file can reuse it across launches or read it afterwards. The default
 * file is deleted after the run.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Runs the start as a user does, each run in a process of its own with a prefs file of its own.</summary>
static class Game
{
    /// <summary>
    /// Each constant ends in ';' so constants can be concatenated. Level1 is two commands, so after
    /// it the next command's screen is index 3. Skip and Fire are one command each, and KillWolf is
    /// three.
    /// </summary>
    public const string Level1 = "click PlayBtn;click BtnLevel1;", Skip = "tap 640 360;", Fire = "tap 1100 150;", KillWolf = "tap 1100 150;tap 1100 150;wait 3;";
    /// <summary>Three drags of 60 degrees turn the view to the goat behind it.</summary>
    public const string TurnToGoat = "drag 20 360 600 0;drag 20 360 600 0;drag 20 360 600 0;";

    /// <summary>
    /// GetTempFileName creates an empty file, and an empty argument leaves it empty, so the game
    /// starts with nothing saved.
    /// </summary>
    public static string Prefs(string lines = "")
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, lines);
        return path;
    }

    /// <summary>The commands are split at ';'. Screen 0 is the start's first; screen N follows command N.</summary>
    public static string[] Play(string commands, string prefs = null)
    {
        // Only a file created here is deleted at the end, so a caller's file outlives the run.
        string path = prefs ?? Prefs();
        // Runs the assembly holding Program, with the prefs path as its only argument.
        var start = new ProcessStartInfo("dotnet", new[] { typeof(Program).Assembly.Location, path }) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process process = Process.Start(start);
        // Each ';' becomes a line break so the game reads one command per line; closing the input
        // ends the stream so the game can finish and ReadToEnd can return.
        process.StandardInput.Write(commands.Replace(';', '\n'));
        process.StandardInput.Close();
        // Output is drained before WaitForExit, so a child that fills the pipe is never left
        // waiting on a reader that is itself waiting for the exit.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        if (prefs == null) File.Delete(path);
        // For example, "menu\n> click PlayBtn\nlevels\n" splits into "menu\n" and "click
        // PlayBtn\nlevels\n".
        return Regex.Split(output, "(?m)^> ");
    }

    /// <summary>The clips an animal plays across the screens, each change once.</summary>
    public static string Clips(string[] screens, string animal)
    {
        // From the first line starting with the animal's name, takes the last comma-separated
        // word, which is the clip; screens with no such line give "" and are dropped.
        var clips = screens.Select(s => Regex.Match(s, "(?m)^" + animal + ": .*, (\\w*)$").Groups[1].Value).Where(c => c != "");
        // A clip equal to the one before it is dropped, so idle, idle, walk, run becomes "idle
        // walk run".
        return string.Join(" ", clips.Where((c, i) => i == 0 || c != clips.ElementAt(i - 1)));
    }
}

public class MenuTests
{
    /// <summary>
    /// Empty prefs give the defaults; a saved Sound of true mutes, and the score shown is 250, the
    /// larger of the two saved level scores.
    /// </summary>
    [Theory]
    [InlineData("", "volume 1", "soundOn", "label Score: 0")]
    [InlineData("Sound\ttrue\nlevelcash2\t250\nlevelcash5\t120\n", "volume 0", "soundOff", "label Score: 250")]
    public void MenuOpensWithTheSavedSoundAndBestScore(string prefs, string volume, string soundButton, string score)
    {
        string menu = Game.Play("", Game.Prefs(prefs))[0];
        Assert.Contains(volume + "  sleepTimeout -1", menu);
        Assert.Contains("shown: MenuPanel PlayBtn ShareBtn MoreBtn SoundBtn " + soundButton + " Score\n", menu);
        Assert.Contains(score + "\n", menu);
    }

    [Fact]
    public void MenuAsksForTheBannerAndTheInterstitial()
    {
        string menu = Game.Play("")[0];
        Assert.Contains("banner shows", menu);
        Assert.Contains("interstitial shows", menu);
    }

    [Fact]
    public void PlayOpensTheLevelPanelAndBackOrEscapeClosesIt()
    {
        // Screens 1 to 4 follow PlayBtn, BtnBack, PlayBtn and Escape in turn.
        string[] s = Game.Play("click PlayBtn;click BtnBack;click PlayBtn;key Escape");
        Assert.Contains("shown: LevelPanel BtnLevel1 Lock2 Lock3 Lock4 Lock5 Lock6 BtnBack\n", s[1]);
        Assert.Contains("shown: MenuPanel ", s[2]);
        Assert.Contains("shown: LevelPanel ", s[3]);
        Assert.Contains("shown: MenuPanel ", s[4]);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogMutedAndYesQuits()
    {
        string[] s = Game.Play("key Escape;click NoBtn;key Escape;click YesBtn;wait 1");
        Assert.Contains("volume 0", s[1]);
        Assert.Contains("shown: quitPanel YesBtn NoBtn\n", s[1]);
        Assert.Contains("volume 1", s[2]);
        Assert.Contains("shown: MenuPanel ", s[2]);
        // Five commands would give six screens; there are five because the game ends on YesBtn and
        // never prints a screen for the wait.
        Assert.Equal(5, s.Length);
        Assert.EndsWith("the game quit, sleepTimeout -2\n", s[4]);
    }

    [Fact]
    public void SoundButtonHoldsAtTheNextLaunch()
    {
        string prefs = Game.Prefs();
        string[] s = Game.Play("click SoundBtn", prefs);
        Assert.Contains("volume 0", s[1]);
        Assert.Contains(" soundOff ", s[1]);
        string menu = Game.Play("", prefs)[0];
        Assert.Contains("volume 0", menu);
        Assert.Contains(" soundOff ", menu);
    }

    [Fact]
    public void ShareAndMoreOpenTheSheetAndThePage()
    {
        string[] s = Game.Play("click ShareBtn;click MoreBtn");
        Assert.Contains("share: Sniper Beast Killer https://play.google.com/store/apps/details?id=com.example.sniper.beast.killer", s[1]);
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", s[2]);
    }

    [Fact]
    public void OnlyALevelWhoseMissionBeforeIsDoneOpens()
    {
        // Mission1 True unlocks level 2, while Mission2 yes leaves Lock3 in place, so clicking
        // BtnLevel3 fails and BtnLevel2 loads scene 2.
        string[] s = Game.Play("click PlayBtn;click BtnLevel3;click BtnLevel2", Game.Prefs("Mission1\tTrue\nMission2\tyes\nlevelcash1\t100\n"));
        Assert.Contains("shown: LevelPanel BtnLevel1 BtnLevel2 Lock3 Lock4 Lock5 Lock6 BtnBack\n", s[1]);
        Assert.Contains("BtnLevel3 is not shown", s[2]);
        Assert.Contains("spinner shows", s[3]);
        Assert.Contains("scene 2 ", s[3]);
        // levelNav 2 makes the level start from the score saved when level 1 was cleared.
        Assert.Contains("label Score: 100\n", s[3]);
    }
}

public class LevelTests
{
    [Fact]
    public void IntroSweepsAtHalfSpeedUnderTheObjectiveThenHandsOver()
    {
        // Screen 3 follows wait 1, still in the intro, and screen 4 follows wait 8, after the
        // hand-over.
        string[] s = Game.Play(Game.Level1 + "wait 1;wait 8");
        Assert.Contains("timeScale 0.5", s[3]);
        Assert.Contains("cameras: StartView\n", s[3]);
        Assert.Contains("gui: objective1\n", s[3]);
        Assert.Contains("shown: Score\n", s[3]);
        Assert.Equal("roar walk", Game.Clips(s, "wolf1"));
        Assert.Contains("timeScale 1", s[4]);
        Assert.Contains("cameras: FPSCamera GunView\n", s[4]);
        Assert.Contains("shown: pauseBtn Score\n", s[4]);
    }

    [Fact]
    public void ReadoutShowsTimeScaleAndFixedDeltaTime()
    {
        string[] s = Game.Play(Game.Level1 + "wait 1;" + Game.Skip);
        Assert.Contains("text Readout: TimeScale = 0.5, FixedDeltaTime = 0.02\n", s[3]);
        Assert.Contains("text Readout: TimeScale = 1, FixedDeltaTime = 0.02\n", s[4]);
    }

    [Fact]
    public void TapSkipsTheIntroAndThePlayerAimsWalksJumpsAndZooms()
    {
        // Screens 3 to 8 follow the skip, the drag, the jump, the zoom tap, the wait and the
        // second tap. Dragging 450 turns the aim 45 degrees, the jump lifts the view 0.3, and the
        // wait of 2 lands it back at 0.0 with the zoom still at 20.
        string[] s = Game.Play(Game.Level1 + Game.Skip + "drag 100 360 450 0;key Jump;tap 1150 350;wait 2;tap 1150 350");
        Assert.Contains("cameras: FPSCamera GunView\n", s[3]);
        Assert.Contains("view: at (0.1, 0.0, -0.1), aim 45.0 right 0.0 up, zoom 60", s[4]);
        Assert.Contains("view: at (0.1, 0.3, -0.1)", s[5]);
        Assert.Contains("zoom 20", s[6]);
        Assert.Contains("view: at (0.1, 0.0, -0.1), aim 45.0 right 0.0 up, zoom 20", s[7]);
        Assert.Contains("zoom 60", s[8]);
    }

    [Fact]
    public void PlayerCannotJumpUnderTheObjectiveNorZoomWhilePaused()
    {
        // Screen 3 follows Jump during the objective, so the position is unchanged; screen 6 is
        // the zoom tap while paused.
        string[] s = Game.Play(Game.Level1 + "key Jump;" + Game.Skip + "gui btnPause;tap 1150 350");
        Assert.Contains("view: at (0.0, 0.0, 0.0)", s[3]);
        Assert.Contains("zoom 60", s[6]);
    }

    [Fact]
    public void WolvesWalkRunAndBiteByDistanceAndStandIdleOnceTheGoatIsDead()
    {
        // Thirty waits of 2 give sixty seconds of play for the wolves to close in and the goat to
        // die.
        string[] s = Game.Play(Game.Level1 + Game.Skip + string.Concat(Enumerable.Repeat("wait 2;", 30)));
        Assert.Equal("roar walk run bite", Game.Clips(s, "wolf1"));
        Assert.Equal("roar walk idle", Game.Clips(s, "wolf2"));
    }

    [Fact]
    public void GoatWalksRunsUnderTheAttackCameraAndDiesOnAWolfsTouch()
    {
        string[] s = Game.Play(Game.Level1 + Game.Skip + string.Concat(Enumerable.Repeat("wait 2;", 30)));
        Assert.Equal("idle walk run death", Game.Clips(s, "goat"));
        // A goat line reads its distance in metres, then its sound, then its clip.
        Assert.Contains(s, screen => screen.Contains(" m, sound runSound, run\n"));
        Assert.DoesNotContain("Exception", string.Concat(s));
        Assert.Contains(s, screen => screen.Contains("cameras: FPSCamera attackCam\n"));
        Assert.Contains("gui: texture GameOver [levels] [replay]\n", s[^1]);
    }

    [Fact]
    public void AWolfSurvivesOneHitAndTheSecondKillsItForItsRewardOnce()
    {
        // Screens: 4 first shot, 5 wait, 6 second shot, 7 wait, 8 third shot, 9 wait 1.6, 10 wait
        // 3.
        string[] s = Game.Play(Game.Level1 + Game.Skip + Game.Fire + "wait 0.5;" + Game.Fire + "wait 0.5;" + Game.Fire + "wait 1.6;wait 3");
        Assert.Contains("hit sound at", s[5]);
        Assert.Equal("getHit", Game.Clips(new[] { s[5] }, "wolf1"));
        // One hit leaves the score at 0; the reward of 50 comes only with the kill in screen 7.
        Assert.Contains("label Score: 0\n", s[5]);
        Assert.Equal("death", Game.Clips(new[] { s[7] }, "wolf1"));
        Assert.Contains("label Score: 50\n", s[7]);
        // The third shot hits the dying wolf, past the time the first hit's getHit would end.
        Assert.Contains("hit sound at", s[9]);
        Assert.Equal("death", Game.Clips(new[] { s[9] }, "wolf1"));
        Assert.Contains("label Score: 50\n", s[9]);
        // By screen 10 the dead wolf no longer appears.
        Assert.DoesNotContain("wolf1:", s[10]);
    }

    [Fact]
    public void EachLevelClearsAtItsCashTargetAndNextUnlocksTheNextLevel()
    {
        string prefs = Game.Prefs();
        // Wolves per level, one to six. Each level is a skip plus one KillWolf per wolf, and "gui
        // next" joins the levels.
        int[] wolves = { 2, 4, 4, 6, 6, 8 };
        string[] s = Game.Play(Game.Level1 + string.Join("gui next;", wolves.Select(n => Game.Skip + string.Concat(Enumerable.Repeat(Game.KillWolf, n)))) + "wait 1;gui levels;click PlayBtn;click BtnLevel1", prefs);
        // Level 1 is two KillWolf runs of three commands after the skip at screen 3, so its last
        // wait is screen 3 + 3 * 2 = 9 and "gui next" is screen 10.
        string cleared = s[3 + 3 * 2];
        Assert.Contains("timeScale 0  volume 0", cleared);
        Assert.Contains("gui: texture clearLevel [restart] [menu] [next]\n", cleared);
        Assert.Contains("scene 2 ", s[4 + 3 * 2]);
        Assert.Contains("label Score: 100\n", s[4 + 3 * 2]);
        // The last four screens follow the closing wait 1, gui levels, PlayBtn and BtnLevel1.
        Assert.Contains(" Mission [replay] [levels]\n", s[^4]);
        // A level chosen after the finish starts from its own saved score, not the last level's.
        Assert.Contains("scene 1 ", s[^1]);
        Assert.Contains("label Score: 0\n", s[^1]);
        // The scores grow by 50 per wolf on top of the level before: 100, then 100 + 4 * 50 = 300,
        // up to 1500. The first line is skipped, and no Mission6 is written.
        Assert.Equal(new[] { "levelcash1\t100", "Mission1\tTrue", "levelcash2\t300", "Mission2\tTrue", "levelcash3\t500", "Mission3\tTrue",
            "levelcash4\t800", "Mission4\tTrue", "levelcash5\t1100", "Mission5\tTrue", "levelcash6\t1500" }, File.ReadAllLines(prefs).Skip(1));
    }

    [Fact]
    public void ClearScreenRestartsTheLevelOrOpensTheLevelPanel()
    {
        // Two kills clear level 1, which has two wolves.
        string clear = Game.Level1 + Game.Skip + Game.KillWolf + Game.KillWolf;
        string[] restart = Game.Play(clear + "gui restart");
        Assert.Contains("scene 1  timeScale 0.5", restart[^1]);
        Assert.Contains("label Score: 0\n", restart[^1]);
        string[] menu = Game.Play(clear + "gui menu");
        Assert.Contains("scene 0 ", menu[^1]);
        Assert.Contains("shown: LevelPanel ", menu[^1]);
    }

    [Fact]
    public void ShootingTheGoatKillsItAndTheGameIsOverAfterTwoAndAHalfSeconds()
    {
        // Screens: 3 skip, 4 to 6 the three drags, 7 the shot, 8 wait 2, 9 wait 1, 10 levels. The
        // goat dies by screen 8, and the game-over screen appears between 2 and 3 seconds after
        // the shot.
        string[] s = Game.Play(Game.Level1 + Game.Skip + Game.TurnToGoat + Game.Fire + "wait 2;wait 1;gui levels");
        Assert.Contains("180.0 right 0.0 up, zoom", s[6]);
        Assert.Equal("death", Game.Clips(new[] { s[8] }, "goat"));
        Assert.DoesNotContain("GameOver", s[8]);
        Assert.Contains("gui: texture GameOver [levels] [replay]\n", s[9]);
        Assert.Contains("shown: LevelPanel ", s[10]);
    }

    [Fact]
    public void ZebraAlertsAndRunsOnItsTimers()
    {
        string[] s = Game.Play(Game.Level1 + Game.Skip + "wait 7;wait 5");
        // Screen 4 follows seven seconds of play and screen 5 five more, by which time the zebra
        // has left 42.4 m.
        Assert.Contains("zebra: 45.0 right 0.0 up, 42.4 m, alert\n", s[4]);
        Assert.DoesNotContain("42.4 m", s[5].Split("zebra: ")[1]);
    }

    [Fact]
    public void ABulletKillsTheZebraAndTheGameIsOverFourSecondsLater()
    {
        // After the skip, the drag and the shot, screens 6 to 8 follow waits of 1, 2.5 and 1, so
        // game over shows between 3.5 and 4.5 seconds after the shot.
        string[] s = Game.Play(Game.Level1 + Game.Skip + "drag 100 360 450 0;" + Game.Fire + "wait 1;wait 2.5;wait 1;gui replay");
        Assert.Contains("Zebra : Bullet", s[6]);
        Assert.Equal("death", Game.Clips(new[] { s[6] }, "zebra"));
        Assert.Equal("idle", Game.Clips(new[] { s[6] }, "wolf1"));
        Assert.DoesNotContain("GameOver", s[7]);
        Assert.Contains("gui: texture GameOver [levels] [replay]\n", s[8]);
        Assert.Contains("scene 1  timeScale 0.5", s[9]);
    }

    [Fact]
    public void PauseButtonOrEscapePausesMutedAndResumeOrEscapeGoesOn()
    {
        // Screens 4 to 9 follow pause, resume, Escape, Escape, pause and menu.
        string[] s = Game.Play(Game.Level1 + Game.Skip + "gui btnPause;gui resume;key Escape;key Escape;gui btnPause;gui menu");
        Assert.Contains("timeScale 0  volume 0", s[4]);
        Assert.Contains("gui: texture pausetex [restart] [menu] [resume]\n", s[4]);
        Assert.Contains("timeScale 1", s[5]);
        Assert.Contains("gui: [fire] [zoom] [btnPause]\n", s[5]);
        Assert.Contains("timeScale 0  volume 0", s[6]);
        Assert.Contains("timeScale 1  volume 1", s[7]);
        Assert.Contains("shown: LevelPanel ", s[9]);
    }

    [Fact]
    public void EscapeDoesNothingUnderTheObjectiveOrTheGoatsDeath()
    {
        // Screen 3 is the Escape during the objective; screen 4 shows time still at half speed and
        // unmuted.
        string[] intro = Game.Play(Game.Level1 + "key Escape;wait 0.5");
        Assert.Contains("timeScale 0.5  volume 1", intro[4]);
        string[] dying = Game.Play(Game.Level1 + Game.Skip + Game.TurnToGoat + Game.Fire + "wait 1;key Escape;wait 0.5");
        Assert.DoesNotContain("pausetex", dying[^2] + dying[^1]);
    }

    [Fact]
    public void BannerHidesInPlayAndTheInterstitialShowsOncePerMenu()
    {
        // Screens: 2 level start, 4 pause, 5 wait, 6 resume, 7 pause again. Both pause menus show
        // the interstitial, and the first shows it only once.
        string[] s = Game.Play(Game.Level1 + Game.Skip + "gui btnPause;wait 1;gui resume;gui btnPause");
        Assert.Contains("banner hides", s[2]);
        Assert.Single(Regex.Matches(s[4] + s[5], "interstitial shows"));
        Assert.Contains("banner shows", s[4]);
        Assert.Contains("banner hides", s[6]);
        Assert.Contains("interstitial shows", s[7]);
    }
}
