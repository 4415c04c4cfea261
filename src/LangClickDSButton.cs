/*
 * Implements a hold-to-confirm button. Pressing sets a charging flag, and Update then adds Speed
 * times frame time to a progress value shown as the ButtonImage fill. Once progress passes 1, the
 * listener set by AddEvent fires and a sound plays. Releasing, clicking or leaving the button
 * stops charging, and progress then drains back at one unit per second. Enabling and disabling
 * register the button with HandleManager and show or hide its three images.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LangClickDSButton : DSBaseButton
{
    private Image ButtonImage;
    private Image UpButtonImage;
    private Image NextButtonImage;
    public float Speed = 1;
    private bool StartClick;
    private float charge;
    public LCDSonClick LCdSonClick { get; set; }
    /// <summary>
    /// Creating the event in the constructor lets AddEvent run before Awake.
    /// </summary>
    private LangClickDSButton()
    {
        LCdSonClick = new LCDSonClick();
    }

    protected override void Awake()
    {
        base.Awake();
        ButtonImage = transform.Find("ButtonImage").GetComponent<Image>();
        UpButtonImage = transform.Find("Image").GetComponent<Image>();
        NextButtonImage = transform.Find("Image (1)").GetComponent<Image>();
    }

    /// <summary>
    /// Replaces any earlier listener and resets the charge state, so a reused button starts empty.
    /// </summary>
    public void AddEvent(UnityAction call,PageViewBase pageViewBase)
    {
        Speed = 1;
        StartClick = false;
        charge = 0;
        LCdSonClick.RemoveAllListeners();
        LCdSonClick.AddListener(call);
        CurrentPVB = pageViewBase;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        StartClick = false;
    }

    /// <summary>
    /// A null eventData skips the base handler and only starts charging.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if(eventData!=null)
        {
            base.OnPointerDown(eventData);
        }
        StartClick = true;
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (eventData != null)
        {
            base.OnPointerUp(eventData);
        }
        StartClick = false;
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        StartClick = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Singletone<HandleManager>.Instance.AddHandle(this);
        ButtonImage.enabled = true;
        UpButtonImage.enabled = true;
        NextButtonImage.enabled = true;
    }

    protected override void OnDisable()
    { 
        base.OnDisable();
        Singletone<HandleManager>.Instance.RemoveHandle(this);
        ButtonImage.enabled = false;
        UpButtonImage.enabled = false;
        NextButtonImage.enabled = false;
    }

    /// <summary>
    /// With Speed 1 a hold takes just over one second, and with Speed 2 about half that. Decay
    /// ignores Speed, so progress of 0.6 drains in 0.6 s and may stop slightly below zero, which
    /// the clamped fill shows as empty.
    /// </summary>
    void Update()
    {
        if(StartClick)
        {
            charge +=(Speed*Time.deltaTime);
            if(charge>1)
            {
                LCdSonClick.Invoke();
                charge = 0;
                StartClick = false;
                Singletone<AudioManager>.Instance.PlaySound("chongnengwancheng2");
            }
        }
        else
        {
            if(charge>0)
            {
                charge-=Time.deltaTime;
            }
            
        }
        if(ButtonImage != null)
        {
            ButtonImage.fillAmount = charge;
        }
    }
}

public class LCDSonClick : Button.ButtonClickedEvent
{

} 
