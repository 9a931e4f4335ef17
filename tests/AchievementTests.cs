using UnityEngine;
using Xunit;

public class AchievementTests
{
    [Fact]
    public void ReachingTenThousandOfAResourceInPlayShowsItsBannerAndSavesIt()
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
        Assert.True(Play.Script<levelBuilder>("Main Camera").gamePause);
        Assert.Matches(@"achs:(1,|\d,1,|\d,\d,1,|\d,\d,\d,1,)", play.SaveFile);
        Assert.Empty(Engine.Errors);
    }
}
