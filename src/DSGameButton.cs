/*
 * Base and standard menu buttons. DSBaseButton shows or hides its own image and child label along
 * with the component's enabled state, and can tell whether its page is the one on screen.
 * DSGameButton adds optional SelectImage and ClickImage child highlights that follow hover,
 * selection, press and click. It also plays hover and release sounds and runs a single replaceable
 * listener on click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class DSBaseButton : Button
{
    public PageViewBase CurrentPVB;

    Image ButtonImage;

    Text ButtonLabel;

    protected override void Awake()
    {
        ButtonImage = GetComponent<Image>();
        ButtonLabel = GetComponentInChildren<Text>();
    }

    /// <summary>
    /// True only when a page is assigned, a window is open, and that window's current page view is
    /// this button's page.
    /// </summary>
    public bool IsActivityPage(){//判断是否是当前激活的页面显示
        if(CurrentPVB==null||UIManager.Instance.m_WindowBase==null){
            return false;
        }else{
            if(CurrentPVB==UIManager.Instance.m_WindowBase.CurrentPageData.PageViewBase){
                return true;
            }else{
                return false;
            }
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ButtonImage.enabled = true;
        if (ButtonLabel != null)
        {
            ButtonLabel.enabled = true;
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        ButtonImage.enabled = false;
        if (ButtonLabel != null)
        {
            ButtonLabel.enabled = false;
        }
    }

}
/// <summary>
/// 游戏内用的提交，返回，跳转按钮
/// </summary>
public class DSGameButton : DSBaseButton
{
   

    public DSGameButton()
    {
        dSonClick = new DSonClick();
    }

    public Image SelectImage;

    public Image ClickImage;

    public bool ChangeColorLabel;

    protected override void Awake()
    {
        base.Awake();
        // The highlight children are kept active and only their Image is toggled, so they start
        // hidden whatever state they were saved in.
        Transform tempSelectImage = this.gameObject.transform.Find("SelectImage");

        if (tempSelectImage != null)
        {
            SelectImage = tempSelectImage.GetComponent<Image>();
            tempSelectImage.gameObject.SetActive(true);
            SelectImage.enabled = false;
        }


        Transform tempClickImage = this.gameObject.transform.Find("ClickImage");

        if (tempClickImage != null)
        {
            ClickImage = tempClickImage.GetComponent<Image>();
            tempClickImage.gameObject.SetActive(true);
            ClickImage.enabled = false;
        }

    }
    protected DSonClick dSonClick { get; }

    /// <summary>
    /// Earlier listeners are removed first, so only the latest call runs on click.
    /// </summary>
    public void AddEvent(UnityAction call)
    {
        dSonClick.RemoveAllListeners();
        dSonClick.AddListener(call);
    }

    public void RemoveEvent()
    {
        dSonClick.RemoveAllListeners();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }
    }

    /// <summary>
    /// The base call raises Button.onClick. The custom event runs after it while the button is
    /// interactable, and then the click highlight is cleared.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (interactable)
        {
            dSonClick.Invoke();
        }
        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (SelectImage != null)
        {
            SelectImage.enabled = true;
        }
        Singletone<AudioManager>.Instance.PlaySound("shubiaochupeng1");


    }

    /// <summary>
    /// Navigation selection shows the same highlight as hover, but without the sound.
    /// </summary>
    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        if (SelectImage != null)
        {
            SelectImage.enabled = true;
        }
    }

    /// <summary>
    /// Leaving clears both highlights, so a press dragged off the button does not leave ClickImage
    /// shown.
    /// </summary>
    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }

        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        Singletone<AudioManager>.Instance.PlaySound("dianji1");
    }

    /// <summary>
    /// Shows the click highlight while pressed; click, exit, enable and disable each clear it.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        Singletone<AudioManager>.Instance.PlaySound("");
        if (ClickImage != null)
        {
            ClickImage.enabled = true;
        }
       
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }

        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
    }
}

public class DSonClick : Button.ButtonClickedEvent
{

}
