/*
 * Serves as the base for every page view. Init builds the subclass's key shortcuts via SetKeyUI.
 * OpenPage cuts speech and CG audio and registers those shortcuts, plus OnRefreshUI under the
 * runtime type name. ClosePage releases dynamic widgets and undoes both registrations. Because the
 * event name is GetType().Name, a refresh sent for SettingPageView reaches only that subclass's
 * override.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageViewBase : MonoBehaviour
{
       protected List<KeyUIEvent> keyUIEventList=new List<KeyUIEvent>();
    /// <summary>
    /// 　畫面管理的靜態元件
    /// </summary>
    public List<GameObject> widgetControlList;

    #region 生命週期

    //啟動動畫（目前尚未使用）
    public virtual void OnEnterAnimationStart()
    {

    }
    //啟動動畫（目前尚未使用）
    public virtual void OnEnterAnimationComplete()
    {

    }
    //關閉啟動動畫（目前尚未使用）
    public virtual void OnExitAnimationStart()
    {

    }
    //關閉啟動動畫（目前尚未使用)
    public virtual void OnExitAniamtionComplete()
    {

    }
    //開啟頁面
    public virtual void OpenPage()
    {
        Singletone<AudioManager>.Instance.InterruptSpeakSound();

        Singletone<AudioManager>.Instance.InterruptCGSound();

        RegisterUIEvent();
    }

    
    /// <summary>
    /// 釋放事件（目前尚未使用）
    /// </summary>
    protected virtual void OnRelease()
    {

    }
    //關閉頁面
    public virtual void ClosePage()
    {
        // Passes this page to RelaseDynamicWidget; StageSelectPageView loads its stage widgets
        // with LoadDynamicWidget and this page as the first argument.
        if (Singletone<UIManager>.Instance != null)
        {
            Singletone<UIManager>.Instance.RelaseDynamicWidget(this);
        }
        Singletone<KeyUIManager>.Instance.CloseHide();
        UnRegisterUIEvent();
    }
    #endregion
    #region  初始化
    /// <summary>
    /// UI初始化
    /// </summary>
    public virtual void Init(params object[] option)
    {
        SetKeyUI();
    }

    protected virtual void OnRefreshUI(params object[] option)
    {

    }

    #endregion

    
    #region 自動註冊事件

    /// <summary>
    /// Unregisters before registering, so reopening a page does not leave the same shortcuts
    /// registered twice.
    /// </summary>
    private void RegisterUIEvent()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList);

        Singletone<KeyUIManager>.Instance.RegisterEvent(keyUIEventList,gameObject.name);

        EventManager.RegisterEvent(this.GetType().Name, OnRefreshUI);
    }
    private void UnRegisterUIEvent()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList);

        EventManager.UnRgisterEvent(this.GetType().Name, OnRefreshUI);
    }
    public void OnDestroy()
    {
        OnRelease();
    }
    protected virtual void SetKeyUI() {

    }
    #endregion

    /// <summary>
    /// Lock and unlock form a pair. Unlock unregisters before registering again, so calling it
    /// without a prior lock adds no duplicates.
    /// </summary>
    public void LockEventUnRegster()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList);
    }
    public void UnlockEventRegster()
    {
        Singletone<KeyUIManager>.Instance.UnRegisterEvent(keyUIEventList);
        Singletone<KeyUIManager>.Instance.RegisterEvent(keyUIEventList, gameObject.name);
    }

    protected void PlayBGM(string UISoundName)
    {
        // A null or empty name logs a warning and plays nothing.
        if (string.IsNullOrEmpty(UISoundName))
        {
            Log.Warning("This UISound is null reference ");

            return;
        }

        Singletone<AudioManager>.Instance.PlayBGM(UISoundName);
    }
}
