/*
 * Opens and closes pages with no transition. The EffectImage overlay is made transparent, the page
 * is activated and opened, its type-named event is sent with the options before the enter hooks,
 * and OpenAction runs right away. Closing runs the exit hooks, closes and deactivates the page,
 * then calls CloseAction.
 */
using System;
using UnityEngine;
/// <summary>
/// 无动画展示PageControl
/// 无遮罩
/// </summary>
public class NoAnimationPageControl : PageControlBase
{
    public override void Open(Action OpenAction, params object[] options)
    {
        Singletone<UIManager>.Instance.EffectImage.color = new Color(0, 0, 0, 0);
        PageViewBase.gameObject.SetActive(true);
        PageViewBase.OpenPage();
        EventManager.SendEvent(PageViewBase.GetType().Name, options);

        PageViewBase.OnEnterAnimationStart();
        PageViewBase.OnEnterAnimationComplete();
        if (OpenAction != null)
        {
            OpenAction();
        }
    }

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
