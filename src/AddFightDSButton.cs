/*
 * A multi-stage charge button. Each press adds charge, the charge drains over time, and the fill
 * of the ButtonImage child shows it. The actions from AddEventList fire as the fill crosses
 * thresholds. The button registers with HandleManager while enabled.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AddFightDSButton : DSBaseButton
{

    Image ButtonImage;
    private int Count = 0;
    float charge = 0;
    AddFightDSButton()
    {
        aFDSonClickList = new List<AFDSonClick>();
    }
    List<AFDSonClick> aFDSonClickList;

    protected override void Awake()
    {
        base.Awake();
        ButtonImage = transform.Find("ButtonImage").GetComponent<Image>();
    }

    private float Speed = 3;

    /// <summary>
    /// Replaces every stage action and resets speed, charge, stage counter and last fired index, so
    /// the button starts uncharged.
    /// </summary>
    public void AddEventList(List<UnityAction> unityActionList, PageViewBase pageViewBase)
    {
        aFDSonClickList.Clear();
        for (int i = 0; i < unityActionList.Count; i++)
        {
            AFDSonClick aFDSonClick = new AFDSonClick();
            aFDSonClick.RemoveAllListeners();
            aFDSonClick.AddListener(unityActionList[i]);
            aFDSonClickList.Add(aFDSonClick);
        }
        this.Speed = 3;
        Count = 0;
        charge = 0;
        ButtonImage.fillAmount = 0;
        ChangeCount = -1;
        this.CurrentPVB = pageViewBase;
    }

    int ChangeCount = -1;
    /// <summary>
    /// Fires only when i differs from the last index fired, so staying within one band fires its
    /// action once.
    /// </summary>
    public void ExcuteEvent(int i)
    {
        if(i!=ChangeCount){
            ChangeCount=i;
            if (aFDSonClickList[i] != null)
            {
                aFDSonClickList[i].Invoke();
            }
        }
      
    }

  

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (eventData != null)
        {
            base.OnPointerDown(eventData);
        }
            
        
        // Each press adds 0.1 times Speed; at the starting speed of 3, about four quick presses
        // fill the bar. A null eventData skips the base handler but still charges.
        charge += 0.1f*Speed;
        Log.Info("Speed:"+Speed);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
    }
    private void Update()
    {
        // After the first full charge, the fill band picks the action. A fill of 0.5 or less fires
        // action 0 and sets 0.15 per press, a fill between 0.5 and 1 fires action 1 and slows to
        // 0.05 per press, and a full bar fires action 2. The list therefore needs three entries,
        // and the checks read the fill set in the previous frame.
        if (Count > 0)
        {
            if(ButtonImage.fillAmount>0.5&&ButtonImage.fillAmount<1)
            {
                this.Speed = 0.5f;
                ExcuteEvent(1);
            }
            else if (ButtonImage.fillAmount >= 1.0f)
            {
                if (ChangeCount != 2)
                {
                    Singletone<AudioManager>.Instance.PlaySound("chongnengwancheng2");
                }
                ExcuteEvent(2);
            }else{
                ExcuteEvent(0);
                this.Speed = 1.5f;
            }
        }
        // The first full charge fires action 0, moves Count to 1 and empties the bar.
        if ((ButtonImage.fillAmount >= 1.0f)&&(Count==0)&&(Count < aFDSonClickList.Count))
        {
           
            ExcuteEvent(Count);
            Count++;
            charge = 0;
        }

        if (charge > 0)
        {
            // Drains 0.1 per second.
            charge -= Time.deltaTime*0.1f;
        }

        if (ButtonImage != null)
        {
            ButtonImage.fillAmount = charge;
        }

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

}
public class AFDSonClick : Button.ButtonClickedEvent
{

}
