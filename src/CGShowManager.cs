/*
 * Builds one CGShow per CG data row, each holding five CGAniamtionPlay entries keyed by CGState,
 * one per unlock stage. The CGJT stage shows a static image; the others play a Spine animation
 * with a matching CG sound. CGShowManager.Init loads the assets of every CG up front, and
 * InitPlayerCG restores each show's stage from the save. ChageCG binds the shared UI components to
 * one show and makes it current; ShowCG, PlayCG, the stage advance and the interrupt all act on
 * that current show and throw if none was chosen. Advancing the final stage marks the current
 * stage passed and autosaves.
 */
using VeltaVan;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays one stage of a CG. Both InitComponent and InitMaterial must have run before PlayAnimation.
/// </summary>
public class CGAniamtionPlay
{
    public int ID;
    //动画资源
    public SkeletonGraphic m_SkeletonGraphic;

    public Image m_StaticImage;

    public Image m_Bg_Image;

    public string CGName;

    /// <summary>
    /// Intro animation played once before the loop; its name is the loop name plus the CGSpineOrder
    /// suffix.
    /// </summary>
    private string m_OrderAnimation;

    private string m_LoopAnimation;

    private string OrderSound { get; set; }

    private string LoopSound;

    private Sprite m_Sprite_BG;

    private Sprite m_Sprite_StateImage;

    public void InitComponent(SkeletonGraphic skeletonGraphic, Image staticImage, Image bg_Image)
    {
        m_SkeletonGraphic = skeletonGraphic;
        m_StaticImage = staticImage;
        m_Bg_Image = bg_Image;
    }

    /// <summary>
    /// 调用之前，先获取组件，
    /// </summary>
    public void InitMaterial(string cgName, string loopAnimation, string orderAnimation, Sprite sprite_BG, Sprite sprite_StateImage)
    {
        CGName = cgName;
        m_LoopAnimation = loopAnimation;
        m_OrderAnimation = orderAnimation;
        m_Sprite_BG = sprite_BG;
        m_Sprite_StateImage = sprite_StateImage;
    }

    public void InitAniAudio(string loopSound)
    {
        // Example: loop sound "X" gives intro sound "X_CGSpineOrder".
        OrderSound = loopSound + ResourcePath.CGSpineOrder;
        LoopSound = loopSound;
    }

    public void PlayAnimation()
    {
        //播放静态原画
        if (m_Sprite_StateImage != null)
        {
            // A stage with a static sprite shows only the image; the sprite itself was assigned
            // earlier by CGShow.RefreshData.
            m_StaticImage.enabled = true;
            m_Bg_Image.enabled = false;
            m_SkeletonGraphic.enabled = false;
        }
        //播放动画
        else
        {
            m_StaticImage.enabled = false;
            m_Bg_Image.enabled = true;
            m_SkeletonGraphic.enabled = true;

            // The intro path runs only when the skeleton actually contains the intro animation;
            // otherwise the loop plays alone.
            if (m_SkeletonGraphic.SkeletonData.Animations.Exists(p => p.Name == m_OrderAnimation))
            {
                // The returned float is the wait before the loop sound starts; if it is 0 or less,
                // AddDely ignores it and this path never starts the loop sound.
                float delaytime = Singletone<AudioManager>.Instance.PlayCGSoundForOrder(CGName, OrderSound);
                PlayDelyLoop(delaytime);
                Singletone<AudioManager>.Instance.EASound(CGName, OrderSound);
                // The loop is queued behind the intro on track 0 with delay 0, so it starts as the
                // intro ends. Complete fires on the intro's end and on each loop pass of the
                // looping entry.
                m_SkeletonGraphic.AnimationState.SetAnimation(0, m_OrderAnimation, false).Complete += CGShow_Complete;
                m_SkeletonGraphic.AnimationState.AddAnimation(0, m_LoopAnimation, true, 0).Complete += CGShow_Complete;
            }
            else
            {
                // Without an intro, the loop sound starts at once and no delay is scheduled.
                Singletone<AudioManager>.Instance.PlayCGSound(CGName, LoopSound);
                Singletone<AudioManager>.Instance.EASound(CGName, LoopSound);
                m_SkeletonGraphic.AnimationState.SetAnimation(0, m_LoopAnimation, true).Complete += CGShow_Complete;
            }
        }
    }

    IEnumerator PlayLoop(float time)
    {
        yield return new WaitForSeconds(time);
        Singletone<AudioManager>.Instance.PlayCGSound(CGName, LoopSound, true);
    }

    private void PlayDelyLoop(float time)
    {
        // Scheduled through TimeManager under the LoopSound ID so InterruptPlayLoop can cancel it.
        // Stages sharing a sound name share that one slot.
        Singletone<TimeManager>.Instance.AddDely(LoopSound, () =>
        {
            Singletone<AudioManager>.Instance.PlayCGSound(CGName, LoopSound, true);
        }, time);
    }

    public void InterruptPlayLoop()
    {
        // Only cancels a loop sound that has not started yet; for CGJT, LoopSound is null and
        // StopDaly ignores it.
        Singletone<TimeManager>.Instance.StopDaly(LoopSound);
    }

    private void CGShow_Complete(Spine.TrackEntry trackEntry)
    {
        Singletone<AudioManager>.Instance.EASound(CGName, LoopSound, false);
    }
}

/// <summary>
/// One CG: its data row, its five stages, the assets loaded for it and its current unlock stage.
/// </summary>
public class CGShow
{
    public int ID;

    public int talkEventID;

    public CGAnimation_Data cGAnimation_Data;
    /// <summary>
    /// InitCGInfo fills all five states; RefreshObject and the manager index these keys directly,
    /// so InitCGInfo must run first.
    /// </summary>
    public Dictionary<CGState, CGAniamtionPlay> CGAnimationPlayDic = new Dictionary<CGState, CGAniamtionPlay>();

    //动画资源
    public SkeletonGraphic m_SkeletonGraphic;

    public Image m_StaticImage;

    public Image m_Bg_Image;

    private SkeletonDataAsset m_skeletonDataAsset;

    private Sprite m_Sprite_BG;

    private Sprite m_Sprite_StateImage;

    /// <summary>
    /// Stages advance in CGState's numeric order, from CGJT up to ALLAnimaiton.
    /// </summary>
    public CGState m_cGState = CGState.CGJT;

    public void RefreshObject(SkeletonGraphic skeletonGraphic, Image StaticImage, Image BgImage)
    {
        m_SkeletonGraphic = skeletonGraphic;
        m_StaticImage = StaticImage;
        m_Bg_Image = BgImage;
        // Every stage gets the same three components, so only one stage can be on screen at a
        // time.
        CGAnimationPlayDic[CGState.CGJT].InitComponent(skeletonGraphic, StaticImage, BgImage);
        CGAnimationPlayDic[CGState.CGLT].InitComponent(skeletonGraphic, StaticImage, BgImage);
        CGAnimationPlayDic[CGState.CGCY].InitComponent(skeletonGraphic, StaticImage, BgImage);
        CGAnimationPlayDic[CGState.CGYT].InitComponent(skeletonGraphic, StaticImage, BgImage);

        CGAnimationPlayDic[CGState.ALLAnimaiton].InitComponent(skeletonGraphic, StaticImage, BgImage);
    }

    public void RefreshData()
    {
        // RefreshData writes into the components bound by RefreshObject, so RefreshObject must run
        // first; Initialize(true) rebuilds the skeleton from the newly assigned data.
        m_StaticImage.overrideSprite = m_Sprite_StateImage;
        m_SkeletonGraphic.skeletonDataAsset = m_skeletonDataAsset;
        m_SkeletonGraphic.Initialize(true);
        m_Bg_Image.overrideSprite = m_Sprite_BG;
    }

    public void InitCGInfo()
    {
        m_Sprite_StateImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, cGAnimation_Data.CG1Ani_Name_JT);
        // For a CG named N this loads Spines/N/N_SkeletonData.asset.
        m_skeletonDataAsset = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGAnimation(cGAnimation_Data.CGName + "/", cGAnimation_Data.CGName + ResourcePath.CGSpine);
        // The skeleton data is parsed here, during Init, instead of at first display.
        m_skeletonDataAsset.GetSkeletonData(true);
        m_Sprite_BG = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGBGImage(cGAnimation_Data.CGName + "/", cGAnimation_Data.CG_BG_Name);
        // Add throws if InitCGInfo runs twice on one show; the manager always builds fresh shows.
        CGAnimationPlayDic.Add(CGState.CGJT, new CGAniamtionPlay());
        CGAnimationPlayDic.Add(CGState.CGCY, new CGAniamtionPlay());
        CGAnimationPlayDic.Add(CGState.CGLT, new CGAniamtionPlay());
        CGAnimationPlayDic.Add(CGState.CGYT, new CGAniamtionPlay());
        CGAnimationPlayDic.Add(CGState.ALLAnimaiton, new CGAniamtionPlay());

        // CGJT gets only the static sprite and no sounds, so its PlayAnimation takes the image
        // branch and its interrupt does nothing.
        CGAnimationPlayDic[CGState.CGJT].InitMaterial(null, null, null, null, m_Sprite_StateImage);
        // The intro animation name is the loop name plus the CGSpineOrder suffix.
        CGAnimationPlayDic[CGState.CGCY].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG2Ani_Name_CY, cGAnimation_Data.CG2Ani_Name_CY + ResourcePath.CGSpineOrder, m_Sprite_BG, null);
        CGAnimationPlayDic[CGState.CGCY].InitAniAudio(cGAnimation_Data.CG_Sound_CY);


        CGAnimationPlayDic[CGState.CGLT].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG3Ani_Name_LT, cGAnimation_Data.CG3Ani_Name_LT + ResourcePath.CGSpineOrder, m_Sprite_BG, null);
        CGAnimationPlayDic[CGState.CGLT].InitAniAudio(cGAnimation_Data.CG_Sound_LT);

        CGAnimationPlayDic[CGState.CGYT].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG4Ani_Name_YT, cGAnimation_Data.CG4Ani_Name_YT + ResourcePath.CGSpineOrder, m_Sprite_BG, null);
        CGAnimationPlayDic[CGState.CGYT].InitAniAudio(cGAnimation_Data.CG_Sound_YT);

        CGAnimationPlayDic[CGState.ALLAnimaiton].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG6Ani_Name_ALL, cGAnimation_Data.CG6Ani_Name_ALL + ResourcePath.CGSpineOrder, m_Sprite_BG, null);
        CGAnimationPlayDic[CGState.ALLAnimaiton].InitAniAudio(cGAnimation_Data.CG_Sound_ALL);
    }

    private void AddGCAnimationNodeData(CGState state, string cgName, string loopAnimation, string orderAnimation, Sprite sprite_BG, Sprite sprite_StateImage)
    {
        CGAniamtionPlay CGAP = new CGAniamtionPlay();
        CGAP.InitMaterial(cgName, loopAnimation, orderAnimation, sprite_BG, sprite_StateImage);
        CGAnimationPlayDic.Add(state, CGAP);
    }

    public void ChangeCurrentCGshowState()
    {
        // Once at ALLAnimaiton the state stays there, so each further call replays that stage and
        // repeats the pass-and-save step.
        if (m_cGState < CGState.ALLAnimaiton)
        {
            m_cGState = m_cGState + 1;
        }
        CGAnimationPlayDic[m_cGState].PlayAnimation();
        //完成一个CG 适配 保存节点状态 自动保存
        if (m_cGState >= CGState.ALLAnimaiton)
        {
            // Marks the stage currently held by StageManager as passed, refreshes it and writes an
            // autosave.
            Singletone<StageManager>.Instance.CureentStage.ChageStageState(StageStateType.Pass);
            Singletone<StageManager>.Instance.UpdateStageForGame();
            Singletone<SaveWrite>.Instance.AutoSave();
        }
    }
}

public class CGShowManager : Singletone<CGShowManager>
{
    [NonSerialized]
    private List<CGAnimation_Data> cGAnimation_DataList = new List<CGAnimation_Data>();

    public List<CGShow> cGShows = new List<CGShow>();

    private CGShow m_CurrentCGShow;

    public void ResetCGShow()
    {
        if (m_CurrentCGShow != null)
        {
            // Rewinds only the current show in memory; nothing is saved here.
            m_CurrentCGShow.m_cGState = CGState.CGJT;
        }
    }

    /// <summary>
    /// 初始化资源
    /// </summary>
    public void Init()
    {
        cGShows.Clear();
        // Reloads every CG row and rebuilds the shows, reloading all their assets each time Init
        // runs.
        cGAnimation_DataList = DataToObject<CGAnimation_Data>.GetDataAllList();

        for (int i = 0; i < cGAnimation_DataList.Count; i++)
        {
            CGShow CS = new CGShow();
            CS.cGAnimation_Data = cGAnimation_DataList[i];
            CS.ID = cGAnimation_DataList[i].ID;
            CS.talkEventID = cGAnimation_DataList[i].TalkEventID;
            CS.InitCGInfo();
            cGShows.Add(CS);
        }
    }

    public void InitPlayerCG()
    {
        // An empty save list puts every show back at CGJT.
        if (Singletone<SaveLoad>.Instance.CurrentSaveObject.cGInforList.Count <= 0)
        {
            for (int i = 0; i < cGShows.Count; i++)
            {
                cGShows[i].m_cGState = CGState.CGJT;
            }
        }
        else
        {
            for (int i = 0; i < cGShows.Count; i++)
            {
                CGShow CS = cGShows[i];
                // Saves match shows by talk event ID; CGStep is cast straight to CGState, and
                // shows with no saved entry keep their current stage.
                CGInfor CG = Singletone<SaveLoad>.Instance.CurrentSaveObject.cGInforList.Find(p => p.talkevent == CS.talkEventID);
                if (CG != null)
                {
                    CS.m_cGState = (CGState)CG.CGStep;
                }
            }
        }
    }

    public void ChageCG(int TalkEventID, SkeletonGraphic CGSP, Image STImage, Image Bg_Image)
    {
        Singletone<AudioManager>.Instance.PlaySound("jiemianqiehuan");
        // Find returns null for an unknown talk event, and the next line then throws.
        CGShow cgshow = cGShows.Find(p => p.talkEventID == TalkEventID);
        cgshow.RefreshObject(CGSP, STImage, Bg_Image);
        cgshow.RefreshData();
        m_CurrentCGShow = cgshow;
        // The background music is the track named after the CG.
        Singletone<AudioManager>.Instance.PlayBGM(m_CurrentCGShow.cGAnimation_Data.CGName);
    }

    public void PlayCG(CGState cGState)
    {
        // Plays the given stage without changing the show's saved stage.
        m_CurrentCGShow.CGAnimationPlayDic[cGState].PlayAnimation();
    }

    public void ShowCG()
    {
        m_CurrentCGShow.CGAnimationPlayDic[m_CurrentCGShow.m_cGState].PlayAnimation();
    }

    public void LockCurrentCGshowState()
    {
        m_CurrentCGShow.ChangeCurrentCGshowState();
    }

    public CGState GetCurrentState()
    {
        return m_CurrentCGShow.m_cGState;
    }

    public void InterruptDalyLoopCGSound()
    {
        // Cancels pending loop-sound starts for all five stages of the current show.
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGJT].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGLT].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGCY].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.CGYT].InterruptPlayLoop();
        m_CurrentCGShow.CGAnimationPlayDic[CGState.ALLAnimaiton].InterruptPlayLoop();
    }
}
