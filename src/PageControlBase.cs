/*
 * Drives a page view through its lifecycle and the shared black overlay fade. Open snaps the
 * overlay to black, activates and raises the view, opens it, sends its refresh event, then fades
 * the overlay out. Close closes the view, tweens the overlay toward black and deactivates the view
 * in the tween callback. InitPageControl must run first, since every other method uses the stored
 * view.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PageControlBase
{
    protected PageViewBase PageViewBase;

    //初始化這個UI
    public virtual void InitPageControl(PageViewBase pageViewBase)
    {
        PageViewBase = pageViewBase;

        this.PageViewBase.Init();
    }
    /// <summary>
    /// 開啟UI
    /// </summary>
    /// <param name="OpenAction">event</param>
    public virtual void Open(Action OpenAction,params object[] options)
    {
        //  黑幕
        Singletone<UIManager>.Instance.EffectImage.color = new Color(0, 0, 0, 1);

        // Activation, OpenPage and SendEvent run in this order: OpenPage registers OnRefreshUI
        // under the view's type name, so the options sent next reach it.
        PageViewBase.gameObject.SetActive(true);
        //設置在同一個Canvas 先後順序
        PageViewBase.gameObject.transform.SetAsLastSibling();
        //開啟頁面
        this.PageViewBase.OpenPage();
        //啟動動畫（目前尚未使用）
        this.PageViewBase.OnEnterAnimationStart();
        //啟動動畫（目前尚未使用）
        this.PageViewBase.OnEnterAnimationComplete();

        //事件註冊
        EventManager.SendEvent(PageViewBase.GetType().Name, options);
        //回事件
        if (OpenAction != null)
        {
            OpenAction();
        }
        //漸開
        Singletone<UIManager>.Instance.EffectImage.DOColor(new Color(0, 0, 0, 0), 0.5f).OnComplete(delegate
        {
        });
    }
    /// <summary>
    /// 關閉額UI
    /// </summary>
    /// <param name="CloseAction">event</param>
    public virtual void Close(Action CloseAction)
    {
        //關閉啟動動畫（目前尚未使用）
        this.PageViewBase.OnExitAnimationStart();
        //關閉啟動動畫（目前尚未使用)
        this.PageViewBase.OnExitAniamtionComplete();
        //關閉頁面
        this.PageViewBase.ClosePage();
        //漸關
        Singletone<UIManager>.Instance.EffectImage.DOColor(new Color(0, 0, 0, 1), 0.1f).OnComplete(delegate
        {
            // The view is deactivated only when the 0.1 s tween completes, and CloseAction runs
            // after that.
            if (this.PageViewBase != null)
            {
                this.PageViewBase.gameObject.SetActive(false);
            }

            if (CloseAction != null)
            {
                CloseAction();
            }
        });
    }

    /// <summary>
    /// 關閉所有頁面
    /// </summary>
    public virtual void CloseAllPage()
    {
        // Closes without any fade, and skips views that are already inactive.
        if (PageViewBase.gameObject.activeSelf)
        {           
            this.PageViewBase.OnExitAnimationStart();
            this.PageViewBase.OnExitAniamtionComplete();
            this.PageViewBase.ClosePage();
            PageViewBase.gameObject.SetActive(false);
        }

    }

    ~PageControlBase()
    {
    }
}
