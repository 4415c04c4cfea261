/*
 * Shows a confirmation box with one or two buttons. Init finds the three buttons and two labels
 * and disables the button components. AddEevnet enables the buttons for the box type, sets the
 * label keys and stores the OK and cancel actions, and OpenMessage then attaches click listeners.
 * ClosePage removes those listeners and clears UIManager's IsMessageing flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 消息框界面
/// </summary>
public class MessagePageView : PageViewBase
{
    Label Tittle;
    Label Content;

    DSGameButton LeftBtn;
    DSGameButton RightBtn;
    DSGameButton MiddleBtn;
    List<DSGameButton> MessageBtnList = new List<DSGameButton>();
    Action Ok;
    Action Cancel;
    public override void Init( params object[] option)
    {
        base.Init(option);
        LeftBtn = transform.Find("LeftBtn").GetComponent<DSGameButton>();
        RightBtn = transform.Find("RightBtn").GetComponent<DSGameButton>();
        MiddleBtn = transform.Find("MiddleBtn").GetComponent<DSGameButton>();
        MessageBtnList.Add(LeftBtn);
        MessageBtnList.Add(RightBtn);
        MessageBtnList.Add(MiddleBtn);
        Tittle = transform.Find("MegTittle").GetComponent<Label>();
        Content = transform.Find("MegContent").GetComponent<Label>();

        MiddleBtn.enabled = false;
        LeftBtn.enabled = false;
        RightBtn.enabled = false;
    }

    /// <summary>
    /// Left empty; the content is set through AddEevnet and OpenMessage instead.
    /// </summary>
    public override void OpenPage()
    {
        
    }
    /// <summary>
    /// Single enables only the middle button, which runs the OK action. Double enables the left
    /// button for OK and the right button for cancel.
    /// </summary>
    public void AddEevnet(MessageBoxType _MessageBoxType, int TitleID, int ContentID, Action OKAction = null, Action CancelAction = null)
    {
        if (_MessageBoxType == MessageBoxType.Single)
        {
            Ok += OKAction;
            MiddleBtn.enabled = true;
        }
        else if (_MessageBoxType == MessageBoxType.Double)
        {
            LeftBtn.enabled = true;
            RightBtn.enabled = true;
            Ok += OKAction;
            Cancel += Cancel;
            Cancel += CancelAction;
        }
        Tittle.Key = TitleID;
        Content.Key = ContentID;
    }
    /// <summary>
    /// Each button first destroys the message layer window and then runs its action, so the box is
    /// gone before the action opens anything else. The listeners read Ok and Cancel at click time,
    /// so AddEevnet must have stored them by then.
    /// </summary>
    public void OpenMessage()
    {
        LeftBtn.onClick.AddListener(() =>
        {
            Singletone<UIManager>.Instance.DestoryWindowForName(UILayer.MessageLevel);
            if (Ok != null)
            {
                Ok();
            }
        });
        RightBtn.onClick.AddListener(() =>
        {
            Singletone<UIManager>.Instance.DestoryWindowForName(UILayer.MessageLevel);
            if (Cancel != null)
            {
                Cancel();
            }
        });
        MiddleBtn.onClick.AddListener
            (() =>
            {
                Singletone<UIManager>.Instance.DestoryWindowForName(UILayer.MessageLevel);
                if (Ok != null)
                {
                    Ok();
                }
            }
        );
    }
    public override void ClosePage()
    {
        if (Singletone<UIManager>.Instance != null)
        {
            Singletone<UIManager>.Instance.RelaseDynamicWidget(this);
        }
        // Removing the listeners keeps the next OpenMessage from stacking a second set on each
        // button.
        for (int i = 0; i < MessageBtnList.Count; i++)
        {
            MessageBtnList[i].onClick.RemoveAllListeners();
        }
        Singletone<UIManager>.Instance.IsMessageing = false;
    }
}
