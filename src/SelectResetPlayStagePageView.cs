/*
 * Replay stage-select popup built from ResetPlayStageWidget children. Init collects and
 * initialises them once. Each OpenPage refreshes every widget with the Stage that
 * StageManager.Stage_DataDic holds under the widget's own ID, so each ID must be a key there.
 */
using UnityEngine;

public class SelectResetPlayStagePageView : PageViewBase
{
    /// <summary>
    /// 关闭页面
    /// </summary>
    private DSGameButton CloseBtn;
    private ResetPlayStageWidget[] resetPlayStageWidgetArray;
    public override void Init(params object[] option)
    {
        base.Init(option);
        CloseBtn = transform.Find("CloseBtn").GetComponent<DSGameButton>();
        // GetComponentsInChildren without an argument skips inactive objects, so only widgets
        // active at Init are collected and refreshed.
        resetPlayStageWidgetArray = transform.Find("StageContent").GetComponentsInChildren<ResetPlayStageWidget>();
        for (int i = 0; i < resetPlayStageWidgetArray.Length; i++)
        {
            resetPlayStageWidgetArray[i].Init();
        }
    }


    public override void OpenPage()
    {
        base.OpenPage();
        CloseBtn.AddEvent(() => { Singletone<UIManager>.Instance.ClosePage(null); });
        for (int i = 0; i < resetPlayStageWidgetArray.Length; i++)
        {
            // The widget's ID selects its data, so the widgets' layout order under StageContent
            // does not matter.
            Stage stageData= Singletone<StageManager>.Instance.Stage_DataDic[resetPlayStageWidgetArray[i].ID];
            resetPlayStageWidgetArray[i].Refresh(stageData);
        }

    }



    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        // Escape closes this added page.
        keyUIEvent.key_UI_UIType = Key_UI_UIType.CloseAddPage;
        keyUIEventList.Add(keyUIEvent);
    }




}
