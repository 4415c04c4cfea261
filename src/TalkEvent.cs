/*
 * Turns dialogue data rows into per-event line lists and steps through them on player input.
 * TalkManager.Init creates one TalkEvent for each distinct talk event ID. EnterTalkState opens or
 * adds the talk page, registers an end callback and shows the first line. Each later advance goes
 * through Next_Step_Talk, which waits while a cutscene started by Talk.Play is running, and then
 * into Next_TalkAction, which alternates between showing a line and finishing it. After the last
 * line it closes the talk window and runs the end callback.
 */
using System;
using System.Collections.Generic;
using VeltaVan;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
public class Talk
{
    public Image rightRole;

    public Image leftRole;

    public Image middleRole;

    public Sprite Cg;

    public SkeletonDataAsset CG_SkeletonDataAsset;

    public int RightRoleA;

    public int LeftRoleA;

    public int MiddleRoleA;

    public int CgA;

    public bool isOpenImage;

    public int CurrentNpcName;

    public int ContentText;

    public string Sound;

    public bool Isloop;

    /// <summary>
    /// Copies the name ID, content ID and voice name from a data row. The 0/1 flags become bools,
    /// with any non-zero value read as true.
    /// </summary>
    public Talk(Talk_Data talk_Data)
    {
        CurrentNpcName = talk_Data.Name;
        ContentText = talk_Data.Content;
        Sound = talk_Data.Sound;
        if (talk_Data.IsOpenImage == 0)
        {
            isOpenImage = false;
        }
        else
        {
            isOpenImage = true;
        }
        if(talk_Data.IsLoop==0){
            Isloop=false;
        }else{
            Isloop=true;
        }
    }

    /// <summary>
    /// Marks a cutscene as playing so Next_Step_Talk ignores input, then stops the previous CG
    /// sound, loads this line's skeleton data and plays its play animation once. The Complete
    /// handler clears the flag again.
    /// </summary>
    public void Play(SkeletonGraphic skeletonGraphic){
        Singletone<TalkManager>.Instance.isCGplaying = true;
        Singletone<AudioManager>.Instance.InterruptCGSound();
        skeletonGraphic.skeletonDataAsset=CG_SkeletonDataAsset;
        skeletonGraphic.Initialize(true);
        skeletonGraphic.AnimationState.ClearTracks();
        skeletonGraphic.AnimationState.SetAnimation(0, "play", false);
        skeletonGraphic.AnimationState.Complete += AnimationState_Complete;
    }

    private void AnimationState_Complete(Spine.TrackEntry trackEntry)
    {
        Singletone<TalkManager>.Instance.isCGplaying = false;
    }

}

/// <summary>
/// 类用于管理处理所有的对话数据，播放，对话动画
/// </summary>
public class TalkEvent
{

    public int EventID;

    public List<Talk_Data> talk_DataList = new List<Talk_Data>();

    public List<Talk> talkList = new List<Talk>();

    public Talk CurrentTalk ;

    public List<Image> TalkImageList = new List<Image>();

    public List<SkeletonDataAsset> m_Talk_SkeletonDataAssets = new List<SkeletonDataAsset>();

    public TalkEventAnimator TalkEventAnimator = new TalkEventAnimator();

    private int CurrentTalkCount;

    public TalkEvent(int TID)
    {
        EventID = TID;
        CurrentTalkCount = 0;
        talk_DataList = DataToObject<Talk_Data>.GetDataListForMatch(p=>p.TalkEventID == TID);

        for (int i = 0; i < talk_DataList.Count; i++)
        {
            Talk talk = new Talk(talk_DataList[i]);
            talkList.Add(talk);
        }
        // Needs at least one matching row. TalkManager only builds events for IDs found in the
        // data, so its events have one.
        CurrentTalk = talkList[CurrentTalkCount];
    }

    private System.Action TalkEndCallBack;
    //开始对话方法
    public void Start_TalkAction( System.Action EndTalkAction)
    {
        CurrentTalkCount = 0;
        TalkEndCallBack = EndTalkAction;
    }
    //下一步对话方法
    private bool IsTalking;
    public void Next_TalkAction(System.Action talk_complete_action)
    {
        if(!IsTalking){
            if (CurrentTalkCount >= talkList.Count)
            {
                IsTalking=false;
                Singletone<UIManager>.Instance.DestoryWindowForName(UILayer.TalkLevel);
                if (TalkEndCallBack != null)
                {
                    TalkEndCallBack();
                    
                }
                TalkEndCallBack=null;
                Singletone<AudioManager>.Instance.InterruptSpeakSound();
              
            }
            else
            {
                CurrentTalk = talkList[CurrentTalkCount];
                Singletone<AudioManager>.Instance.PlaySpeak(CurrentTalk.Sound,CurrentTalk.Isloop);
                TalkEventAnimator.PlayTalkAnimation();
                if (talk_complete_action != null)
                {
                    talk_complete_action();
                }
                IsTalking = true;
                CurrentTalkCount++;
                EventManager.SendEvent(EventTypeName.TalkPageView_Event,CurrentTalk,true);
            }
        }else{
            IsTalking=false;
            EventManager.SendEvent(EventTypeName.TalkPageView_Event,CurrentTalk,false);
        }

        Debug.Log(CurrentTalk.ContentText);
    }

    /// <summary>
    /// Clearing IsTalking makes the next Next_TalkAction call advance to a new line instead of
    /// finishing the current one.
    /// </summary>
    public void UIEndTalk()
    {
        IsTalking=false;
    }
}


public class TalkManager : Singletone<TalkManager>
{

    private Dictionary<TalkShow, Animator> TalkShowCompentDic = new Dictionary<TalkShow, Animator>();

    // 全部可能出现的对话事件
    private Dictionary<int, TalkEvent> TalkEventDic = new Dictionary<int, TalkEvent>();

    public SkeletonGraphic m_SkeletonGraphic;

    public bool IsRunTalking = false;

    public TalkEvent CurrentTalkEvent;
    //初始化，初始化所有的对话数据
    public void Init()
    {
        List<Talk_Data> talk_DataList = DataToObject<Talk_Data>.GetDataAllList();
        for (int i = 0; i < talk_DataList.Count; i++)
        {
            // TalkEventDic is not cleared, so a repeated Init only adds IDs it has not seen
            // before.
            if (!TalkEventDic.ContainsKey(talk_DataList[i].TalkEventID))
            {
                TalkEvent talkEvent = new TalkEvent(talk_DataList[i].TalkEventID);
                TalkEventDic.Add(talkEvent.EventID, talkEvent);
            }
        }
    }
    /// <summary>
    /// 进入对话状态
    /// </summary>

    public void EnterTalkState(int TalkEventID,bool IsClosePreOne,System.Action CompleteCallBack)
    {
        if (TalkEventDic.ContainsKey(TalkEventID))
        {
            CurrentTalkEvent = TalkEventDic[TalkEventID];
        }
        else{
            // An unknown ID skips the dialogue and runs the completion callback at once.
            if(CompleteCallBack!=null){
                CompleteCallBack();
            }
            return;
        }

        System.Action showUIfinsih=delegate{
            
        } ;
        // With IsClosePreOne the talk page replaces the open page. Otherwise it is added on top,
        // and the end callback closes it again.
        if(IsClosePreOne){
            Singletone<UIManager>.Instance.OpenTalkPage(showUIfinsih);
        }
        else
        {
            Singletone<UIManager>.Instance.AddTalkPage(showUIfinsih);
        }
            
        CurrentTalkEvent.Start_TalkAction(() =>
        {
            IsRunTalking = false;
            if(!IsClosePreOne){
                 Singletone<UIManager>.Instance.CloseTalkPage();
            }
           
            if (CompleteCallBack != null)
            {
                CompleteCallBack();
            }
        });
        Next_Step_Talk();
    }

    public void GetShowCompent()
    {

    }

    //下一步对话方法
    public void Next_Step_Talk()
    {

        // Input that arrives while a cutscene plays is dropped, not queued.
        if (!isCGplaying)
        {
            CurrentTalkEvent.Next_TalkAction(() => {

            });
        }
    }

    public void Update()
    {
        if (IsRunTalking)
        {
            // Reacts only while dialogue is running and the talk window is the active window; a
            // left click or Space advances.
            if (UIManager.Instance.m_WindowBase is TalkWindow)
            {
                
                if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
                {
                    Next_Step_Talk();
                }
            }
        }
    }
    public void InitTalkPageSpine()
    {
    }

    public bool isCGplaying;

    public void PlayeTalkAnimation(string AniamtionName)
    {
         // Does nothing without a skeleton graphic. Otherwise it replaces whatever is on track 0
         // with the named animation, played once.
         if (m_SkeletonGraphic != null)
            {
                m_SkeletonGraphic.AnimationState.ClearTracks();
                m_SkeletonGraphic.AnimationState.SetAnimation(0, AniamtionName, false);
            }
    }


}
