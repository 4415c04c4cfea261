/*
 * Gives a menu button layered feedback. Hovering shows the SelectImage child, tints the label and
 * plays a sound, and pressing shows the ClickImage child. Clicking invokes the listener from
 * AddEvent, hides the press image and tints the label again, and leaving resets both images and
 * sets the label to white. The child images stay active while their Image components are toggled,
 * and enabling or disabling the button hides both.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StartGameButton : DSBaseButton
{
    public Image SelectImage;
    public Image ClickImage;
    public DSStartClick dSonClick { get; set; }
    private Text ChangeColor;
    private StartGameButton()
    {
        // Created in the constructor so AddEvent works before Awake.
        dSonClick = new DSStartClick();
    }

    /// <summary>
    /// Clears earlier listeners so only the latest callback runs on click.
    /// </summary>
    public void AddEvent(UnityAction call)
    {
        dSonClick.RemoveAllListeners();
        dSonClick.AddListener(call);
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
    /// Each child is optional. When found, it replaces any inspector-assigned image, and its
    /// GameObject is activated with only the Image component switched off, so later code can show
    /// it by enabling the component.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Transform SelectTransform = gameObject.transform.Find("SelectImage");
        if (SelectTransform != null)
        {
            SelectImage = SelectTransform.GetComponent<Image>();
            SelectTransform.gameObject.SetActive(true);
            SelectImage.enabled = false;
        }

        Transform ClickTransform = gameObject.transform.Find("ClickImage");
        if (ClickTransform != null)
        {
            ClickImage = ClickTransform.GetComponent<Image>();
            ClickTransform.gameObject.SetActive(true);
            ClickImage.enabled = false;
        }

        Transform ClickTextTransform = gameObject.transform.Find("Text");
        if(ClickTextTransform!=null)
        {
            ChangeColor = ClickTextTransform.GetComponent<Text>();
        }
    }
    /// <summary>
    /// The listener runs before the press image is hidden and the label tint is set.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        dSonClick.Invoke();

        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
        if(ChangeColor!=null)
        {
            // This is a stronger tint than the hover colour, and it stays until the pointer
            // leaves.
            ChangeColor.color = new Color(0.68f, 1f, 0.68f);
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
        if (ChangeColor != null)
        {
            ChangeColor.color = new Color(0.78f, 1f, 0.78f);
        }
    }

    /// <summary>
    /// Keyboard or controller selection shows the highlight without the hover sound or tint.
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
    /// Restores the idle look: both images hidden and the label back to white.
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
        if (ChangeColor != null)
        {
            ChangeColor.color = new Color(1, 1, 1);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);

        Singletone<AudioManager>.Instance.PlaySound("dianji1");
    }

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
        if (ClickImage != null)
        {
            ClickImage.enabled = false;
        }
        if (SelectImage != null)
        {
            SelectImage.enabled = false;
        }
    }

} 
public class DSStartClick : Button.ButtonClickedEvent
{

}
