/*
 * Drives the game through scripted command text and checks the printed scene snapshots of the
 * start menu, settings, message boxes, key hints, hold buttons, loading page and button
 * highlights. Each test passes one command string to Game.Run, and Game.Shows splits the output so
 * that shows[i] is what the i-th show command printed. The asserts match object names and
 * bracketed attributes such as [text: ...], [fill: ...] or [hidden] inside those snapshots.
 * Commands run in order, so each snapshot reflects every click, key and wait before it.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartPageOpensAboutSettingsAndTheQuitBox()
    {
        // Snapshots in order: About opened, About closed by its close button, About reopened and
        // left with Escape, Settings opened, then the quit box answered with RightBtn.
        string[] shows = Game.Shows(Game.Run("click AboutButton\nshow\nclick ColseButton\nshow\nclick AboutButton\nkey Escape\nshow\n"
            + "click SettingButton\nshow\nkey Escape\nclick QuitButton\nclick RightBtn\nshow\n"));
        Assert.Contains("AboutPageView", shows[0]);
        Assert.DoesNotContain("AboutPageView", shows[1]);
        Assert.DoesNotContain("AboutPageView", shows[2]);
        // Escape while About was open only closed About; it must not also open the quit box.
        Assert.DoesNotContain("MessagePageView", shows[2]);
        Assert.Contains("QuitBtn", shows[3]);
        // Settings opened from the start page offer QuitBtn but not BackMenuBtn, unlike the
        // in-game settings checked in the next test.
        Assert.DoesNotContain("BackMenuBtn", shows[3]);
        // RightBtn dismisses the quit box and stays on the start page, whereas LeftBtn ends the
        // game in StartTests.
        Assert.DoesNotContain("MessagePageView", shows[4]);
        Assert.Contains("GameStartPageView", shows[4]);
    }

    [Fact]
    public void SettingsApplyAndAreKeptForTheNextStart()
    {
        // One folder is shared by both runs so the second can read what the first stored; finally
        // deletes it even when an assert fails.
        string data = Game.NewDataFolder();
        try
        {
            // One right arrow on the screen list moves the default 1920X1080 to 1600X900, and
            // `screen` prints the mode that was actually applied.
            string output = Game.Run("click SettingButton\nslide m_MusicVolume 0.8\nclick m_LanguagRightButton\nclick m_ScreenRightButton\n"
                + "click m_ScreenWindows\nscreen\nshow\nclick ClosePageBtn\n", data);
            Assert.Contains("m_LanguagContent [text:  English]", output);
            Assert.Contains("m_ScreenContent [text: 1600X900]", output);
            Assert.Contains("screen: 1600X900 windowed", output);

            // Second start on the same folder: shows[0] is the quit box, shows[1] settings opened
            // by Escape in the gallery, shows[2] stage select reached by BackStageBtn, shows[3]
            // the start page after BackMenuBtn.
            string[] shows = Game.Shows(Game.Run("click QuitButton\nshow\nclick RightBtn\nclick BeginButton\nwait 60\nopen CGShowPageView\nkey Escape\nshow\n"
                + "click BackStageBtn\nwait 30\nkey Escape\nshow\nclick BackMenuBtn\nwait 150\nshow\n", data));
            Assert.Contains("MegTittle [text:  Quit]", shows[0]);
            // Seeing 0.8 and English in a fresh run proves they were stored and reloaded, not
            // merely applied.
            Assert.Contains("m_MusicVolume [slider: 0.8]", shows[1]);
            Assert.Contains("m_LanguagContent [text:  English]", shows[1]);
            Assert.Contains("BackStageBtn", shows[1]);
            Assert.Contains("BackMenuBtn", shows[1]);
            Assert.Contains("StageSelectPageView", shows[2]);
            // Settings opened over stage select keep BackMenuBtn but drop BackStageBtn.
            Assert.Contains("BackMenuBtn", shows[2]);
            Assert.DoesNotContain("BackStageBtn", shows[2]);
            Assert.Contains("GameStartPageView", shows[3]);
            Assert.DoesNotContain("StageSelectPageView", shows[3]);
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void OptionArrowsStopAtTheEndsOfTheirLists()
    {
        // Left arrows on the first entries come first, then two rights on language and three on
        // screen; the expected texts show the values end at English and 1280X720 without wrapping.
        string[] shows = Game.Shows(Game.Run("click SettingButton\nclick m_LanguagLeftButton\nclick m_ScreenLeftButton\nshow\n"
            + "click m_LanguagRightButton\nclick m_LanguagRightButton\nclick m_ScreenRightButton\nclick m_ScreenRightButton\nclick m_ScreenRightButton\nshow\n"));
        Assert.Contains("m_LanguagContent [text: 中文]", shows[0]);
        Assert.Contains("m_ScreenContent [text: 1920X1080]", shows[0]);
        Assert.Contains("m_LanguagContent [text:  English]", shows[1]);
        Assert.Contains("m_ScreenContent [text: 1280X720]", shows[1]);
    }

    [Fact]
    public void KeyHintsFadeAndEscapeIsBlockedWhileAMessageBoxIsOpen()
    {
        // The hint Notice starts at alpha 1 and is at 0 after wait 200. The second Escape must not
        // open another box or Settings, and after RightBtn closes the box, Escape opens the quit
        // box again.
        string[] shows = Game.Shows(Game.Run("show\nwait 200\nshow\nkey Tab\nkey Escape\nkey Escape\nshow\nclick RightBtn\nkey Escape\nshow\n"));
        Assert.Contains("Notice [alpha: 1]", shows[0]);
        Assert.Contains("EscKey", shows[0]);
        Assert.Contains("Notice [alpha: 0]", shows[1]);
        // Splitting on the name gives one more part than it has occurrences, so a single part
        // after Skip(1) means exactly one MessagePageView.
        Assert.Single(shows[2].Split("MessagePageView").Skip(1));
        Assert.DoesNotContain("SettingPageView", shows[2]);
        Assert.Contains("MegContent [text: 确定退出吗]", shows[3]);
    }

    [Fact]
    public void HoldButtonsFireOnlyOnceFullAndDrainOnRelease()
    {
        // The fill reaches 0.4 while held, drains to 0.13 six waits after release and is 0 in
        // shows[2]. Only the full Space hold in the gallery (shows[3]) brings out
        // chongnengwancheng2 and leaves AFSwitchAniBtn's fill at 0 again.
        string[] shows = Game.Shows(Game.Run("click BeginButton\nwait 60\nopen CGShowPageView\nclick SwitchAniBtn\npress SwitchAniBtn\nwait 10\nshow\n"
            + "release SwitchAniBtn\nwait 6\nshow\nkey Escape\nhold Space 40\nkey Escape\nshow\nhold Space 40\nshow\n"));
        Assert.Contains("SwitchAniBtn\n            ButtonImage [fill: 0.4]", shows[0]);
        Assert.Contains("SwitchAniBtn\n            ButtonImage [fill: 0.13]", shows[1]);
        Assert.Contains("SwitchAniBtn\n            ButtonImage [fill: 0]", shows[2]);
        Assert.DoesNotContain("chongnengwancheng2", string.Join("", shows.Take(3)));
        Assert.Contains("AFSwitchAniBtn\n            ButtonImage [fill: 0]", shows[3]);
        Assert.Contains("chongnengwancheng2", shows[3]);
    }

    [Fact]
    public void LoadingPageShowsForASecondThenGoes()
    {
        // After wait 20 only the loading page shows; 30 more waits later it is gone and stage
        // select is up.
        string[] shows = Game.Shows(Game.Run("click BeginButton\nwait 20\nshow\nwait 30\nshow\n"));
        Assert.Contains("LoadingPageView", shows[0]);
        Assert.DoesNotContain("StageSelectPageView", shows[0]);
        Assert.DoesNotContain("LoadingPageView", shows[1]);
        Assert.Contains("StageSelectPageView", shows[1]);
    }

    [Fact]
    public void MenuButtonsShowTheirHighlightsAndRunTheirListener()
    {
        // Hover shows only SelectImage and press shows only ClickImage; after a full click both
        // are hidden and the listener has opened About.
        string[] shows = Game.Shows(Game.Run("hover BeginButton\npress QuitButton\nshow\nclick AboutButton\nshow\n"));
        Assert.Contains("BeginButton\n            SelectImage\n            ClickImage [hidden]", shows[0]);
        Assert.Contains("QuitButton\n            SelectImage [hidden]\n            ClickImage\n", shows[0]);
        Assert.Contains("AboutButton\n            SelectImage [hidden]\n            ClickImage [hidden]", shows[1]);
        Assert.Contains("AboutPageView", shows[1]);
    }
}
