/*
 * Keeps the names of the unlocked achievements, one a line, in Achivement.txt under the persistent
 * data path, beside the SaveData folder, so they hold for every save slot. Each name is kept once.
 * CleanAchivement deletes the file; SaveLoad calls it on a first run.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AchivementManager : Singletone<AchivementManager>
{
    private string FilePath
    {
        get { return Application.persistentDataPath + "/Achivement.txt"; }
    }

    public void UnlockAchivement(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        List<string> names = new List<string>();
        if (File.Exists(FilePath))
        {
            names.AddRange(File.ReadAllLines(FilePath));
        }
        if (names.Contains(name))
        {
            return;
        }
        names.Add(name);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(FilePath, names);
    }

    public void CleanAchivement()
    {
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
    }
}
