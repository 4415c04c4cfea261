/*
 * Connects the page control to a message box view. InitPageControl casts the view to
 * MessagePageView, throwing if it is another type, and OpenMessageBox fills in the box and wires
 * its buttons, so Init must come first.
 */
using System;
using UnityEngine;

public class MessagePageControl : PageControlBase
{
    MessagePageView M_MessagePageView;
    public override void InitPageControl(PageViewBase pageViewBase)
    {
        base.InitPageControl(pageViewBase);
        M_MessagePageView = (MessagePageView)pageViewBase;

    }
    public void OpenMessageBox(MessageBoxType _MessageBoxType, int TitleID, int ContentID, Action OKAction = null, Action CancelAction = null)
    {
        M_MessagePageView.AddEevnet(_MessageBoxType, TitleID, ContentID, OKAction, CancelAction);
        M_MessagePageView.OpenMessage();
    }
   
}
