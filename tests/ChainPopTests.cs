/*
 * Covers two tap modes started through PuzzleTests.StartLevel. In chainswap, pressing and dragging
 * over pieces breaks a chain; in popswap, a first tap marks a group and a second tap breaks it.
 * Both tests find a row of three equal values with FindRun and read the score from scoreText on
 * Main Camera.
 */
using UnityEngine;
using Xunit;

public class ChainPopTests
{
    private static mainGame Game { get { return Play.Script<mainGame>("Main Camera"); } }

    // The first run of three equal pieces along j.
    private static (int i, int j) FindRun()
    {
        // j stops at 5, so j + 2 reaches at most column 7, for example columns 5, 6 and 7. The
        // tests depend on the dealt board holding such a run; otherwise FindRun throws.
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 6; j++)
                if (Game.array[i, j] == Game.array[i, j + 1] && Game.array[i, j] == Game.array[i, j + 2]) return (i, j);
        throw new System.Exception("no run of three on this board");
    }

    [Fact]
    public void DraggingAcrossThreeEqualPiecesBreaksThemButTwoOrARepeatBreakNothing()
    {
        Play play = PuzzleTests.StartLevel("chainswap");
        var (i, j) = FindRun();
        string a = PuzzleTests.Piece(i, j), b = PuzzleTests.Piece(i, j + 1), c = PuzzleTests.Piece(i, j + 2);
        play.Run("press " + a, "over " + b, "over " + a, "release", "wait 2");
        Assert.Equal(0f, Play.Script<scoreText>("Main Camera").currentScore);
        Assert.NotNull(GameObject.Find(a));

        play.Run("press " + a, "over " + b, "over " + c, "release", "wait 3");
        Assert.Equal(15f, Play.Script<scoreText>("Main Camera").currentScore);
        Assert.False(Game.cascading);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheSecondTapBreaksTheMarkedGroupScoredByItsSize()
    {
        Play play = PuzzleTests.StartLevel("popswap");
        var (i, j) = FindRun();
        string piece = PuzzleTests.Piece(i, j);
        play.Run("click " + piece);
        swap pops = Play.Script<swap>("Main Camera");
        int group = pops.popDestroyArray.length;
        Assert.True(group >= 3);
        Assert.Contains("playing turnALittle", play.Run("show " + piece));

        play.Run("click " + piece, "wait 3");
        // Points per piece by group size: a group of 3 uses index 0, so 5 per piece and 15 in all.
        // A group of 5 gives 20 each, so 100. Groups of 7 or more clamp to index 4, so 8 pieces
        // score 800.
        int[] perSize = { 5, 10, 20, 40, 100 };
        Assert.Equal(group * perSize[System.Math.Min(group - 3, 4)], Play.Script<scoreText>("Main Camera").currentScore);
        Assert.False(Game.cascading);
        Assert.Equal(0, pops.popDestroyArray.length);
        Assert.Empty(Engine.Errors);
    }
}
