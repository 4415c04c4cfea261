/*
 * A button that keeps a single click callback in a DSonClick event and shows two child overlays:
 * SelectImage while hovered or selected and ClickImage while pressed. Awake finds the children by
 * name, activates their GameObjects and switches off only the Image components, so every later
 * show or hide toggles Image.enabled. Enabling, disabling, clicking and pointer exit hide the
 * overlays again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace VeltaVan
{
    /// <summary>
    /// 自定义跳转按钮
    /// </summary>
    public class DSSkipButton : DSBaseButton
    {
        public Image SelectImage;
        public Image ClickImage;
        public bool ChangeColorLabel;
        public DSSkipButton()
        {
            // Created in the constructor because dSonClick is get-only, so every instance has an
            // event before Awake or AddEvent runs.
            dSonClick = new DSonClick();
        }
        protected override void Awake()
        {
            base.Awake();
           
            // If a child is missing, the field keeps whatever the Inspector assigned. The null
            // checks below cover the case where neither exists.
            Transform eff1 = gameObject.transform.Find("SelectImage");
            if (eff1 != null)
            {
                SelectImage = eff1.GetComponent<Image>();
                eff1.gameObject.SetActive(true);
                SelectImage.enabled = false;
            }
            Transform eff2 = gameObject.transform.Find("ClickImage");
            if (eff2 != null)
            {
                ClickImage = eff2.GetComponent<Image>();
                eff2.gameObject.SetActive(true);
                ClickImage.enabled = false;
            }
          
          
        }
        protected DSonClick dSonClick { get; }

       
        public void AddEvent(UnityAction call)
        {

            // Clearing first means each call replaces the callback, so calling AddEvent twice
            // leaves only the second one.
            dSonClick.RemoveAllListeners();
            dSonClick.AddListener(call);

        }
        /// <summary>
        /// 移除所有通用该实例的方法
        /// </summary>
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
        public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            // The callback runs before ClickImage is hidden; if it disables the button, OnDisable
            // has already hidden both overlays.
            dSonClick.Invoke();
            if (ClickImage != null)
            {
                ClickImage.enabled = false;
            }
        }

        public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            if (SelectImage != null)
            {
                SelectImage.enabled = true;
            }
            // The EffectTime sound plays on every pointer enter, even when there is no
            // SelectImage.
            Singletone<AudioManager>.Instance.PlaySound("EffectTime");
        }

        public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (SelectImage != null)
            {
                SelectImage.enabled = true;
            }
        }
        public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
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

        public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
        }

        public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            // Shown on press. Release alone does not hide it, so it stays until a click, exit,
            // enable or disable.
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
}
