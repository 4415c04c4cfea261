/*
 * Message layer window. Each OpenMessage instantiates a new message page, sets it up with a
 * MessagePageControl and registers it. CloseWindow asks every registered page's control to close
 * all its pages.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MessageWindow : WindowBase
{
    /// <summary>
    /// Every message registers under the fixed key "MessagePageView". Opening a second message
    /// while the first is still in PageDataDic therefore throws ArgumentException from
    /// Dictionary.Add.
    /// </summary>
    public void OpenMessage(MessageBoxType _MessageBoxType, int TitleID, int ContentID, Action OKAction = null, Action CancelAction = null)
    {
        GameObject messagepGO = GameObject.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefab("MessagePageView"));
        var pageView = messagepGO.GetComponent<MessagePageView>();

        messagepGO.transform.SetParent(m_UIRoot,false);
        messagepGO.transform.SetAsLastSibling();

        MessagePageControl pageControl = new MessagePageControl();
        pageControl.InitPageControl(pageView);
        pageControl.OpenMessageBox(_MessageBoxType, TitleID, ContentID, OKAction, CancelAction);

        PageData pageData = new PageData("MessagePageView", pageView, pageControl, true);
        currentPageData = pageData;
        PageDataDic.Add("MessagePageView", pageData);
    }

    public override void CloseWindow()
    {
        foreach (var item in PageDataDic)
        {
            item.Value.PageControlBase.CloseAllPage();
        }
    }
}
