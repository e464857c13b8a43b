/*
 * These tests drive the game the way a typed session would, through Program. Load saves a level to
 * PlayerPrefs and then builds the scene. Board keeps only the grid rows of Show's output. Answers
 * reads the private scramble list and turns it into typed cell lines. The tests cover board size
 * per level, the flip rule, passing a level, reset, the help panel and resuming. Every test writes
 * its level first, because the saved file outlives each test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
// One class: the scripts share static state (MainCanvas.Instance, PlayerPrefs).
public class GameTests
{
    static MainCanvas Load(int curGateIndex)
    {
        // Writing before LoadScene lets the scene start at this level, whatever an earlier test
        // saved.
        PlayerPrefs.SetInt("curGateIndex", curGateIndex);
        return Program.LoadScene();
    }

    static string[] Board(MainCanvas mainCanvas)
    {
        // Skip(1) drops the level line, and Where drops the empty piece left after the final
        // newline.
        return Program.Show(mainCanvas).Split('\n').Skip(1).Where(row => row != "").ToArray();
    }

    // The scrambled cells, as typed lines "ROW COL".
    static string[] Answers(MainCanvas mainCanvas)
    {
        var y = mainCanvas.game.bwItems.GetLength(1);
        var answerList = (List<int>)typeof(BlackAndWhite).GetField("answerList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainCanvas.game);
        // A flat index i becomes row i / y, column i % y. For example, with y = 3, index 7 gives
        // "2 1".
        return answerList.Select(item => item / y + " " + item % y).ToArray();
    }

    [Fact]
    public void StartsAtLevelOneWithHowToPlayOnAnUnsolvedBoard()
    {
        var mainCanvas = Load(1);
        Assert.StartsWith("第1关  [how to play", Program.Show(mainCanvas));
        var board = Board(mainCanvas);
        Assert.Equal(new[] { 2, 2 }, board.Select(row => row.Length));
        // Two distinct symbols mean the board starts neither all dark nor all light.
        Assert.Equal(2, string.Concat(board).Distinct().Count());
    }

    [Theory]
    [InlineData(3, 2, 2, 300)]
    [InlineData(6, 3, 2, 300)]
    [InlineData(12, 3, 3, 300)]
    [InlineData(20, 4, 3, 300)]
    [InlineData(32, 4, 4, 200)]
    [InlineData(33, 5, 5, 200)]
    public void BoardGrowsWithTheLevel(int level, int x, int y, int cellSize)
    {
        var mainCanvas = Load(level);
        // Each of the x rows must hold y cells.
        Assert.Equal(Enumerable.Repeat(y, x), Board(mainCanvas).Select(row => row.Length));
        var group = mainCanvas.game.GetComponent<GridLayoutGroup>();
        Assert.Equal(cellSize, group.cellSize.x);
        Assert.Equal(y, group.constraintCount);
    }

    [Fact]
    public void ClickFlipsExactlyItsRowAndColumnWithASound()
    {
        var mainCanvas = Load(7);
        var before = Board(mainCanvas);
        var answer = Answers(mainCanvas)[0];
        // Subtracting '0' reads only single-digit indices, which this 3x3 board keeps.
        var (row, col) = (answer[0] - '0', answer[2] - '0');
        Assert.True(Program.Enter(mainCanvas, answer));
        var after = Board(mainCanvas);
        for(int m = 0; m < 3; m++)
        {
            for(int n = 0; n < 3; n++)
            {
                // A cell changes exactly when it shares the clicked row or column, so the clicked
                // cell itself changes once.
                Assert.Equal(m == row || n == col, before[m][n] != after[m][n]);
            }
        }
        Assert.True(mainCanvas.game.bwItems[row, col].GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SolvingTheBoardPassesTheLevel()
    {
        var mainCanvas = Load(1);
        var game = mainCanvas.game;
        var items = game.bwItems;
        foreach(var answer in Answers(mainCanvas))
        {
            Program.Enter(mainCanvas, answer);
        }
        var screen = Program.Show(mainCanvas);
        Assert.StartsWith("第2关", screen);
        Assert.Contains("[level passed]", screen);
        Assert.True(mainCanvas.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("curGateIndex", 0));
        // A new array and four children show that the old cells left at EndFrame and only the next
        // level's board remains.
        Assert.NotSame(items, game.bwItems);
        Assert.Equal(4, game.transform.childCount);
        Assert.True(Program.Enter(mainCanvas, "ok"));
        Assert.DoesNotContain("[level passed]", Program.Show(mainCanvas));
    }

    [Fact]
    public void ResetShowsTheBoardAsFirstScrambled()
    {
        var mainCanvas = Load(1);
        var before = Program.Show(mainCanvas);
        Program.Enter(mainCanvas, Answers(mainCanvas)[0]);
        Assert.NotEqual(before, Program.Show(mainCanvas));
        Assert.True(Program.Enter(mainCanvas, "reset"));
        // Reset must restore the first scramble exactly, and leave no extra cells under the board.
        Assert.Equal(before, Program.Show(mainCanvas));
        Assert.Equal(4, mainCanvas.game.transform.childCount);
    }

    [Fact]
    public void HelpOpensAndCloseShutsHowToPlay()
    {
        var mainCanvas = Load(2);
        Assert.True(Program.Enter(mainCanvas, "help"));
        Assert.Contains("[how to play", Program.Show(mainCanvas));
        Assert.True(Program.Enter(mainCanvas, "close"));
        Assert.DoesNotContain("[how to play", Program.Show(mainCanvas));
        // Enter returns false here because row 2 lies outside this level's board.
        Assert.False(Program.Enter(mainCanvas, "2 0"));
    }

    [Fact]
    public void ResumesAtTheSavedLevel()
    {
        var mainCanvas = Load(5);
        // The whole first line matching shows that no panel marker appears at this level.
        Assert.Equal("第5关", Program.Show(mainCanvas).Split('\n')[0]);
        Assert.Equal(new[] { 2, 2, 2 }, Board(mainCanvas).Select(row => row.Length));
    }
}
