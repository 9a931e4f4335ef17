/*
 * Covers the ways a level ends: clearing every block with a bomb on level 1, running out of time
 * and paying the restart board, and save-and-quit with a later resume. The File and Game helpers
 * look up their components on each use, so they stay valid across the scene loads the commands
 * cause. BombLevelOne drives a whole clearing run and returns what it printed. It runs twice so
 * the first clear can be compared with a repeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
    private static fileReadWrite File { get { return Play.Script<fileReadWrite>("FileManager"); } }
    private static mainGame Game { get { return Play.Script<mainGame>("Main Camera"); } }

    private static int Saved(string line, int index)
    {
        // ReadSpecific's entries are untyped. UnboxInt32 returns an int unchanged, converts other
        // numeric types, and throws InvalidCastException on null or non-numeric values.
        return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(File.ReadSpecific(line)[index]);
    }

    // Level 1's four blocks lie under the bomb's 3x3 when it lands on cell 3,3.
    private static string BombLevelOne(Play play)
    {
        play.Run("set FileManager swapType.levelNumber 1", "load MainGameScene", "click twoswap", "click swapok",
            "click bombPowerUpButton", "click swapok", "wait 2");
        // The meter is set directly and one frame runs before PowerUpButton is clicked, as in the
        // ankh test, so the bomb can be fired at once.
        Play.Script<powerUps>("Main Camera").powerUpMeter = 15;
        return play.Run("frames 1", "click PowerUpButton", "click " + PuzzleTests.Piece(3, 3), "wait 7");
    }

    [Fact]
    public void ClearingEveryBlockEndsTheLevelWithItsResultsSavedAndItsAchievementQueued()
    {
        Play play = new Play(4);
        // Buying power-up 1 keeps the bomb choice. puUse entry 1 then counts its uses: 1 after
        // this run and 2 after the next.
        File.WriteSpecific("puPurch", 1, 1);
        File.WriteAll();
        string printed = BombLevelOne(play);

        Assert.Contains("scene AchAfterGame loaded", printed);
        Assert.Equal(1, Saved("lvlComp", 0));
        Assert.Equal(1, Saved("lvlPop1", 0));
        Assert.Equal(1, Saved("puUse", 1));
        // lifeCurr 0 must equal currCurr 0, since on this fresh save both come from this one clear
        // alone.
        Assert.True(Saved("currCurr", 0) > 200 && Saved("lifeCurr", 0) == Saved("currCurr", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("lvl"));
        Assert.Equal("city", PlayerPrefs.GetString("CORG"));
        Assert.Equal("mainGameScene", Play.Script<sceneManager>("FileManager").prevScene);
        Assert.Equal(45, Play.Script<achChk>("FileManager").showAfterGame[0]);
        Assert.Equal(1, Saved("achs", 45));
        Assert.Contains("text \"Shake a Leg\"", play.Run("show AchGameHead"));
        Assert.Contains("scene cityScene loaded", play.Run("wait 3"));
        Assert.Equal(0, Play.Script<achChk>("FileManager").showAfterGame.length);

        // Achievement 45 is already saved, so the second clear skips AchAfterGame and goes
        // straight to the city.
        printed = BombLevelOne(play);
        Assert.Contains("scene cityScene loaded", printed);
        Assert.DoesNotContain("AchAfterGame", printed);
        Assert.Equal(2, Saved("puUse", 1));
        Assert.Equal(2, Saved("lvlComp", 0));
        Assert.Empty(Engine.Errors);
    }

    // Level 1's price is its band's 200: the largest resource, 200, is under 4000, whose 5% is 200.
    [Fact]
    public void RunningOutOfTimeShowsTheRestartBoardPaidInTheLargestResourceOrAGemOrFree()
    {
        Play play = PuzzleTests.StartLevel("twoswap");
        levelBuilder builder = Play.Script<levelBuilder>("Main Camera");
        Assert.DoesNotContain("scene", play.Run("wait 120"));
        Assert.Contains("text \"200\"", play.Run("show moneyRun"));
        float time = builder.timeRemaining;
        play.Run("wait 1");
        Assert.Equal(time, builder.timeRemaining);
        // The board shows once: the failed sound is not started again on every frame.
        Assert.False(Play.Script<sceneManager>("FileManager").SoundLevelFailed.isPlaying);
        Assert.Contains("scene MainGameScene loaded", play.Run("click moneyRun", "frames 1"));
        Assert.Equal(0, Saved("currCurr", 0));
        Assert.Equal(1, Saved("lvlRest1", 0));

        // WriteSpecific adds, so -200 takes 200 off resource 1. The money button then does
        // nothing, and only the gem restarts the level, taking resource 4 to 0.
        File.WriteSpecific("currCurr", 1, -200);
        File.WriteAll();
        play.Run("click twoswap", "click swapok", "wait 121");
        Assert.DoesNotContain("scene", play.Run("click moneyRun", "frames 1"));
        Assert.Contains("scene MainGameScene loaded", play.Run("click penaltyGems", "frames 1"));
        Assert.Equal(0, Saved("currCurr", 4));
        Assert.Equal(1, Saved("lvlRest2", 0));

        // With no gem left, penaltyGems turns red and refuses the tap. NothingGO restarts for free
        // without raising either restart count or lvlComp.
        play.Run("click twoswap", "click swapok", "wait 121");
        Assert.Equal(Color.red, GameObject.Find("penaltyGems").renderer.material.color);
        Assert.DoesNotContain("scene", play.Run("click penaltyGems", "frames 1"));
        Assert.Contains("scene MainGameScene loaded", play.Run("click NothingGO", "frames 1"));
        Assert.Equal(1, Saved("lvlRest1", 0));
        Assert.Equal(1, Saved("lvlRest2", 0));
        Assert.Equal(0, Saved("lvlComp", 0));

        // At level 15, 5% of 20000 is 1000 and is returned as is. 5% of 2000 is only 100, yet 300
        // comes back, so this level's band has a floor of 300.
        Play.Script<levelScript>("Main Camera").levelNumber = 15;
        Assert.Equal(300, Game.ReturnFivePercent(2000));
        Assert.Equal(1000, Game.ReturnFivePercent(20000));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SaveAndQuitResumesTheSameBoardTimeAndCountersOnce()
    {
        Play play = PuzzleTests.StartLevel("twoswap", 15);
        var (i, j) = PuzzleTests.FindSwap(true);
        play.Run("swipe " + PuzzleTests.Piece(i, j) + " 50 0", "wait 4");
        int[,] board = (int[,])Game.array.Clone();
        int[,] tiles = (int[,])Play.Script<levelBuilder>("Main Camera").levelArray2.Clone();
        float time = Play.Script<levelBuilder>("Main Camera").timeRemaining;
        scoreText score = Play.Script<scoreText>("Main Camera");
        int[] counters = (int[])score.scoreCounter.Clone();
        float points = score.currentScore;
        Assert.True(points > 0);

        Assert.Contains("scene SubLevelMenuScene loaded", play.Run("click SaveAndQuit", "frames 2"));
        play.Run("load MainGameScene", "click twoswap", "click swapok", "frames 60");
        Assert.Equal(board, Game.array);
        Assert.Equal(tiles, Play.Script<levelBuilder>("Main Camera").levelArray2);
        // The 60 frames after resuming may run the clock, so up to 2 s below the saved time is
        // allowed.
        Assert.InRange(Play.Script<levelBuilder>("Main Camera").timeRemaining, time - 2f, time);
        Assert.Equal(counters, Play.Script<scoreText>("Main Camera").scoreCounter);
        Assert.Equal(points, Play.Script<scoreText>("Main Camera").currentScore);
        // sg reads 0, and quitting through the pause menu leaves savedGame off, so the saved board
        // is resumed only once.
        Assert.Equal(0, PlayerPrefs.GetInt("sg"));

        Assert.Contains("scene SubLevelMenuScene loaded", play.Run("click pausearea1", "wait 1", "click backToMainMenu", "wait 2"));
        Assert.False(GameObject.Find("FileManager").GetComponent<swapType>().savedGame == 1);
        Assert.Empty(Engine.Errors);
    }
}
