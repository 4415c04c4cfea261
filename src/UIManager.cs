/*
 * Keeps one WindowBase for each UILayer and tracks which one is current. Page calls such as
 * AddPage, Back and ClosePage go to the current window, while GoPage switches layers. When GoPage
 * moves to a different layer, it closes the old window. The old window is then either kept as the
 * new layer's StoreWindow or destroyed, with its own StoreWindow passed on. Talk pages swap the
 * current window to the talk layer for a while, and AddTalkPage remembers the previous window for
 * CloseTalkPage. Init must run first, because it fills LayerDic and the start, effect and loading
 * references.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singletone<UIManager>
{
    /// <summary>
    /// Only Init fills this, so indexing a layer before Init throws KeyNotFoundException.
    /// </summary>
    private Dictionary<UILayer,WindowBase> LayerDic = new Dictionary<UILayer,WindowBase>();

    /// <summary>
    /// GoPage, AddPage, Back and ClosePage set this to true, and nothing in this class sets it back
    /// to false.
    /// </summary>
    public bool IsUIInAction;

    /// <summary>
    /// Stays null until GoPage, OpenTalkPage, AddTalkPage or SwitchWindow assigns it. AddPage,
    /// Back, ClosePage, CloseWindow, OpenTalkPage and OptionPage all read it directly, so one of
    /// the assigning calls must come first.
    /// </summary>
    private WindowBase m_Current_WindowBase;
    public WindowBase m_WindowBase
    {
        get
        {
            return m_Current_WindowBase;
        }
    }

    /// <summary>
    /// Holds the window that was current before AddTalkPage, so CloseTalkPage can make it current
    /// again.
    /// </summary>
    private WindowBase TempWindowBase;

    public Image EffectImage;
    public Transform StartImage;
    public Image StartBackImage;
    public SkeletonGraphic Start_SkeletonGraphic;

    public bool IsMessageing;

    public Image LoadingImage;
    public Image LoadingSlider;
    public Text loadProgress;

    /// <summary>
    /// Each layer is found as a child named after its enum member, so UILayer.GameLevel looks up a
    /// child called "GameLevel". A second call throws ArgumentException, because Dictionary.Add
    /// rejects a key that is already present.
    /// </summary>
    public void Init(Transform UIRootgameObject)
    {
        SceneWindow sceneWindows = new SceneWindow();
        sceneWindows.WindowInit(UIRootgameObject.transform.Find(UILayer.SceneLevel.ToString()));
        LayerDic.Add(UILayer.SceneLevel, sceneWindows);

        GameWindow gameWindow = new GameWindow();
        gameWindow.WindowInit(UIRootgameObject.transform.Find(UILayer.GameLevel.ToString()));
        LayerDic.Add(UILayer.GameLevel, gameWindow);

        HudWindow hudWindow = new HudWindow();
        hudWindow.WindowInit(UIRootgameObject.transform.Find(UILayer.HudLevel.ToString()));
        LayerDic.Add(UILayer.HudLevel, hudWindow);

        TalkWindow talkWindow = new TalkWindow();
        talkWindow.WindowInit(UIRootgameObject.transform.Find(UILayer.TalkLevel.ToString()));
        LayerDic.Add(UILayer.TalkLevel, talkWindow);

        SystemWindow systemWindow = new SystemWindow();
        systemWindow.WindowInit(UIRootgameObject.transform.Find(UILayer.SystemLevel.ToString()));
        LayerDic.Add(UILayer.SystemLevel, systemWindow);

        MessageWindow messageWindow = new MessageWindow();
        messageWindow.WindowInit(UIRootgameObject.transform.Find(UILayer.MessageLevel.ToString()));
        LayerDic.Add(UILayer.MessageLevel, messageWindow);

        // The TempLevel layer also gets a MessageWindow, so it uses MessageWindow's CloseWindow
        // behaviour.
        MessageWindow tempWindow = new MessageWindow();
        tempWindow.WindowInit(UIRootgameObject.transform.Find(UILayer.TempLevel.ToString()));
        LayerDic.Add(UILayer.TempLevel, tempWindow);

        EffectImage = UIRootgameObject.transform.Find("EffectImage").GetComponent<Image>();

        LoadingImage = UIRootgameObject.transform.Find("LoadingImage").GetComponent<Image>();
        LoadingSlider = UIRootgameObject.transform.Find("LoadingImage/SpeakSlider/Fill Area/Fill/Line").GetComponent<Image>();
        loadProgress = UIRootgameObject.transform.Find("LoadingImage/ProgressValue").GetComponent<Text>();
        StartImage = UIRootgameObject.transform.Find("StartImage");
        Start_SkeletonGraphic = UIRootgameObject.transform.Find("StartImage/StartSpine").GetComponent<SkeletonGraphic>();
        StartBackImage = UIRootgameObject.transform.Find("StartImage/StartBackImage").GetComponent<Image>();
    }

    /// <summary>
    /// Fades StartBackImage to opaque black over 1.2 seconds. Only after the fade completes does it
    /// hide the whole start image and run CallBack, which may be null.
    /// </summary>
    public void HideStartAni(Action CallBack)
    {

        StartBackImage.DOColor(new Color(0, 0, 0, 1), 1.2f).OnComplete(()=>{
            StartImage.gameObject.SetActive(false);
            if (CallBack != null)
            {
                CallBack();
            }
        });

    }
    /// <summary>
    /// Each call adds another handler to Spine's Complete event, which fires when an animation on
    /// the skeleton completes. Nothing here removes the handlers.
    /// </summary>
    public void AddStartEvent(Spine.AnimationState.TrackEntryDelegate CallBack)
    {
        Start_SkeletonGraphic.AnimationState.Complete += CallBack;
    }

    /// <summary>
    /// isDestory decides what happens to the current window. For example, with current Game and
    /// target Scene, false sets Scene.StoreWindow to Game and closes Game. With true, Scene
    /// inherits Game's StoreWindow, and Game is closed, destroyed and dropped. If the target is
    /// already current, false changes nothing, while true closes and destroys it but restores its
    /// StoreWindow afterwards. The page then opens on the target layer.
    /// </summary>
    public void GoPage<PV, PC>(UILayer UILayer, bool isDestory = false,params object[] options) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        IsUIInAction = true;

        if(m_Current_WindowBase != null)
        {
            if (isDestory)
            {
                if (m_Current_WindowBase != LayerDic[UILayer])
                {
                    if (m_Current_WindowBase.StoreWindow != null)
                    {
                        LayerDic[UILayer].StoreWindow = m_Current_WindowBase.StoreWindow;
                    }
                    CloseWindow();
                    //closecurent and destory current
                    m_Current_WindowBase.DestoryWindw();
                    m_Current_WindowBase = null;
                }
                else
                {
                    // The StoreWindow is read before DestoryWindw runs and written back after it.
                    // This keeps the link on the same layer window whatever the destroy step does
                    // to it.
                    WindowBase storeWindow = m_Current_WindowBase.StoreWindow;
                    CloseWindow();
                    //closecurent and destory current
                    m_Current_WindowBase.DestoryWindw();
                    m_Current_WindowBase = null;

                    if (storeWindow != null)
                    {
                        LayerDic[UILayer].StoreWindow = storeWindow;
                    }
                }
            }
            else
            {
                // Going to the current layer without destroying leaves the window open and its
                // StoreWindow unchanged, so the new page stacks inside it.
                if(m_Current_WindowBase != LayerDic[UILayer])
                {
                    LayerDic[UILayer].StoreWindow = m_Current_WindowBase;
                    CloseWindow();
                }
            }
        }
       
        //switch current windows
        m_Current_WindowBase = LayerDic[UILayer];
        LayerDic[UILayer].GoPage<PV,PC>(options);
    }

    /// <summary>
    /// Calls LockEventUnRegster on the view of the current page before placing the new page over
    /// it.
    /// </summary>
    public void AddPage<PV, PC>(params object[] options) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        IsUIInAction = true;

        m_Current_WindowBase.CurrentPageData.PageViewBase.LockEventUnRegster();
        m_Current_WindowBase.AddPage<PV, PC>(options);
    }

    public void Back(params object[] option)
    {
        IsUIInAction = true;
        m_Current_WindowBase.BackPage(option);
    }

    public void ClosePage(Action CallBack)
    {
        IsUIInAction = true;
        m_Current_WindowBase.ClosePage(CallBack);
    }

    /// <summary>
    /// The widget is recorded on PV by the pool, so RelaseDynamicWidget(PV) later returns every
    /// widget taken for that view in one call.
    /// </summary>
    public GameObject LoadDynamicWidget(PageViewBase PV, string widgetName, Transform ParentTrans)
    {
        return UIWidgetPoolManager.Instance.GetWidget(PV, widgetName, ParentTrans);
    }
       
    /// <summary>
    /// Only changes which window receives later calls; it neither closes nor opens anything.
    /// </summary>
    public void SwitchWindow(WindowBase windowBase)
    {
        m_Current_WindowBase = windowBase;
    }

    public void CloseWindow()
    {
        m_Current_WindowBase.CloseWindow();
    }

    /// <summary>
    /// Destroys the given layer's window without changing which window is current.
    /// </summary>
    public void DestoryWindowForName(UILayer uILayer)
    {
        LayerDic[uILayer].DestoryWindw();
    }

    public void RelaseDynamicWidget(PageViewBase pageViewBase)
    {
        UIWidgetPoolManager.Instance.ReleaseWidget(pageViewBase);
    }
    #region Common

    /// <summary>
    /// Always uses the MessageLevel window, whatever window is current. IsMessageing is set here
    /// but not cleared anywhere in this class.
    /// </summary>
    public void OpenMessage(MessageBoxType _MessageBoxType, int TitleID, int ContentID, Action OKAction = null, Action CancelAction = null)
    {
        MessageWindow messageWindow = (MessageWindow)LayerDic[UILayer.MessageLevel];

        IsMessageing = true;

        messageWindow.OpenMessage(_MessageBoxType, TitleID, ContentID, OKAction, CancelAction);
    }

    /// <summary>
    /// Closes the current window and makes the talk layer current. OpenTalkCallBack is queued to
    /// run once the talk page has opened. Unlike AddTalkPage, it does not store the previous
    /// window, so TempWindowBase keeps whatever an earlier AddTalkPage left there.
    /// </summary>
    public void OpenTalkPage(Action OpenTalkCallBack)
    {
        //Add Window Layer Page
        m_Current_WindowBase.CloseWindow();
        m_Current_WindowBase = LayerDic[UILayer.TalkLevel];
        (m_Current_WindowBase as TalkWindow).StartCallBack += OpenTalkCallBack;

        m_Current_WindowBase.GoPage<TalkPageView, PageControlBase>(null);
    }

    /// <summary>
    /// Leaves the current window open underneath and remembers it, then opens the talk page with
    /// NoAnimationPageControl.
    /// </summary>
    public void AddTalkPage(Action OpenTalkCallBack)
    {
        //Add Window Layer Page
        TempWindowBase = m_Current_WindowBase;

        m_Current_WindowBase = LayerDic[UILayer.TalkLevel];
        (m_Current_WindowBase as TalkWindow).StartCallBack += OpenTalkCallBack;

        m_Current_WindowBase.GoPage<TalkPageView, NoAnimationPageControl>(null);
    }

    /// <summary>
    /// Only reassigns the current window; it does not close the talk page.
    /// </summary>
    public void CloseTalkPage()
    {
        m_Current_WindowBase = TempWindowBase;
    }

    /// <summary>
    /// Works like AddPage, but always opens SettingPageView with NoAnimationPageControl and does
    /// not set IsUIInAction.
    /// </summary>
    public void OptionPage(params object[] options)
    {
        m_Current_WindowBase.CurrentPageData.PageViewBase.LockEventUnRegster();
        m_Current_WindowBase.AddPage<SettingPageView, NoAnimationPageControl>(options);
    }

    public void CloseOptionPage()
    {
        ClosePage(null);
    }

    /// <summary>
    /// Logs and returns if the effect image was never found, instead of throwing.
    /// </summary>
    public void ShowEffectImage(bool value)
    {
        if (EffectImage == null)
        {
            Log.Info("current " + this.GetType().Name+" class on ShowEffectImage is null Reference");
            return;
        }
        EffectImage.enabled = value;
    }
    #endregion
}
