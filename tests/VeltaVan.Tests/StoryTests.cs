using LitJson;
using Xunit;

public class StoryTests
{
    /// <summary>The line of the first object with that name (after the talk page where there is one), or "".</summary>
    private static string Line(string show, string name)
    {
        return show.Substring(Math.Max(0, show.IndexOf("TalkPageView(Clone)"))).Split('\n').FirstOrDefault(l => l.Trim() == name || l.TrimStart().StartsWith(name + " [")) ?? "";
    }

    /// <summary>
    /// A new data folder whose slot 0 has passed the stages up to that one (the rest open, state 2),
    /// with every CG step of that stage's talk event open and the given debris.
    /// </summary>
    private static string PassedUpTo(int stage, params int[] debris)
    {
        string data = Game.NewDataFolder();
        var save = new SaveObject();
        for (int id = 1; id <= 13; id++)
        {
            save.SaveStageInforList.Add(new SaveStage { StageID = id, StageState = (int)(id <= stage ? StageStateType.Pass : StageStateType.UnlockUI) });
        }
        save.cGInforList.Add(new CGInfor { talkevent = stage, CGStep = (int)CGState.ALLAnimaiton });
        save.DebrisID.AddRange(debris);
        Game.WriteSlot(data, 0, save);
        return data;
    }

    /// <summary>What each `show` of a run on that data folder printed; the folder goes afterwards.</summary>
    private static string[] ShowsOn(string data, string commands)
    {
        try
        {
            return Game.Shows(Game.Run(commands, data));
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void TalkPlaysATwoSpeakerDialogueLineByLine()
    {
        string output = Game.Run("talk 99\nshow\ntalk 1\nwait 5\nshow\nkey Space\nshow\nkey Space\nshow\nwait 90\nshow\n"
            + "key Space\nkey Space\nshow\nkey Space\nshow\n");
        string[] shows = Game.Shows(output);

        // An unknown talk event runs the callback at once and opens no page.
        Assert.StartsWith("talk 99 ended", output);
        Assert.Equal("", Line(shows[0], "TalkPageView(Clone)"));
        // The first line is being typed, with its own voice and no next marker yet.
        Assert.Contains("[text: 勇者]", Line(shows[1], "Name"));
        Assert.DoesNotContain("前面的路被封住了。", Line(shows[1], "Content"));
        Assert.Contains("[hidden]", Line(shows[1], "NextTip"));
        Assert.Contains("Voices/Talk1_1.mp3", Line(shows[1], "Speak"));
        // A key first finishes the line, the next one brings the other speaker's line and voice.
        Assert.Contains("[text: 前面的路被封住了。]", Line(shows[2], "Content"));
        Assert.Equal("NextTip", Line(shows[2], "NextTip").Trim());
        Assert.Contains("[text: 少女]", Line(shows[3], "Name"));
        Assert.Contains("Voices/Talk1_2.mp3", Line(shows[3], "Speak"));
        // Typed out to its end, the line waits for one key only.
        Assert.Contains("[text: 用元素之珠打开道路吧。]", Line(shows[4], "Content"));
        Assert.Contains("[text: 好，我们走！]", Line(shows[5], "Content"));
        Assert.Contains("TalkPageView(Clone)", shows[5]);
        // After the last line the page closes and the callback runs.
        Assert.Contains("talk 1 ended", output);
        Assert.Equal("", Line(shows[6], "TalkPageView(Clone)"));
        Assert.Equal("Speak", Line(shows[6], "Speak").Trim());
    }

    [Fact]
    public void TheGalleryStepsThroughItsCGStatesZoomsAndMovesOn()
    {
        string data = Game.NewDataFolder();
        try
        {
            string step = "press {0}\nwait 40\nrelease {0}\n";
            string[] shows = Game.Shows(Game.Run("click BeginButton\nwait 60\nopen CGShowPageView\nwait 10\nshow\n"
                + string.Format(step, "SwitchAniBtn") + "show\nwait 30\nshow\n"
                + string.Format(step, "AFSwitchAniBtn") + "show\n" + string.Format(step, "AFSwitchAniBtn")
                + "click HideBtn\nscroll 1\nshow\nclick RightBtn\nwait 90\nshow\n", data));

            // Stage 1 opens on its still picture under the CG's music; only the first step is open.
            Assert.Contains("Sounds/CG1.mp3 loop", Line(shows[0], "BGM"));
            Assert.Equal("SwitchAniBtn", Line(shows[0], "SwitchAniBtn").Trim());
            Assert.Contains("[hidden]", Line(shows[0], "CYBtn"));
            // Each step plays the intro voice once, then its loop.
            Assert.Contains("Voices/CG1/SCY1_CGSpineOrder.mp3 volume", Line(shows[1], "CG"));
            Assert.Equal("CYBtn", Line(shows[1], "CYBtn").Trim());
            Assert.Contains("[hidden]", Line(shows[1], "LTBtn"));
            Assert.Contains("Voices/CG1/SCY1.mp3 loop", Line(shows[2], "CG"));
            Assert.Equal("LTBtn", Line(shows[3], "LTBtn").Trim());
            Assert.Contains("[hidden]", Line(shows[3], "GCBtn"));
            // The last step opens every segment, passes the stage and saves it.
            Assert.Contains("Voices/CG1/SALL1_CGSpineOrder.mp3", Line(shows[4], "CG"));
            Assert.Equal("GCBtn", Line(shows[4], "GCBtn").Trim());
            Assert.Equal("YTBtn", Line(shows[4], "YTBtn").Trim());
            Assert.Contains("[hidden]", Line(shows[4], "AFSwitchAniBtn"));
            string save = File.ReadAllText(Path.Combine(data, "SaveData", "Save0.sav"));
            Assert.Contains("{\"StageID\":1,\"StageState\":4,", save);
            Assert.Contains("{\"talkevent\":1,\"CGStep\":3,", save);
            // The bars slide away, the wheel zooms and the right arrow enters the next stage.
            Assert.Contains("[at: 400,0]", Line(shows[4], "RightTrans"));
            Assert.Contains("[scale:", Line(shows[4], "CGImage"));
            Assert.StartsWith("SGLevel2\n", shows[5]);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void StageTwelvesGalleryLeadsToTheRuneSceneWithTheSavedRunes()
    {
        // Only 105 is a rune (an item of type 4): slots 0 and 2 show, slot 1 and those past the list stay hidden.
        string[] shows = ShowsOn(PassedUpTo(12, 105, 101, 105), "click BeginButton\nwait 60\nclick StageUI/EnterButton#12\nwait 30\nshow\nclick RightBtn\nwait 90\nshow\n");

        // The saved CG step opens every segment (and the right arrow).
        Assert.Equal("GCBtn", Line(shows[0], "GCBtn").Trim());
        Assert.StartsWith("SpecialGame\n", shows[1]);
        Assert.Contains("SpecialPageView(Clone)", shows[1]);
        Assert.Contains("[sprite: Assets/Editor/ArtWork/Resources/Sprites/Map/Rune1.png]", Line(shows[1], "Debris1"));
        Assert.Contains("[hidden]", Line(shows[1], "Debris2"));
        Assert.Contains("[sprite: Assets/Editor/ArtWork/Resources/Sprites/Map/Rune3.png]", Line(shows[1], "Debris3"));
        Assert.Contains("[hidden]", Line(shows[1], "Debris4"));
        Assert.Contains("[hidden]", Line(shows[1], "Debris5"));
        // The scene's music replaced the gallery's, and the CG voice was cut with its pending loop.
        Assert.Contains("Sounds/BGM_Mission12_1.mp3 loop", Line(shows[1], "BGM"));
        Assert.Equal("CG", Line(shows[1], "CG").Trim());
    }

    [Fact]
    public void TheLastStagesGalleryHasNoWayOnToTheRight()
    {
        string show = ShowsOn(PassedUpTo(13), "click BeginButton\nwait 60\nclick StageUI/EnterButton#13\nwait 30\nclick RightBtn\nwait 30\nshow\n")[0];

        Assert.Contains("CGShowPageView", show);
        Assert.Contains("Sounds/CG13.mp3 loop", Line(show, "BGM"));
    }

    [Fact]
    public void TheGalleryPastASkippedHiddenStageMovesToTheLastOpenedCG()
    {
        // Stage 3, the hidden one, was left closed; all the others were passed, the last one too.
        string data = PassedUpTo(2);
        SaveObject save = Game.ReadSlot(data, 0);
        save.SaveStageInforList.ForEach(stage => stage.StageState = (int)(stage.StageID == 3 ? StageStateType.LockUI : StageStateType.Pass));
        Game.WriteSlot(data, 0, save);
        string show = ShowsOn(data, "click BeginButton\nwait 60\nclick StageUI/EnterButton#2\nwait 30\nclick RightBtn\nwait 30\nshow\n")[0];

        // The closed stage has no CG of its own, so the gallery goes on to the last stage's.
        Assert.Contains("CGShowPageView", show);
        Assert.Contains("Sounds/CG13.mp3 loop", Line(show, "BGM"));
    }

    [Fact]
    public void TheSettingsSlidersSetTheVolumesThatPlay()
    {
        string[] shows = Game.Shows(Game.Run("show\nclick SettingButton\nwait 30\nslide m_MusicVolume 0.8\nslide m_VoiceVolume 0.2\ntalk 1\nwait 5\nshow\n"));

        Assert.Contains("Sounds/BGM_MainMenu.mp3 loop volume 0.3]", Line(shows[0], "BGM"));
        Assert.Contains("Sounds/BGM_MainMenu.mp3 loop volume 0.8]", Line(shows[1], "BGM"));
        Assert.Contains("Voices/Talk1_1.mp3 volume 0.2]", Line(shows[1], "Speak"));
    }
}
