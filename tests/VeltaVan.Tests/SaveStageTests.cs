/*
 * Checks save slots and stage selection against a throwaway data folder: pre-written slot files,
 * the slot 0 autosave, listing and deleting slots, the hidden-stage choice and the replay page.
 * WriteSlot builds a SaveObject and hands it to Game.WriteSlot, Game.ReadSlot reads a slot back,
 * and Lines counts snapshot lines by exact trimmed text. Each test that makes a folder deletes it
 * in finally.
 */
using LitJson;
using Xunit;

public class SaveStageTests
{
    /// <summary>
    /// Exact match after Trim, so a line like "LockImage [hidden]" is not counted by Lines(show,
    /// "LockImage"); the two counts split shown from hidden objects.
    /// </summary>
    private static int Lines(string show, string line)
    {
        return show.Split('\n').Count(l => l.Trim() == line);
    }

    /// <summary>
    /// Writes a slot file as SaveWrite writes it: SaveData/Save{ID}.sav holding the slot's JSON, with
    /// the given (stage, state, attribute) entries.
    /// </summary>
    private static void WriteSlot(string data, int id, int[] debris, params (int stage, StageStateType state, StageAttribute attribute)[] stages)
    {
        var save = new SaveObject();
        // Init runs before the fields are set. AllSecond 100 matches GameTime 00:01:40, which the
        // slot list shows, and the CG entry (event 1, step 2) must survive the autosave.
        save.Init();
        save.SaveID = id;
        save.PassStageID = 1;
        save.AllSecond = 100;
        save.GameTime = "00:01:40";
        save.DebrisID.AddRange(debris);
        save.cGInforList.Add(new CGInfor { talkevent = 1, CGStep = 2 });
        foreach (var s in stages)
        {
            // SaveStage stores state and attribute as ints, so the enums are cast here.
            save.SaveStageInforList.Add(new SaveStage { StageID = s.stage, StageState = (int)s.state, StageAttribute = (int)s.attribute });
        }
        Game.WriteSlot(data, id, save);
    }

    [Fact]
    public void NewGameOpensStageOneMovesTheStripAndEntersTheLevel()
    {
        string data = Game.NewDataFolder();
        // The folder holds achievement and PlayerPrefs files but no SaveData subfolder, which is
        // the case the first assertions check.
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "Achivement.txt"), "ACH_1\n");
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "Kept\tint\t1\n");
        try
        {
            // shows[0] is stage select, shows[1] after the right arrow, shows[2] after the left
            // arrow, shows[3] after entering the open stage.
            string[] shows = Game.Shows(Game.Run("click BeginButton\nwait 120\nshow\nclick RightDSGameButton\nwait 30\nshow\n"
                + "click LeftDSGameButton\nwait 30\nshow\nclick StageUI/EnterButton\nwait 30\nshow\n", data));

            // The first run finds no SaveData folder: achievements and PlayerPrefs are wiped.
            Assert.False(File.Exists(Path.Combine(data, "Achivement.txt")));
            Assert.DoesNotContain("Kept", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
            // One widget a Normal stage (3 and 13 are hidden); only stage 1 is open.
            Assert.Equal(11, Lines(shows[0], "StageUI"));
            Assert.Equal(1, Lines(shows[0], "ChallengeTarget"));
            // A bare "StageTrans" line has no [at:] attribute, meaning the strip sits at its
            // start; the right arrow moves it to -1619,0 and the left one brings it back.
            Assert.Contains("StageTrans\n", shows[0]);
            Assert.Contains("StageTrans [at: -1619,0]", shows[1]);
            Assert.Contains("StageTrans\n", shows[2]);
            // A snapshot starting with the level name means the stage scene replaced the menu.
            Assert.StartsWith("SGLevel1\n", shows[3]);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void ALoadedSlotIsAutosavedToSlotZeroAndTheNextStartRestoresIt()
    {
        string data = Game.NewDataFolder();
        WriteSlot(data, 2, new[] { 105 }, (1, StageStateType.Pass, StageAttribute.Normal), (2, StageStateType.UnlockUI, StageAttribute.Normal), (3, StageStateType.LOCK, StageAttribute.Normal));
        try
        {
            // Loads slot 2 through the save page and confirms; the later ReadSlot of slot 0 then
            // checks what the autosave wrote.
            Game.Run("open SaveInfomationPageView\nclick SaveFileUI/LoadBtn\nclick RightBottom/LoadBtn\nclick LeftBtn\nwait 120\n", data);
            SaveObject save = Game.ReadSlot(data, 0);
            Assert.Equal(0, save.SaveID);
            // The slot held only 3 stages, yet the autosave has 13 entries; the first two keep
            // their states, stage 3 keeps attribute 0 (Normal) as written, and stage 13 has 1
            // without any entry in slot 2.
            Assert.Equal(13, save.SaveStageInforList.Count);
            Assert.Equal((int)StageStateType.Pass, save.SaveStageInforList[0].StageState);
            Assert.Equal((int)StageStateType.UnlockUI, save.SaveStageInforList[1].StageState);
            Assert.Equal(0, save.SaveStageInforList[2].StageAttribute);
            Assert.Equal(1, save.SaveStageInforList[12].StageAttribute);
            Assert.Equal(new[] { 105 }, save.DebrisID);
            Assert.Equal(2, save.cGInforList.Find(c => c.talkevent == 1).CGStep);
            // The time can only have grown from 100 seconds during the run, so the check is a
            // lower bound.
            Assert.True(save.AllSecond >= 100);

            string show = Game.Shows(Game.Run("click BeginButton\nwait 120\nshow\n", data))[0];
            // The saved attribute brings hidden stage 3 into the strip; stage 2 is open and in view.
            Assert.Equal(12, Lines(show, "StageUI"));
            Assert.Equal(1, Lines(show, "ChallengeTarget"));
            Assert.Contains("StageTrans [at: -100,0]", show);
            Assert.Contains("UI/Common/EtherImage1.png", show);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void SaveSlotPageListsAndDeletesSlotsButKeepsSlotZero()
    {
        string data = Game.NewDataFolder();
        WriteSlot(data, 0, new int[0], (1, StageStateType.UnlockUI, StageAttribute.Normal));
        WriteSlot(data, 2, new int[0], (1, StageStateType.Pass, StageAttribute.Normal), (2, StageStateType.UnlockUI, StageAttribute.Normal));
        WriteSlot(data, 3, new int[0], (1, StageStateType.Pass, StageAttribute.Normal), (2, StageStateType.UnlockUI, StageAttribute.Normal));
        try
        {
            // shows[0] is the slot list, shows[1] comes after trying to delete slot 0, MiddleBtn
            // closes that message, shows[2] is the confirmation for the first listed slot, and
            // LeftBtn confirms before shows[3].
            string[] shows = Game.Shows(Game.Run("open SaveInfomationPageView\nshow\nclick SaveInfomationPageView/LoadBtn\nclick DeletSaveBtn\nshow\n"
                + "click MiddleBtn\nclick SaveFileUI/LoadBtn\nclick DeletSaveBtn\nshow\nclick LeftBtn\nshow\n", data));

            Assert.Contains("Text [text: Save_2]", shows[0]);
            Assert.Contains("Text [text: Save_3]", shows[0]);
            // Slot 0 exists on disk but is never listed.
            Assert.DoesNotContain("Save_0", shows[0]);
            Assert.Contains("GameTimeValue [text: 00:01:40]", shows[0]);
            // Slot 0 only gets a message.
            Assert.Contains("MessagePageView", shows[1]);
            Assert.True(File.Exists(Path.Combine(data, "SaveData", "Save0.sav")));
            // The slot listed first (the files' order) asks first, then goes; the list keeps the other.
            string first = shows[0].IndexOf("Save_2]") < shows[0].IndexOf("Save_3]") ? "2" : "3";
            string other = first == "2" ? "3" : "2";
            Assert.Contains("MegContent [text: 确定删除这个存档吗]", shows[2]);
            // File checks run after the whole script, so they see the state after LeftBtn
            // confirmed the deletion.
            Assert.False(File.Exists(Path.Combine(data, "SaveData", "Save" + first + ".sav")));
            Assert.True(File.Exists(Path.Combine(data, "SaveData", "Save" + other + ".sav")));
            Assert.Equal(1, Lines(shows[3], "SaveFileUI"));
            Assert.Contains("Text [text: Save_" + other + "]", shows[3]);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void HiddenStageChoiceClosesOrEntersTheStageOrTheHiddenOneAfterIt()
    {
        // The page opened for stage 2 closes back to stage select or enters stage 2; opened for
        // 12, its hidden button enters 13.
        string[] shows = Game.Shows(Game.Run("click BeginButton\nwait 120\nopen SelectHideStagePageView 2\nclick CloseBtn\nshow\n"
            + "open SelectHideStagePageView 2\nclick CureentStageBtn\nwait 30\nshow\n"
            + "open SelectHideStagePageView 12\nclick HideStageBtn\nwait 30\nshow\n"));

        Assert.DoesNotContain("SelectHideStagePageView", shows[0]);
        Assert.Contains("StageSelectPageView", shows[0]);
        Assert.StartsWith("SGLevel2\n", shows[1]);
        Assert.StartsWith("SGLevel13\n", shows[2]);
    }

    [Fact]
    public void ReplayPageShowsEachStageAndLoadsIt()
    {
        string data = Game.NewDataFolder();
        // Slot 0 has stage 1 passed and stage 2 at UnlockUI; the other stages have no saved entry.
        WriteSlot(data, 0, new int[0], (1, StageStateType.Pass, StageAttribute.Normal), (2, StageStateType.UnlockUI, StageAttribute.Normal));
        try
        {
            string[] shows = Game.Shows(Game.Run("click BeginButton\nwait 120\nopen SelectResetPlayStagePageView\nshow\n"
                + "click StageContent/3/StageDSGameButton\nwait 30\nshow\n", data));

            // Cutting at the page name keeps lines printed before it from being counted.
            string page = shows[0].Substring(shows[0].IndexOf("SelectResetPlayStagePageView"));
            // One RoleImage per stage, all 13 including the hidden ones.
            Assert.Equal(13, page.Split('\n').Count(l => l.Trim().StartsWith("RoleImage [sprite: ")));
            // Only a passed or fully open stage hides its lock mark.
            Assert.Equal(1, Lines(page, "LockImage [hidden]"));
            // 1 hidden plus 12 shown locks adds up to the 13 stages.
            Assert.Equal(12, Lines(page, "LockImage"));
            // The path picks stage 3's button by its index in StageContent, and the click loads
            // that level.
            Assert.StartsWith("SGLevel3\n", shows[1]);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }
}
