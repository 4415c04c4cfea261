/*
 * Runs the game from a plain start, checks the start page and BeginButton, then that QuitButton
 * asks for confirmation and LeftBtn ends the game.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void TheGameStartsOnTheStartPageAndQuitAsksFirst()
    {
        string output = Game.Run("show\nclick QuitButton\nshow\nclick LeftBtn\nquit\n");
        Assert.Contains("GameStartPageView", output);
        Assert.Contains("BeginButton", output);
        Assert.Contains("MegContent [text: 确定退出吗]", output);
        Assert.Contains("Application.Quit: the game ends", output);
    }
}
