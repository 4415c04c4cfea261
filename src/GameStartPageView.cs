/*
 * Main menu. Init finds four buttons by path, and OpenPage plays the menu music and attaches their
 * handlers. Begin stops the music and passes control to SaveLoad.EnterNewGameHandleSave. Quit asks
 * for confirmation before exiting. About adds the about page without animation, and Settings opens
 * option page 1.
 */
using System;
using UnityEngine;


public class GameStartPageView : PageViewBase
{

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    private StartGameButton m_BeginButton;

    /// <summary>
    /// 设置按钮
    /// </summary>
    private StartGameButton m_SettingButton;

    /// <summary>
    /// 关于按钮
    /// </summary>
    private StartGameButton m_AboutButton;

    /// <summary>
    /// 退出游戏按钮
    /// </summary>
    private StartGameButton m_QuitButton;
    

    public override void Init(params object[] option)
    {
        base.Init(option);
        m_BeginButton = transform.Find("Content/ButtonGroup/BeginButton").GetComponent<StartGameButton>();
        m_SettingButton = transform.Find("Content/ButtonGroup/SettingButton").GetComponent<StartGameButton>();
        m_AboutButton = transform.Find("Content/ButtonGroup/AboutButton").GetComponent<StartGameButton>();
        m_QuitButton = transform.Find("Content/ButtonGroup/QuitButton").GetComponent<StartGameButton>();
        
    }

    public override void OpenPage()
    {
        base.OpenPage();
        PlayBGM("BGM_MainMenu");
        // Handlers are attached on each OpenPage rather than in Init.
        m_BeginButton.AddEvent(OnclickBeginGameButton);

        m_QuitButton.AddEvent(OnClickQuitGameButton);

        m_AboutButton.AddEvent(OnClickAboutButton);

        m_SettingButton.AddEvent(OnClickSettingButton);

    }


    private void OnclickBeginGameButton()
    {
        // Menu music is interrupted before the new-game save handling starts.
        Singletone<AudioManager>.Instance.InterruptBGMSound();
        Singletone<SaveLoad>.Instance.EnterNewGameHandleSave();
    }


    private void OnClickQuitGameButton()
    {
        // A two-button message box; Application.Quit runs only from the confirm callback, and the
        // second callback is null. Application.Quit has no effect inside the Unity Editor.
        Singletone<UIManager>.Instance.OpenMessage(MessageBoxType.Double, 1, 19000,
          () =>
          {
              //退出游戏

              Application.Quit();
          },
          null);


    }


    private void OnClickAboutButton()
    {
        // Added on top of the menu with NoAnimationPageControl, so it appears without a
        // transition.
        Singletone<UIManager>.Instance.AddPage<AboutPageView, NoAnimationPageControl>();

    }

    private void OnClickSettingButton()
    {
        Singletone<UIManager>.Instance.OptionPage(1);
    }

    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        // Escape on the menu maps to ExitGame.
        keyUIEvent.key_UI_UIType = Key_UI_UIType.ExitGame;
        keyUIEventList.Add(keyUIEvent);
    }
}
