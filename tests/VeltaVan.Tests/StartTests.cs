using System.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    /// <summary>
    /// Runs the game in the runner with a fresh data folder and the given commands; returns what it printed.
    /// </summary>
    private static string Run(string commands)
    {
        string data = Path.Combine(Path.GetTempPath(), "VeltaVanTest" + Guid.NewGuid().ToString("N"));
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "VeltaVan.dll") + "\" \"" + data + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        using var process = Process.Start(info);
        process.StandardInput.Write(commands);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Directory.Delete(data, true);
        return output;
    }

    [Fact]
    public void TheGameStartsOnTheStartPageAndQuitAsksFirst()
    {
        string output = Run("show\nclick QuitButton\nshow\nclick LeftBtn\nquit\n");
        Assert.Contains("GameStartPageView", output);
        Assert.Contains("BeginButton", output);
        Assert.Contains("MegContent [text: 确定退出吗]", output);
        Assert.Contains("Application.Quit: the game ends", output);
    }
}
