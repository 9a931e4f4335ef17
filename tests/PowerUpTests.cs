/*
 * Checks the in-level power-ups. StartWith writes puPurch for one index and starts a seed-4 level
 * with that power-up chosen. The hammer test fills the meter, lets a frame pass for powerUpReady,
 * and breaks the block at cell 3,3. The ankh test checks the timed multiplier and the fallback to
 * the hammer for an unbought choice. The shuffle test checks the cooldown and that the redeal
 * keeps the same pieces.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpTests
{
    private static mainGame Game { get { return Play.Script<mainGame>("Main Camera"); } }

    // A level started with that power-up bought and chosen.
    private static Play StartWith(int index, string button)
    {
        Play play = new Play(4);
        fileReadWrite file = Play.Script<fileReadWrite>("FileManager");
        file.WriteSpecific("puPurch", index, 1);
        file.WriteAll();
        play.Run("load MainGameScene", "click twoswap", "click swapok", "click " + button, "click swapok", "wait 2");
        return play;
    }

    [Fact]
    public void AFullMeterLetsTheChosenHammerBreakTheTappedPiece()
    {
        Play play = StartWith(0, "hammerPowerUpButton");
        powerUps powers = Play.Script<powerUps>("Main Camera");
        Assert.Equal("hammerPowerUpButton", powers.rx);
        Assert.Contains("hammerPowerUpButton (18.6, 3.0, 2.0)", play.Run("list hammerPowerUpButton"));

        // A frame must run after the meter is set before powerUpReady is checked.
        powers.powerUpMeter = powers.scoreNeedToFillPowerUpMeter;
        play.Run("frames 1");
        Assert.True(powers.powerUpReady);
        levelBuilder builder = Play.Script<levelBuilder>("Main Camera");
        // With seed 4, cell 3,3 holds tile value 4 before the hammer and 0 after it.
        Assert.Equal(4, builder.levelArray2[3, 3]);
        play.Run("click PowerUpButton", "click " + PuzzleTests.Piece(3, 3), "frames 60");
        Assert.Equal(1, powers.timesPUUsed[0]);
        Assert.False(powers.powerUpReady);
        Assert.Equal(0, powers.powerUpMeter);
        Assert.Equal(0, builder.levelArray2[3, 3]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheAnkhMultipliesByFiveAndAnUnboughtChoiceFallsBackToTheHammer()
    {
        Play play = StartWith(6, "ankhPowerUpButton");
        powerUps powers = Play.Script<powerUps>("Main Camera");
        powers.powerUpMeter = 15;
        play.Run("frames 1", "click PowerUpButton");
        Assert.Equal(5, Play.Script<scoreText>("Main Camera").ankhMultiplier);
        Assert.Contains("text \"5\"", play.Run("show AnkhText"));
        play.Run("wait 17");
        Assert.Equal(1, Play.Script<scoreText>("Main Camera").ankhMultiplier);

        // Only index 6, the ankh, is bought here, so choosing the bomb leaves the hammer as rx.
        StartWith(6, "bombPowerUpButton");
        Assert.Equal("hammerPowerUpButton", Play.Script<powerUps>("Main Camera").rx);
    }

    [Fact]
    public void TheShuffleButtonRedealsTheSamePiecesAroundTheNullCellsOnceItsCooldownIsOver()
    {
        Play play = PuzzleTests.StartLevel("twoswap", 15);
        shuffle shuffler = Play.Script<shuffle>("Main Camera");
        int[,] board = (int[,])Game.array.Clone();
        // A click right after the level starts comes before the cooldown ends and leaves the board
        // unchanged.
        play.Run("click shuffle", "wait 4");
        Assert.Equal(board, Game.array);

        play.Run("wait 26");
        Assert.True(shuffler.shuffleReady);
        play.Run("click shuffle", "wait 4");
        Assert.NotEqual(board, Game.array);
        // Sorting both boards shows the redeal kept the same multiset of piece values.
        Assert.Equal(board.Cast<int>().OrderBy(v => v), Game.array.Cast<int>().OrderBy(v => v));
        levelBuilder builder = Play.Script<levelBuilder>("Main Camera");
        // Wherever levelArray2 holds 1, the board must hold 0, and nowhere else, so empty cells
        // stay in place through the redeal.
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
                Assert.Equal(builder.levelArray2[i, j] == 1, Game.array[i, j] == 0);
        Assert.False(shuffler.shuffleClicked);
        // A shuffletime back between 25 and 30 s shows the cooldown restarted after the shuffle.
        Assert.InRange(shuffler.shuffletime, 25f, 30f);
        Assert.Equal(1, shuffler.shuffleCount);
        Assert.Empty(Engine.Errors);
    }
}
