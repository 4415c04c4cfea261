/*
 * Opens a page behind a screen fade. The shared EffectImage is set to opaque black, the page is
 * activated and its open and enter hooks run at once, and the page's type-named event is sent with
 * the options. The black overlay then fades out over 0.5 seconds before OpenAction runs. Closing
 * runs the exit hooks and deactivates the page with no fade, then calls CloseAction.
 */
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 带入场动画的PageControl
/// </summary>
public class EnterAnimationPageControl : PageControlBase
{
    public override void Open(Action OpenAction, params object[] options)
    {
        //播放当前pageview的进入动画
       Singletone < UIManager >.Instance.EffectImage.color = new Color(0, 0, 0, 1);

        PageViewBase.gameObject.SetActive(true);
        PageViewBase.OpenPage();
        PageViewBase.OnEnterAnimationStart();

        PageViewBase.OnEnterAnimationComplete();
        EventManager.SendEvent(PageViewBase.GetType().Name, options);
        Singletone<UIManager>.Instance.EffectImage.DOColor(new Color(0, 0, 0, 0), 0.5f)
            .OnComplete(() => { 
                if(OpenAction!=null)
                OpenAction();   });
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void Close(Action CloseAction)
    {
        if (PageViewBase != null)
        {
            PageViewBase.OnExitAnimationStart();

                PageViewBase.OnExitAniamtionComplete();
                PageViewBase.ClosePage();
                
                PageViewBase.gameObject.SetActive(false);
        }
        if (CloseAction != null)
        {
            CloseAction();
        }
    }
}
