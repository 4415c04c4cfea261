using System.Diagnostics;
using LitJson;

/// <summary>
/// Starts the game in the runner (the stand-in for the Unity player) with commands on its standard input.
/// </summary>
public static class Game
{
    /// <summary>
    /// Runs the game with the commands and returns what it printed. With no data folder it plays
    /// on a fresh one that goes afterwards; a given folder is kept for the next start.
    /// </summary>
    public static string Run(string commands, string data = null)
    {
        bool fresh = data == null;
        data ??= NewDataFolder();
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
        if (fresh)
        {
            Directory.Delete(data, true);
        }
        return output;
    }

    public static string NewDataFolder()
    {
        return Path.Combine(Path.GetTempPath(), "VeltaVanTest" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>What each `show` printed, from the scene's name on.</summary>
    public static string[] Shows(string output)
    {
        return output.Split("scene: ").Skip(1).ToArray();
    }

    /// <summary>Writes a slot file as SaveWrite writes it: SaveData/Save{ID}.sav holding the slot's JSON.</summary>
    public static void WriteSlot(string data, int id, SaveObject save)
    {
        Directory.CreateDirectory(Path.Combine(data, "SaveData"));
        File.WriteAllText(Path.Combine(data, "SaveData", "Save" + id + ".sav"), JsonMapper.ToJson(save));
    }

    public static SaveObject ReadSlot(string data, int id)
    {
        return JsonMapper.ToObject<SaveObject>(File.ReadAllText(Path.Combine(data, "SaveData", "Save" + id + ".sav")));
    }
}
