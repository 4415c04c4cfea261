/*
 * An image toggle that swaps between three Inspector sprites by state and reports selection
 * through one Action<bool>. Pointer down flips between Select and Normal and invokes the callback
 * with the new selection. Enter, up and exit restyle the image only while not selected. Assigning
 * ButtonState applies the matching sprite; Normal has none of its own.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace VeltaVan {
    /// <summary>
    /// 自定义Toggle组件
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class DSToggle : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
    {
        [SerializeField]
        private Sprite m_PressedSprite;
        [SerializeField]
        private Sprite m_SelectSprite;
        [SerializeField]
        private Sprite m_DisabledSprite;
        private Action<bool> SelectEvent;
        //当前图片
        private Image m_CurrentImage;
        private ButtonState m_ButtonState;
        public ButtonState ButtonState
        {
            get { return m_ButtonState; }
            // Only Pressed, Select and Disabled change the image; Normal and any other value just
            // store the state.
            set
            {
                m_ButtonState = value;
                switch (m_ButtonState)
                {
                    case ButtonState.Pressed:
                        SetImage(m_PressedSprite);
                        break;
                    case ButtonState.Select:
                        SetImage(m_SelectSprite);
                        break;
                    case ButtonState.Disabled:
                        SetImage(m_DisabledSprite);
                        break;
                    default:
                        break;
                }

            }
        }
        public Image CurrentImage {
            get
            {
                // Falls back to the Image on this object when none is cached, and RequireComponent
                // guarantees one exists, so OnRelease clearing the cache does not break later
                // sprite changes.
                return m_CurrentImage ?? this.transform.GetComponent<Image>();
            }
                
            set { m_CurrentImage = value; } 
        }
 
        /// <summary>
        /// 组件初始化
        /// </summary>
        public void OnInit()
        {
             m_CurrentImage = this.transform.GetComponent<Image>();
        }

        public Sprite PressedSprite
        {
            get { return m_PressedSprite; }
            set { m_PressedSprite = value; }
        }
        public Sprite SelectSprite
        {
            get { return m_SelectSprite; }
            set { m_SelectSprite = value; }
        }
        public Sprite DisabledSprite
        {
            get { return m_DisabledSprite; }
            set { m_DisabledSprite = value; }
        }

        public void SelectSprites(Sprite PSprite, Sprite SSprite, Sprite DSprite) {
            m_PressedSprite = PSprite;
            m_SelectSprite = SSprite;
            m_DisabledSprite = DSprite;
        }
        public void OnPointerEnter(PointerEventData eventData)
        {
           if (ButtonState == ButtonState.Select)
            {
                return;
            }
           
            ButtonState = ButtonState.Pressed;
           
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (ButtonState == ButtonState.Select)
            {
                // Writes the field directly, so deselecting keeps the select sprite until the next
                // enter, up or exit. For example, pointer down on a selected toggle reports false,
                // then pointer up sets Pressed and its sprite.
                m_ButtonState = ButtonState.Normal;
               
            }
            else
            {
                ButtonState = ButtonState.Select;
            }
            Log.Info(m_ButtonState.ToString());
            // Fires after the state change with true only when the toggle has just become
            // selected; nothing is sent if no listener was added.
            SelectEvent?.Invoke(m_ButtonState == ButtonState.Select);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (ButtonState == ButtonState.Select)
            {
            
                return ;
            }
            // Leaving an unselected toggle shows the disabled sprite, so that sprite is also its
            // look after hover ends.
            ButtonState = ButtonState.Disabled;
            

           
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (ButtonState == ButtonState.Select)
            {
               
                return;
            }
            ButtonState = ButtonState.Pressed;         
        }

        public void SetImage(Sprite sprite) {

            // A null sprite is logged but still assigned, so the Image is left with no sprite.
            if (sprite == null)
            {
                Log.Warning("current Sprite is null Reference ");
            }
            CurrentImage.sprite = sprite;
        }

        /// <param name="Event">传入一个bool参数表名是否点击</param>
        public void AddListener(Action<bool> Event)
        {
            if (Event == null)
            {
                return;
            }
            // Replaces any earlier listener instead of adding to it; a null argument leaves the
            // current one in place.
            SelectEvent = Event;
        }

        public void Cancel()
        {
            // Sets Disabled through the property, so the disabled sprite is shown but no callback
            // fires.
            ButtonState = ButtonState.Disabled;
        }

        public void RemoveListener()
        {
            SelectEvent = null;
        }

        public void OnRelease() {

            m_CurrentImage = null;
            RemoveListener();
        }
    }
}
