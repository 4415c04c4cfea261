/*
 * Sets up the about page. Init finds the background image and close button, and the close button
 * and the Escape key mapping both close the page through UIManager.
 */
using VeltaVan;
using UnityEngine;
using UnityEngine.UI;
public class AboutPageView : PageViewBase
{
    private Image m_Background;
    private DSGameButton m_CloseButton;
    public override void Init(params object[] args)
    {
        base.Init(args);
        this.m_Background = this.transform.Find("Content").GetComponent<Image>();
        // Find matches the child name "ColseButton" exactly, so the prefab's child must carry that
        // name or GetComponent runs on null.
        this.m_CloseButton = this.transform.Find("ColseButton").GetComponent<DSGameButton>();
        this.m_CloseButton.AddEvent(() =>
        {
            Singletone<UIManager>.Instance.ClosePage(null);
        });
    }
    protected override void OnRefreshUI(params object[] args)
    {
        base.OnRefreshUI(args);
    }
    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        // Adds an Escape entry of type CloseAddPage after whatever entries base.SetKeyUI
        // registered.
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        keyUIEvent.key_UI_UIType = Key_UI_UIType.CloseAddPage;
        keyUIEventList.Add(keyUIEvent);
    }
}
