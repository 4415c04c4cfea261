/*
 * Maps page-specific keyboard shortcuts to UI actions and shows fading key hints. A page passes a
 * list of KeyUIEvent pairs to RegisterEvent, which subscribes a handler method under the Escape or
 * Tab event name, and UnRegisterEvent hands the same pairs back to EventManager. KeyControllerUI
 * turns Escape and Tab presses into those events while a page is shown and no message box or UI
 * transition is active. Init must run before SetKeyBand, ShowBar or CloseHide, because it finds
 * the hint canvas group and key icons they use.
 */
using DG.Tweening;
using VeltaVan;
using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyUIManager : Singletone<KeyUIManager>
{
    string CurrentActiveEventPageName;
    /// <summary>
    /// Maps each key type to its hint icon. Init fills it once, and a second Init call throws
    /// because Add rejects duplicate keys.
    /// </summary>
    Dictionary<Key_UI_KeyType, Transform> NoticeKeyDic = new Dictionary<Key_UI_KeyType, Transform>();
    /// <summary>
    /// Takes the same list that was given to RegisterEvent, so each pair resolves to the same event
    /// name and method for removal. It also clears the active page name.
    /// </summary>
    public void UnRegisterEvent(List<KeyUIEvent> keyUIEventList)
    {
        EventManager.GameEvent gameEvent = null;
        string EventType = "";
        CurrentActiveEventPageName = "";
        for (int i = 0; i < keyUIEventList.Count; i++)
        {
            switch (keyUIEventList[i].key_UI_KeyType)
            {
                case Key_UI_KeyType.Escap:
                    EventType = EventTypeName.Escape_Event;
                    break;
                case Key_UI_KeyType.Tab:
                    EventType = EventTypeName.Tab_Event;
                    break;
            }
            switch (keyUIEventList[i].key_UI_UIType)
            {
                case Key_UI_UIType.Back:
                    gameEvent = Back;
                    break;
                case Key_UI_UIType.SelectGoSetting:
                    gameEvent = SelectGoSetting;
                    break;
                case Key_UI_UIType.BattleGoSetting:
                    gameEvent = BattleGoSetting;
                    break;
                case Key_UI_UIType.CGGoSetting:
                    gameEvent = CGGoSetting;
                    break;
                case Key_UI_UIType.BackBattle:
                    gameEvent = BackBattle;
                    break;
                case Key_UI_UIType.CloseSetting:
                    gameEvent = CloseSettingPage;
                    break;
                case Key_UI_UIType.CloseAddPage:
                    gameEvent = CloseAddPage;
                    break;
                case Key_UI_UIType.BackToStart:
                    gameEvent = BackToStart;
                    break;
                case Key_UI_UIType.ExitGame:
                    gameEvent = ExitGame;
                    break;

            }
            if (EventType != "")
            {
                EventManager.UnRgisterEvent(EventType, gameEvent);
            }
        }
    }
    /// <summary>
    /// The key picks the event name and the UI type picks the handler method, so an entry of Escap
    /// and Back subscribes Back to the Escape event. Registering also clears IsUIInAction so key
    /// input is accepted again, and shows the page's key hints.
    /// </summary>
    public void RegisterEvent(List<KeyUIEvent> keyUIEventList, string PageName)
    {
        CurrentActiveEventPageName = PageName;
        Singletone<UIManager>.Instance.IsUIInAction = false;
        EventManager.GameEvent gameEvent = null;
        string EventType = "";
        for (int i = 0; i < keyUIEventList.Count; i++)
        {
            switch (keyUIEventList[i].key_UI_KeyType)
            {
                case Key_UI_KeyType.Escap:
                    EventType = EventTypeName.Escape_Event;
                    break;
                case Key_UI_KeyType.Tab:
                    EventType = EventTypeName.Tab_Event;
                    break;
            }
            switch (keyUIEventList[i].key_UI_UIType)
            {
                case Key_UI_UIType.Back:
                    gameEvent = Back;
                    break;
                case Key_UI_UIType.SelectGoSetting:
                    gameEvent = SelectGoSetting;
                    break;
                case Key_UI_UIType.BattleGoSetting:
                    gameEvent = BattleGoSetting;
                    break;
                case Key_UI_UIType.CGGoSetting:
                    gameEvent = CGGoSetting;
                    break;
                case Key_UI_UIType.BackBattle:
                    gameEvent = BackBattle;
                    break;
                case Key_UI_UIType.CloseSetting:
                    gameEvent = CloseSettingPage;
                    break;
                case Key_UI_UIType.CloseAddPage:
                    gameEvent = CloseAddPage;
                    break;
                case Key_UI_UIType.BackToStart:
                    gameEvent = BackToStart;
                    break;
                case Key_UI_UIType.ExitGame:
                    gameEvent = ExitGame;
                    break;
            }
            if (EventType != "")
            {
                EventManager.RegisterEvent(EventType, gameEvent);
            }
        }
        SetKeyBand(keyUIEventList, true);
    }
    /// <summary>
    /// The handlers take params object[] to fit the EventManager.GameEvent delegate, and option
    /// holds whatever arguments the event was sent with.
    /// </summary>
    void BackBattle(params object[] option)
    {
        // Asks for confirmation in a two-button box. Only the confirm action goes back, and cancel
        // does nothing.
        Singletone<UIManager>.Instance.OpenMessage
            (MessageBoxType.Double, 1, 19002, () => {
                Singletone<UIManager>.Instance.Back(option);
            }, () => {
            });
    }
    void BackToStart(params object[] option)
    {
        // Confirming loads the menu scene first, then goes back with the same options.
        Singletone<UIManager>.Instance.OpenMessage
             (MessageBoxType.Double, 0, 19000, () => {
                 SceenManager.Instance.LoadMenuScene();
                 Singletone<UIManager>.Instance.Back(option);
             });
    }
    void Back(params object[] option)
    {
        Singletone<UIManager>.Instance.Back(option);
    }

    void GoSetting(params object[] option)
    {
        Singletone<UIManager>.Instance.OptionPage(option);
    }
    /// <summary>
    /// Each settings entry opens the option page with its own fixed argument and ignores the event
    /// options.
    /// </summary>
    void SelectGoSetting(params object[] option)
    {
        Singletone<UIManager>.Instance.OptionPage(2);
    }
    void BattleGoSetting(params object[] option)
    {
        Singletone<UIManager>.Instance.OptionPage(3);
    }
    void CGGoSetting(params object[] option)
    {
        Singletone<UIManager>.Instance.OptionPage(4);
    }
    void CloseSettingPage(params object[] option)
    {
        Singletone<UIManager>.Instance.CloseOptionPage();
    }
    void CloseAddPage(params object[] option)
    {
        Singletone<UIManager>.Instance.ClosePage(null);
    }
    void ExitGame(params object[] option)
    {
        // Confirming quits the application, and no cancel action is given.
        Singletone<UIManager>.Instance.OpenMessage
            (MessageBoxType.Double, 1, 19000, () => {
                Application.Quit();
            });
    }
    /// <summary>
    /// Input.GetKeyDown is true only on the frame of the press, so this must be called every frame
    /// to catch keys. Input is ignored when no page data exists, while UI is in action, or while a
    /// message box is up. Escape wins if both keys go down in the same frame.
    /// </summary>
    public void KeyControllerUI()
    {
        if(Singletone<UIManager>.Instance!=null)
        {
            if (Singletone<UIManager>.Instance.m_WindowBase != null)
            {
                if(Singletone<UIManager>.Instance.m_WindowBase.CurrentPageData != null)
                {
                    if(!Singletone<UIManager>.Instance.IsUIInAction && !Singletone<UIManager>.Instance.IsMessageing)
                    {
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            EventManager.SendEvent(EventTypeName.Escape_Event);
                        }
                        else if (Input.GetKeyDown(KeyCode.Tab))
                        {
                            EventManager.SendEvent(EventTypeName.Tab_Event);
                        }
                        // Mouse-move checks run only under the same conditions as key handling.
                        MoveShow();
                    }
                }
            }
        }
    }
    public void Init()
    {
        NoticeCanvasGroup = GameMain.Instance.UIRoot.transform.Find("KeyUIImage/Notice").GetComponent<CanvasGroup>();
        Transform TabKey = GameMain.Instance.UIRoot.transform.Find("KeyUIImage/Notice/Root/TabKey");
        TabKey.gameObject.SetActive(false);
        NoticeKeyDic.Add(Key_UI_KeyType.Tab, TabKey);
        Transform Esckey = GameMain.Instance.UIRoot.transform.Find("KeyUIImage/Notice/Root/EscKey");
        Esckey.gameObject.SetActive(false);
        NoticeKeyDic.Add(Key_UI_KeyType.Escap, Esckey);
    }
    /// <summary>
    /// For a non-empty list with hints wanted, the bar is shown and only the icons for keys in the
    /// list are activated, so a list with just Escap shows EscKey and hides TabKey. With hints not
    /// wanted, the bar is hidden at once and its tweens are stopped. An empty list stops the tweens
    /// and sets alpha to zero, and leaves IsBand as it was.
    /// </summary>
    public void SetKeyBand(List<KeyUIEvent> keyUIEventList, bool IsHaveBottomKeyNotice)
    {
        if (keyUIEventList.Count > 0)
        {
            IsBand = IsHaveBottomKeyNotice;
            if (IsBand)
            {
                ShowBar();
                foreach (KeyValuePair<Key_UI_KeyType, Transform> item in NoticeKeyDic)
                {
                    item.Value.gameObject.SetActive(false);
                }
                for (int i = 0; i < keyUIEventList.Count; i++)
                {
                    if (NoticeKeyDic.ContainsKey(keyUIEventList[i].key_UI_KeyType))
                    {
                        NoticeKeyDic[keyUIEventList[i].key_UI_KeyType].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                IsFade = false;
                NoticeCanvasGroup.DOKill();
                NoticeCanvasGroup.alpha = 0;
            }
        }
        else
        {
            NoticeCanvasGroup.DOKill();
            NoticeCanvasGroup.alpha = 0;
        }
    }

    /// <summary>
    /// IsFade becomes true only after the bar has fully faded out, and IsBand records whether the
    /// current page wants hints.
    /// </summary>
    private bool IsFade;
    private bool IsBand;
    CanvasGroup NoticeCanvasGroup;
    /// <summary>
    /// Any mouse axis movement shows the bar again, but only after a full fade and only for
    /// pages that want hints, so movement during a fade does not restart it.
    /// </summary>
    void MoveShow()
    {
        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {
            if (IsFade && IsBand)
            {
                ShowBar();
            }
        }
    }
    /// <summary>
    /// Fading from 1 to 1 over 3 seconds holds the bar at full opacity. It then fades to 0 over
    /// another 3 seconds, six seconds in all, before IsFade allows another show.
    /// </summary>
    void ShowBar()
    {
        IsFade = false;
        NoticeCanvasGroup.alpha = 1;
        NoticeCanvasGroup.DOFade(1, 3).OnComplete(() =>
        {
            NoticeCanvasGroup.DOFade(0, 3).OnComplete(() =>
            {
                IsFade = true;
            });
        });
    }
    /// <summary>
    /// Clearing IsBand as well stops mouse movement from bringing the bar back.
    /// </summary>
    public void CloseHide()
    {
        IsFade = false;
        NoticeCanvasGroup.DOKill();
        NoticeCanvasGroup.alpha = 0;
        IsBand = false;
    }
}

/// <summary>
/// One shortcut entry: which key triggers it and which UI action runs.
/// </summary>
public class KeyUIEvent
{
    public Key_UI_KeyType key_UI_KeyType;
    public Key_UI_UIType key_UI_UIType;
}
