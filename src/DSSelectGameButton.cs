/*
 * A menu button whose click highlight stays on. A click shows ClickImage and runs the listener
 * without the base Button click handling, and leaving the button does nothing. Only
 * OnRefreshButtonSelect, enabling or disabling clears the highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using VeltaVan;
using UnityEngine.EventSystems;


//游戏内用的提交，返回，跳转按钮
public class DSSelectGameButton : DSGameButton
{
    [SerializeField]
    public bool IsSend = false;

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        if (ClickImage != null)
        {
            ClickImage.enabled = true;
        }
        dSonClick.Invoke();
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        Singletone<AudioManager>.Instance.PlaySound("");
    }

    void OnRefreshButtonSelect(params object[] option)
    {
        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
    }
}
