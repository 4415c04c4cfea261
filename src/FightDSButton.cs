/*
 * A single-action charge button. Each press adds charge, the charge drains at one unit per second,
 * and the fill of the ButtonImage child shows it. Passing 1 runs the listener, plays a sound and
 * empties the bar, and the button registers with HandleManager while enabled.
 */
using VeltaVan;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FightDSButton : DSBaseButton
{

    Image ButtonImage;

    FightDSButton()
    {
        LCdSonClick = new FDSonClick();
    }


    public FDSonClick LCdSonClick {get; set;}


    /// <summary>
    /// Replaces the listener, resets speed and charge, and binds the button to its page.
    /// </summary>
    public void AddEvent(UnityAction call, PageViewBase pageViewBase)
    {
        this.Speed = 3;
        charge = 0;
        LCdSonClick.RemoveAllListeners();
        LCdSonClick.AddListener(call);
        this.CurrentPVB = pageViewBase;

    }


    public float Speed = 3;

    protected override void Awake()
    {
        base.Awake();
        ButtonImage = transform.Find("ButtonImage").GetComponent<Image>();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
    }

    float charge = 0;
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (eventData != null)
        {
            base.OnPointerDown(eventData);
        }


        // Each press adds 0.1 times Speed, which is 0.3 by default. Presses must come faster than
        // about 3.3 per second to outpace the drain; four quick presses reach 1.2 and fire.
        charge += 0.1f * Speed;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (eventData != null)
        {
            base.OnPointerUp(eventData);
        }

    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Singletone<HandleManager>.Instance.AddHandle(this);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Singletone<HandleManager>.Instance.RemoveHandle(this);
    }
    private void Update()
    {

        if (charge > 1)
        {
            LCdSonClick.Invoke();
            charge = 0;
            Singletone<AudioManager>.Instance.PlaySound("chongnengwancheng2");
        }

        if (charge > 0)
        {
            charge -= Time.deltaTime;
        }

        if (ButtonImage != null)
        {
            ButtonImage.fillAmount = charge;
        }

    }
}

public class FDSonClick : Button.ButtonClickedEvent
{

}
