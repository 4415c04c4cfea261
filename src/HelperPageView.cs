/*
 * Help overlay. It records whether it was refreshed with any arguments, treating that as tutorial
 * mode. On close it tells BattlePageView which guide event to handle and clears GameMain.IsHelper
 * before the base close runs.
 */
using VeltaVan;
using UnityEngine;
using UnityEngine.UI;

public class HelperPageView :PageViewBase
{
    DSGameButton m_ColseButton;
    Image m_Background;
    public bool IsTutorial=false;

    public override void Init(params object[] option)
    {
        base.Init(option);
        m_ColseButton = transform.Find("Content/CloseButton").GetComponent<DSGameButton>();
        m_Background = transform.Find("Background").GetComponent<Image>();
    }


    public override void OpenPage()
    {
        base.OpenPage();
        // Clearing listeners first keeps a single close handler however often the page is opened.
        m_ColseButton.onClick.RemoveAllListeners();
        m_ColseButton.onClick.AddListener(OnClickCloseButton);
    }

    protected override void OnRefreshUI(params object[] option)
    {
        // Only the argument count matters: any argument means tutorial mode, and its value is
        // never read.
        if (option.Length==0)
        {
            IsTutorial = false;
        }
        else
        {
            IsTutorial = true;
        }
        
    }
    public void OnClickCloseButton()
    {
        //页面关闭， 那么调用uimanager的关闭页面功能。

        Singletone<UIManager>.Instance.ClosePage(null);


    }
    public override void ClosePage()
    {
        // Tutorial mode sends UIBattle_GuideCalling; otherwise UIBattle_GuideCalled. Both are sent
        // before IsHelper is cleared and the base close runs.
        if (IsTutorial==true)
        {
            EventManager.SendEvent("BattlePageView", UIRefreshEvent.UIBattle_GuideCalling);
        }
        else {
            EventManager.SendEvent("BattlePageView", UIRefreshEvent.UIBattle_GuideCalled);
        }
        GameMain.Instance.IsHelper = false;
        base.ClosePage();
    }

    protected override void OnRelease()
    {
        // Drops the close handler added in OpenPage when the page is released.
        m_ColseButton.onClick.RemoveAllListeners();
    }

    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        keyUIEvent.key_UI_UIType = Key_UI_UIType.CloseAddPage;
        keyUIEventList.Add(keyUIEvent);
    }



}
