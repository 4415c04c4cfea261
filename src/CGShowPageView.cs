/*
 * Shows one gallery scene, the stage held in StageManager.CG_Stage, as a Spine skeleton with
 * static and background images. From there the player can step between stages, replay performance
 * segments, slide the control bars away and zoom with the mouse wheel. Init finds every child by
 * hierarchy path, and OpenPage then picks the scene with SetCGStage, plays its music and wires all
 * the buttons. Navigation handlers rewrite CG_Stage and send the "CGShowPageView" event.
 * OnRefreshUI re-reads CG_Stage: it decides which arrows are clickable, swaps the displayed CG
 * through CGShowManager and unlocks segment buttons from CGShowManager's current CGState.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class CGShowPageView : PageViewBase
{
    private DSGameButton LeftBtn;
    private DSGameButton RightBtn;
    private DSGameButton HideBtn;
    private DSGameButton ShowBtn;
    private DSGameButton EnterBtn;

    private LangClickDSButton SwitchAniBtn;
    private LangClickDSButton AFSwitchAniBtn;

    private DSGameButton JTBtn;
    private DSGameButton CYBtn;
    private DSGameButton LTBtn;
    private DSGameButton GCBtn;
    private DSGameButton YTBtn;

    private DSGameButton ResetPlayBtn;

    Image CGStaticImage;
    Image CGBgImage;
    private SkeletonGraphic m_SkeletonGraphic;

    private Transform BG;

    public Transform RightTrans;
    public Transform DownTrans;
    public Transform RightPoint;
    public Transform DownPoint;
    public Transform ORightPoint;
    public Transform ODownPoint;

    private StageManager m_StageManager;

    /// <summary>
    /// Copied from CGShowManager on every refresh and reset to ALLAnimaiton by GCBtn; read by
    /// ClickedCheckLockBtn.
    /// </summary>
    CGState PageCGSate = CGState.ALLAnimaiton;

    public override void Init(params object[] option)
    {
        base.Init(option);
        LeftBtn = gameObject.transform.Find("Point/Down/LeftBtn").GetComponent<DSGameButton>();
        RightBtn = gameObject.transform.Find("Point/Down/RightBtn").GetComponent<DSGameButton>();
        SwitchAniBtn = gameObject.transform.Find("Point/Down/SwitchAniBtn").GetComponent<LangClickDSButton>();
        AFSwitchAniBtn = gameObject.transform.Find("Point/Down/AFSwitchAniBtn").GetComponent<LangClickDSButton>();
        BG = gameObject.transform.Find("CGPoint/CGImage");
        ShowBtn = gameObject.transform.Find("ShowBtn").GetComponent < DSGameButton >();
        HideBtn = gameObject.transform.Find("Point/Right/HideBtn").GetComponent < DSGameButton >();
        EnterBtn = gameObject.transform.Find("Point/Right/EnterBtn").GetComponent<DSGameButton>();
        JTBtn = gameObject.transform.Find("Point/Right/JTBtn").GetComponent<DSGameButton>();
        CYBtn = gameObject.transform.Find("Point/Right/CYBtn").GetComponent < DSGameButton >();
        LTBtn = gameObject.transform.Find("Point/Right/LTBtn").GetComponent<DSGameButton>();
        YTBtn = gameObject.transform.Find("Point/Right/YTBtn").GetComponent<DSGameButton>();
        GCBtn = gameObject.transform.Find("Point/Right/GCBtn").GetComponent < DSGameButton >();

        m_SkeletonGraphic = gameObject.transform.Find("CGPoint/CGImage/SP").GetComponent<SkeletonGraphic>();
        CGBgImage = gameObject.transform.Find("CGPoint/CGImage/CGBgImage").GetComponent<Image>();
        CGStaticImage = gameObject.transform.Find("CGPoint/CGImage/CGStaticImage").GetComponent<Image>();

        ResetPlayBtn = transform.Find("Point/Down/RestPlayBtn").GetComponent<DSGameButton>();

        m_StageManager = Singletone<StageManager>.Instance;
    }
    public override void OpenPage()
    {
        base.OpenPage();
        // SetCGStage runs before anything reads CG_Stage, since the music name on the next line
        // comes from it.
        m_StageManager.SetCGStage();
        PlayBGM(m_StageManager.CG_Stage.stage_Data.SoundName);
        LeftAndRight();
        this.CGShow();
        OtherBtn();

    }

    private void LeftAndRight()
    {
        // Moves to CG_Stage.BackStage. If that stage's state is UnlockUI, the gallery is left and
        // a scene is loaded; otherwise only the displayed CG changes.
        RightBtn.AddEvent(() =>
        {
            // Any running CG voice or sound is cut before switching, so it does not carry into the
            // next scene.
            Singletone<AudioManager>.Instance.InterruptCGSound();
            if (m_StageManager.CG_Stage.BackStage.StageStateType == StageStateType.UnlockUI)
            {
                // The music named by the next stage's CG animation starts before its scene loads.
                PlayBGM(m_StageManager.CG_Stage.BackStage.CGShow.cGAnimation_Data.CGName);

                if (Singletone<SaveLoad>.Instance.CurrentSaveObject.ISSpecial == 0)
                {
                    // When the save's ISSpecial is 0, stage IDs 12 and 13 go to the "SpecialGame"
                    // scene instead of the next stage's own scene. The event is sent before
                    // return, so it is still sent once on this path.
                    if (m_StageManager.CG_Stage.StageID == 12 || m_StageManager.CG_Stage.StageID == 13)
                    {
                        Log.Info("进入隐藏关");
                        VeltaVan.SceenManager.Instance.LoadingScene("SpecialGame");
                        EventManager.SendEvent("CGShowPageView");
                        return;
                    }

                }

                VeltaVan.SceenManager.Instance.LoadingScene(m_StageManager.CG_Stage.BackStage.stage_Data.Name);
               
            }
            else
            {
                Log.Info("换CG了");
                // Stays in the gallery; CG_Stage becomes whatever GetBackStage returns, and the
                // event below follows.
                m_StageManager.CG_Stage = Singletone<StageManager>.Instance.GetBackStage(m_StageManager.CG_Stage);
            }
           


            EventManager.SendEvent("CGShowPageView");
        });

        //向前
        LeftBtn.AddEvent(() => {
            Singletone<AudioManager>.Instance.InterruptCGSound();
            Log.Info("换CG了");

            // No bounds check here; the button is only clickable when OnRefreshUI found a
            // ForwardStage.
            m_StageManager.CG_Stage = m_StageManager.GetForwardStage(m_StageManager.CG_Stage);

            EventManager.SendEvent("CGShowPageView");
        });
    }

    private void CGShow()
    {
        
        //CG表演
        JTBtn.AddEvent(() =>
        {
            // Only this segment button interrupts CG sound before playing.
            Singletone<AudioManager>.Instance.InterruptCGSound();
            Singletone<CGShowManager>.Instance.PlayCG(CGState.CGJT);
        });

        //CG表演
        CYBtn.AddEvent(() =>
        {
            Singletone<CGShowManager>.Instance.PlayCG(CGState.CGCY);

        });
        //CG表演
        LTBtn.AddEvent(() =>
        {
            Singletone<CGShowManager>.Instance.PlayCG(CGState.CGLT);

        });
        //CG表演
        YTBtn.AddEvent(() =>
        {
            Singletone<CGShowManager>.Instance.PlayCG(CGState.CGYT);

        });
        //CG表演
        GCBtn.AddEvent(() =>
        {
            Singletone<CGShowManager>.Instance.PlayCG(CGState.ALLAnimaiton);
            // GC plays the full animation and also puts the local state back to ALLAnimaiton.
            PageCGSate = CGState.ALLAnimaiton;

        });


        //已开启CG表演
        SwitchAniBtn.AddEvent(() =>
        {
            // Both switch buttons share this handler. OnRefreshUI is called with no arguments, so
            // index stays 0 and ShowCG runs again after the lock.
            Singletone<CGShowManager>.Instance.LockCurrentCGshowState();
            OnRefreshUI();

        },this);


        //已开启CG表演
        AFSwitchAniBtn.AddEvent(() =>
        {
            Singletone<CGShowManager>.Instance.LockCurrentCGshowState();
            OnRefreshUI();

        },this);

        //重置游玩
        ResetPlayBtn.AddEvent(() => {
            // Replays the stage currently shown by loading its scene by name, passing false as the
            // second argument.
            VeltaVan.SceenManager.Instance.LoadingScene(m_StageManager.CG_Stage.stage_Data.Name,false);
        });

    }

    #region 展示界面
    private void OtherBtn()
    {

        // The bars start visible, so the show button is switched off until Hide runs.
        ShowBtn.enabled = false;

        HideBtn.AddEvent(() =>
        {

            Hide();

        });

        ShowBtn.AddEvent(() => {
            Show();
        });

    }






    private void Hide()
    {

        // Both bars tween to their hidden anchor points over 0.1 seconds; ShowBtn is switched on
        // so one click can restore them.
        RightTrans.DOMove(RightPoint.position, 0.1f);
        DownTrans.DOMove(DownPoint.position, 0.1f);
        ShowBtn.enabled = true;
    }

    private void Show()
    {
        // Returns the bars to the ORightPoint/ODownPoint anchors and switches ShowBtn off again.
        RightTrans.DOMove(ORightPoint.position, 0.1f);
        DownTrans.DOMove(ODownPoint.position, 0.1f);
        ShowBtn.enabled = false;
    }

    #endregion
    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        int index = 0;
        if (option.Length >= 1)
        {
            // option[0] must be a boxed int; a value of -100 means refresh without replaying the
            // CG.
            index =(int)option[0];
     
        }
      
        // Both arrows are reset to clickable first; the checks below only ever disable them.
        SetButton(RightBtn, true);
        SetButton(LeftBtn, true);
     
        // For a stage below UnlockUI that has a forward stage, SetMaxCG_Stage is called before the
        // CG is chosen, so ChageCG reads CG_Stage after that call.
        if (m_StageManager.CG_Stage.StageStateType < StageStateType.UnlockUI&&m_StageManager.CG_Stage.ForwardStage!=null)
        {
            m_StageManager.SetMaxCG_Stage();
        }

        // Swaps the skeleton and both images to the CG identified by the stage's TalkEventID.
        Singletone<CGShowManager>.Instance.ChageCG(m_StageManager.CG_Stage.TalkEventID, m_SkeletonGraphic, CGStaticImage, CGBgImage);

        // The right arrow stays off until this CG's talk reaches TalkFinish, and also when there
        // is no following stage.
        if (m_StageManager.CG_Stage.CGShow.m_cGState < CGState.TalkFinish ||m_StageManager.CG_Stage.BackStage==null)
        {
            SetButton(RightBtn, false);
        }
        // With no ForwardStage this is the first scene, so the left arrow is disabled.
        if (m_StageManager.CG_Stage.ForwardStage == null)
        {
            SetButton(LeftBtn, false);
        }

        PageCGSate = Singletone<CGShowManager>.Instance.GetCurrentState();
        CheckLockBtn();
        //当是刷新CG界面时，不进行CG的表演
        if (index!=-100)
        {
           Singletone<CGShowManager>.Instance.ShowCG();
        }


    }

    /// <summary>
    /// Sets both interactable and the Image's raycastTarget, so a disabled button is greyed out and
    /// also no longer catches clicks. The button must carry an Image component.
    /// </summary>
    public void SetButton(Button bt, bool value)
    {
       bt.interactable= value;//按钮点击
       bt.GetComponent<Image>().raycastTarget = value;//UI点击
    }

    /// <summary>
    /// 判定按钮开启的条件
    /// </summary>
    private void CheckLockBtn()
    {

        CYBtn.enabled = false;
        LTBtn.enabled = false;
        YTBtn.enabled = false;
        GCBtn.enabled = false;
        SwitchAniBtn.enabled = false;
        AFSwitchAniBtn.enabled = false;

        if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGJT)
        {
            SwitchAniBtn.enabled = true;
        }
        else if(Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGCY)
        {
            AFSwitchAniBtn.enabled = true;
            CYBtn.enabled = true;
        }
        else if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGLT)
        {
            AFSwitchAniBtn.enabled = true;
            CYBtn.enabled = true;
            LTBtn.enabled = true;
        }
        else 
        {
            CYBtn.enabled = true;
            LTBtn.enabled = true;
            YTBtn.enabled = true;
            GCBtn.enabled = true;
        }
    }
    /// <summary>
    /// 判定按钮开启的条件
    /// </summary>
    private void ClickedCheckLockBtn()
    {


        SwitchAniBtn.enabled = false;
        AFSwitchAniBtn.enabled = false;


        if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGJT&&PageCGSate==CGState.CGJT)
        {
            SwitchAniBtn.enabled = true;
           
        }
        else if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGCY && PageCGSate == CGState.CGCY)
        {
            AFSwitchAniBtn.enabled = true;
           
        }
        else if (Singletone<CGShowManager>.Instance.GetCurrentState() <= CGState.CGLT &&PageCGSate== CGState.CGLT)
        {
            AFSwitchAniBtn.enabled = true;
        }
    }

    public override void ClosePage()
    {
        base.ClosePage();
        // Leaving the gallery stops any CG sound still playing.
        Singletone<AudioManager>.Instance.InterruptCGSound();
    }

    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        // Escape on this page maps to CGGoSetting.
        keyUIEvent.key_UI_UIType = Key_UI_UIType.CGGoSetting;
        keyUIEventList.Add(keyUIEvent);
    }


    #region CG界面鼠标缩放

    /// <summary>
    /// Zoom changes BG's scale by 10 units per second on every axis; at 60 fps that is about 0.167
    /// per frame. The zoom-in cap tests the vector magnitude, which is about 1.73 times x for a
    /// uniform scale. Growth therefore stops once x passes about 5.77, and one last step can
    /// overshoot it.
    /// </summary>
    private void Update()
    {
        if (Input.GetAxis("Mouse ScrollWheel")>0)//放大
        {
            if (BG.localScale.magnitude<=10)
            {
                BG.localScale += new Vector3((Time.deltaTime * 10), (Time.deltaTime * 10), (Time.deltaTime * 10));
            }
            
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0)//缩小
        {
            // Zooming out shrinks only while x is above 1, then snaps back to exactly 1. A step
            // that would go below 1 is clamped the same frame.
            if (BG.localScale.x>1)
            {
                BG.localScale -= new Vector3((Time.deltaTime * 10), (Time.deltaTime * 10), (Time.deltaTime * 10));
            }
            if (BG.localScale.x <= 1)
            {
                BG.localScale = new Vector3(1, 1, 1);
            }

        }
    }

    #endregion
}
