/*
 * Runs the settings page, which binds the volume sliders, the language and resolution arrows, the
 * windowed toggle and the navigation buttons to OptionManager's current options. Opening the page
 * loads saved progress, starts an option session, seeds and wires every control, then calls
 * LoadOptionInfor. Each control change is stored in CurrentOption or passed to OptionManager, and
 * then applied through AudioManager or OptionManager. OnRefreshUI picks which navigation buttons
 * show, from the argument sent when the page opens. Closing saves the options and ends the
 * session, so StartOptionProgress and EndOptionHandle bracket each visit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingPageView : PageViewBase
{
    [SerializeField]
    private Slider m_MusicVolume;
    [SerializeField]
    private Slider m_SonudVolume;
    [SerializeField]
    private Slider m_VoiceVolume;

    [SerializeField]
    private DSSelectGameButton m_LanguagLeftButton;
    [SerializeField]
    private DSSelectGameButton m_LanguagRightButton;
    [SerializeField]
    private Label m_LanguagContent;


    [SerializeField]
    private DSSelectGameButton m_ScreenLeftButton;
    [SerializeField]
    private DSSelectGameButton m_ScreenRightButton;
    [SerializeField]
    private Text m_ScreenContent;
    [SerializeField]
    private Toggle m_ScreenWindows;

    [SerializeField]
    private DSGameButton ClosePageBtn;
    [SerializeField]
    private DSGameButton QuitBtn;
    [SerializeField]
    private DSGameButton BackStageBtn;
    [SerializeField]
    private DSGameButton BackMenuBtn;
     

    public override void Init(params System.Object[] option)
    {
        base.Init(option);
    }

    public override void OpenPage()
    {
        base.OpenPage();

        // Runs after base.OpenPage has registered OnRefreshUI and the Escape shortcut; the wiring
        // below reads CurrentOption to seed every control.
        Singletone<SaveLoad>.Instance.LoadGameProgress();

        Singletone<OptionManager>.Instance.StartOptionProgress();

        ButtonEventRegister();

        Singletone<OptionManager>.Instance.CurrentOption.LoadOptionInfor(); 

    }

    protected override void OnRefreshUI(params System.Object[] option)
    {
        base.OnRefreshUI(option);
        // option[0] must be an int, and a call with no options throws. 1 shows only Quit, 2 adds
        // BackMenuBtn, 3 and 4 both show all three buttons, and any other value leaves the buttons
        // as they were.
        int type = (int)option[0];
        switch (type)
        {
            default:
                break;
            case 1:
                BackStageBtn.gameObject.SetActive(false);
                BackMenuBtn.gameObject.SetActive(false);
                QuitBtn.gameObject.SetActive(true);                
                break;
            case 2:
                BackStageBtn.gameObject.SetActive(false);
                BackMenuBtn.gameObject.SetActive(true);
                QuitBtn.gameObject.SetActive(true);
                break;
            case 3:
                BackStageBtn.gameObject.SetActive(true);
                BackMenuBtn.gameObject.SetActive(true);
                QuitBtn.gameObject.SetActive(true);
                break;
            case 4:
                BackStageBtn.gameObject.SetActive(true);
                BackMenuBtn.gameObject.SetActive(true);
                QuitBtn.gameObject.SetActive(true);
                break;
        }
    }

    private void ButtonEventRegister()
    {
        InitSound();

        RefreshImagePlane();

        RefreshLanguagePlane();

        m_LanguagContent.Key = Singletone<OptionManager>.Instance.GetLanguagKey();

        m_ScreenContent.text = Singletone<OptionManager>.Instance.GetResolution();


        m_LanguagLeftButton.AddEvent(OnClickLeftLuangue);
        m_LanguagRightButton.AddEvent(OnClickRightLuangue); 

        m_ScreenLeftButton.AddEvent(OnClickLeftSceen);
        m_ScreenRightButton.AddEvent(OnClickRightSceen);

        QuitBtn.AddEvent(() =>
        {
            Singletone<UIManager>.Instance.OpenMessage(MessageBoxType.Double
                , 1
                , 19000
                , delegate
                {
                    Application.Quit();
                });
        });

        BackStageBtn.AddEvent(()=> {
            Singletone<UIManager>.Instance.GoPage<StageSelectPageView, PageControlBase>(UILayer.TalkLevel, true);
        });

        BackMenuBtn.AddEvent(() => {
            VeltaVan.SceenManager.Instance.LoadMenuScene();
         });

        // Clearing first keeps one SetWindOption listener on the toggle however often the page
        // opens.
        m_ScreenWindows.onValueChanged.RemoveAllListeners();

        m_ScreenWindows.onValueChanged.AddListener(SetWindOption);

        ClosePageBtn.AddEvent(Singletone<UIManager>.Instance.CloseOptionPage);
    }

    /// <summary>
    /// Each slider's listeners are cleared first, so one stays however often the page opens. The
    /// listeners are attached before the saved values are assigned. A value that differs from
    /// the slider's current one therefore fires FixMusic, FixSpeak or FixSound, which stores it
    /// back and calls SetVolume.
    /// </summary>
    private void InitSound()
    {
        m_MusicVolume.onValueChanged.RemoveAllListeners();
        m_VoiceVolume.onValueChanged.RemoveAllListeners();
        m_SonudVolume.onValueChanged.RemoveAllListeners();
        m_MusicVolume.onValueChanged.AddListener(point =>
        {
            FixMusic(point);
        }
        );
        m_VoiceVolume.onValueChanged.AddListener(point =>
        {
            FixSpeak(point);
        });

        m_SonudVolume.onValueChanged.AddListener(point =>
        {
            FixSound(point);
        });

        m_MusicVolume.value = Singletone<OptionManager>.Instance.CurrentOption.BGMVolume;
        m_VoiceVolume.value = Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint;
        m_SonudVolume.value = Singletone<OptionManager>.Instance.CurrentOption.SoundPoint;
    }

    /// <summary>
    /// SetVolume takes no argument, so the new value must be stored in CurrentOption before it is
    /// called; FixSound and FixSpeak keep the same order.
    /// </summary>
    private void FixMusic(float Point)
    {
        Singletone<OptionManager>.Instance.CurrentOption.BGMVolume = Point;

        Singletone<AudioManager>.Instance.SetVolume();
    }

    private void FixSound(float Point)
    {
        Singletone<OptionManager>.Instance.CurrentOption.SoundPoint = Point;

        Singletone<AudioManager>.Instance.SetVolume();
    }

    private void FixSpeak(float Point)
    {
        Singletone<OptionManager>.Instance.CurrentOption.SpeakPoint = Point;

        Singletone<AudioManager>.Instance.SetVolume();
    }

    private void OnClickLeftLuangue()
    {
        // true steps the option one way, and false in OnClickRightLuangue the other. The returned
        // key drives the label before Language() applies it.
        m_LanguagContent.Key=Singletone<OptionManager>.Instance.CurrentOption.CutLanguagOption(true);

        RefreshLanguagePlane();

        Log.Info("1");
    }

    private void OnClickRightLuangue()
    {
        m_LanguagContent.Key = Singletone<OptionManager>.Instance.CurrentOption.CutLanguagOption(false);

        RefreshLanguagePlane();

        Log.Info("2");
    }

    private void OnClickLeftSceen()
    {
        // The text CutScreenOption returns is shown, then Resolution() applies the new choice.
        m_ScreenContent.text = Singletone<OptionManager>.Instance.CurrentOption.CutScreenOption(true);

        Singletone<OptionManager>.Instance.Resolution();

        Log.Info("3");
    }

    private void OnClickRightSceen()
    {
        m_ScreenContent.text = Singletone<OptionManager>.Instance.CurrentOption.CutScreenOption(false);

        Singletone<OptionManager>.Instance.Resolution();

        Log.Info("4");
    }

    private void RefreshLanguagePlane()
    {
        Singletone<OptionManager>.Instance.Language();
    }

    private void RefreshImagePlane()
    {
        Singletone<OptionManager>.Instance.Resolution();

        // IsWindow 0 turns the toggle off and any other value turns it on. SetWindOption is called
        // directly because assigning isOn the value it already holds raises no event.
        if (Singletone<OptionManager>.Instance.CurrentOption.IsWindow == 0)
        {
            m_ScreenWindows.isOn = false;

            SetWindOption(false);

            return;
        }

        m_ScreenWindows.isOn = true;

        SetWindOption(true);
    }

    /// <summary>
    /// Maps the toggle back to the integer form IsWindow is read in: true to 1, false to 0.
    /// </summary>
    private void SetWindOption(bool window)
    {
        if (window)
        {
            Singletone<OptionManager>.Instance.FixWindow(1);

            return;
        }

        Singletone<OptionManager>.Instance.FixWindow(0);
    }

    private void SetResolutionOption(int index)
    {
        Singletone<OptionManager>.Instance.SwitchResolution(index);
    }

    /// <summary>
    /// Escape maps to CloseSetting. Init builds this list once, and each OpenPage registers it.
    /// </summary>
    protected override void SetKeyUI()
    {
        base.SetKeyUI();

        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        keyUIEvent.key_UI_UIType = Key_UI_UIType.CloseSetting;

        keyUIEventList.Add(keyUIEvent);
    }

    public override void ClosePage()
    {
        base.ClosePage();
        // Saving follows base.ClosePage, and EndOptionHandle then closes the session that
        // StartOptionProgress opened in OpenPage.
        Singletone<OptionManager>.Instance.PlayerGameOptionSave();

        Singletone<OptionManager>.Instance.EndOptionHandle();
    }
}
