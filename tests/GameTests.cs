using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state (Time.timeScale, PauseMenu.GameIsPaused): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new Run, which reloads Opening and clears the quit flag. Other static state
/// carries over from test to test.
/// </summary>
public class GameTests
{
    // Plays the lines as the example reads them and gives what it prints, a line each.
    private static string[] Play(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", lines)), output);
        return output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void MenusLoadScenesAndQuit()
    {
        // PlayGame is not a button of the Help scene, so the scene stays Help.
        Assert.Equal(new[] { "Help", "Help", "Opening", "LevelSelect", "Level5: White (4, 4)" }, Play("Help", "PlayGame", "Back", "LevelSelect", "LevelFive"));
        Assert.Equal(new[] { "Level1: White (4, 4)" }, Play("PlayGame"));
        Assert.Empty(Play("QuitGame", "Help"));
    }

    [Fact]
    public void WhiteSlidesToTheWall()
    {
        Assert.Equal(new[] { "Level1: White (0, 4)", "Level1: White (8, 4)" }, Play("PlayGame", "A", "D")[1..]);
    }

    [Fact]
    public void PlayersStopOneBehindAnother()
    {
        // Red stops at the wall's face, and Green and Blue each stop one behind the player before
        // them.
        Assert.Equal("Level1: Red (0, 0), Green (1, 0), Blue (2, 0)", Play("PlayGame", "S", "A")[^1]);
    }

    [Fact]
    public void TwoKeysInOneFrameMoveNothing()
    {
        Play("PlayGame");
        // PlayFrame is called directly because an input line carries only one key.
        PlayerLoop.PlayFrame(KeyCode.A, KeyCode.D);
        PlayerLoop.PlayOn();
        Assert.Equal("Level1: White (4, 4)", Program.Describe());
    }

    [Fact]
    public void PrismSplitsWhite()
    {
        Assert.Equal("Level1: Red (3, 0), Green (4, 0), Blue (5, 0)", Play("PlayGame", "S")[^1]);
    }

    [Fact]
    public void PrismJoinsTheColours()
    {
        Assert.Equal("Level1: White (4, 4)", Play("PlayGame", "S", "W")[^1]);
    }

    [Fact]
    public void PortalsFinishTheLevel()
    {
        // Blue passes Red's and Green's portals on its way to its own.
        Assert.Equal("Level2: White (4, 4)", Play("PlayGame", "S", "D")[^1]);
        // White is no coloured player: Red's portal lets it pass.
        Assert.Equal("Level1: White (8, 0)", Play("PlayGame", "A", "S", "D")[^1]);
        // Once Blue is through, Red and Green go on at their own speed.
        Play("PlayGame", "S");
        PlayerLoop.PlayFrame(KeyCode.D);
        // Frames are played one at a time instead of through PlayOn, so Red and Green are caught
        // part-way.
        for (int frame = 0; frame < 11; frame++)
        {
            PlayerLoop.PlayFrame();
        }
        Assert.Equal("Level1: Red (4.6, 0), Green (6, 0)", Program.Describe());
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        // While the game is paused, White stays at (4, 4). It reaches the wall only after the
        // second Escape.
        Assert.Equal(new[] { "Level1: White (4, 4)", "Level1: White (8, 4)" }, Play("PlayGame", "Escape", "D", "Escape")[2..]);
    }

    [Fact]
    public void MainMenuFromPauseLeavesALevelThatMoves()
    {
        Assert.Equal("Level1: White (8, 4)", Play("PlayGame", "Escape", "LoadMenu", "PlayGame", "D")[^1]);
    }
}
