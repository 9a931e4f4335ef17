/*
 * Checks that an achievement earned mid-level stops the level clock until its banner is tapped,
 * and that pausearea1 holds the clock between two taps. A first player only writes 9990 into each
 * of the four lifeCurr entries and saves. A second player on the same data folder then loads that
 * save and makes one swap, which is enough to trigger the achievement.
 */
using UnityEngine;
using Xunit;

public class AchievementTests
{
    [Fact]
    public void AnAchievementInPlayAndThePauseAreaStopTheClockUntilTapped()
    {
        Play first = new Play(3);
        fileReadWrite file = Play.Script<fileReadWrite>("FileManager");
        for (int resource = 0; resource < 4; resource++) file.WriteSpecific("lifeCurr", resource, 9990);
        file.WriteAll();

        Play play = new Play(3, first.DataPath);
        play.Run("load MainGameScene", "click twoswap", "click swapok", "wait 2");
        var (i, j) = PuzzleTests.FindSwap(true);
        play.Run("swipe " + PuzzleTests.Piece(i, j) + " 50 0", "wait 4");

        string banner = play.Run("show AchGameHead");
        Assert.Matches("text \"(Supply Management|Be Coining|À la carte|Strapped For Cash)\"", banner);
        levelBuilder builder = Play.Script<levelBuilder>("Main Camera");
        Assert.True(builder.gamePause);
        // A 1 must stand first, second, third or fourth in the saved achs list; for example,
        // "achs:0,0,1," passes through the third branch.
        Assert.Matches(@"achs:(1,|\d,1,|\d,\d,1,|\d,\d,\d,1,)", play.SaveFile);

        Assert.Contains("playing achHide", play.Run("click AchGame", "show AchGame"));
        float time = builder.timeRemaining;
        play.Run("wait 1");
        Assert.InRange(time - builder.timeRemaining, 0.9f, 1.1f);

        Assert.Contains("playing backToMainMenuDown", play.Run("click pausearea1", "show @@pausearea1"));
        time = builder.timeRemaining;
        play.Run("wait 2");
        Assert.Equal(time, builder.timeRemaining);
        play.Run("click pausearea1", "wait 1");
        Assert.False(builder.gamePause);
        Assert.True(builder.timeRemaining < time);
        Assert.Empty(Engine.Errors);
    }
}
