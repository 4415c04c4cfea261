/*
 * An inventory slot in the battle view that lets the player pick up an orb, see where it may be
 * placed and drop it back into an empty slot. Picking up hands the item to the BattlePageView,
 * asks every map tile whether it accepts the item, and keeps the accepting tiles in the view's
 * LandHints list. Dropping reads that same list to tidy up the hints. The UIGridState setter
 * drives a highlight image, which Update spins while the pointer is over the slot. OnInit must run
 * first, because the setters use the images it looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace VeltaVan
{
    public class SGUIGrid : WidgetBase, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public int Id { get; private set; }

        private ItemBase m_Item;
        private Image m_ItemImage;
        private Image m_ItemEffect;

        private BattlePageView BattlePageView;

        private UIGridState m_UIGridState;
        /// <summary>
        /// Write-only. MouseCilckEnd leaves everything as it was, and MouseExit also moves the
        /// highlight back to the centre.
        /// </summary>
        public UIGridState UIGridState { 
            set 
            {
                m_UIGridState = value;
                switch (m_UIGridState)
                {
                    case UIGridState.NoneItem:
                        m_IsRotate = false;
                        m_ItemEffect.enabled=false;
                        break;
                    case UIGridState.MouseEnter:
                        m_IsRotate = true;
                        m_ItemEffect.enabled = true;
                        break;
                    case UIGridState.MouseCilck:
                        m_IsRotate = false;
                        m_ItemEffect.enabled = true;
                        break;
                    case UIGridState.MouseExit:
                        m_IsRotate = false;
                        m_ItemEffect.enabled = false;
                        m_ItemEffect.transform.localPosition = Vector3.zero;
                        break;
                    case UIGridState.MouseCilckEnd:
                        break;
                }
            }
        }

        /// <summary>
        /// Rotation in degrees per second; at 60 frames per second each frame turns about 8 ×
        /// 0.0167 ≈ 0.13 degrees.
        /// </summary>
        private float m_Speed = 8;
        private bool m_IsRotate;
    
        public PointerHandler PointerDown;
        public PointerHandler PointerEnter;
    
        public PointerHandler PointerExit;
    

        public void Update()
        {
            if (m_IsRotate)
            {
                m_ItemEffect.transform.Rotate(Vector3.forward * m_Speed * Time.deltaTime);
            }
        }
        /// <summary>
        /// Assigning null hides the icon; an item shows its wand asset loaded from Common/.
        /// </summary>
        public ItemBase Item { get { return m_Item; }
            set {
                m_Item = value;
                if (m_Item==null) m_ItemImage.enabled = false;
                else
                {
                    m_ItemImage.enabled = true;
                    SetImageSprite(m_Item);
                }
            }
        }
        public void SetImageSprite(ItemBase item)
        {
            m_ItemImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadImage("Common/", item.m_WandAssetName);
        }
        public void OnInit(int id, BattlePageView battlePageView)
        {
            Id = id;
            m_ItemImage = transform.Find("Item").GetComponent<Image>();
            m_ItemEffect = transform.Find("Itemeffect").GetComponent<Image>();
            m_ItemImage.enabled = false;
            m_ItemEffect.enabled = false;
            BattlePageView = battlePageView;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Clicks outside the player's turn do nothing.
            if (GameRoot.Instance.CurrentBoutState == BoutState.PlayerControll)
            {
                Log.Info(BattlePageView.MouseGridState.ToString());
                if (Item != null)
                {
                    // Only one item can be carried, so a full slot ignores clicks while another
                    // item is already selected.
                    if (BattlePageView.MouseGridState != MouseGridState.Selete)
                    {
                        BattlePageView.SetCurrentItem(Item);
                        BattlePageView.CurrentGrid = this;
                        BattlePageView.SetItemImageSprite(m_Item);
                        BattlePageView.MouseGridState = MouseGridState.Selete;
                        BattlePageView.LandHints.Clear();
                        // This call hides refusing tiles that are not monster hints, which clears
                        // stale hints from an earlier pick-up; accepting tiles get the orb's
                        // element sprite and are shown.
                        for (int i = 0; i < GameRoot.Instance.map.MapList.Count; i++)
                        {
                            if (GameRoot.Instance.map.MapList[i].SpriteHintFrameEnbale(Item))
                            {
                                GameRoot.Instance.map.MapList[i].SetHintSprite(m_Item.EntityType);
                                BattlePageView.LandHints.Add(GameRoot.Instance.map.MapList[i]);
                            }
                        }
                        // The slot empties once the item is in hand.
                        Item = null;
                        // When the view's GuridCounter is 2 or 6 the guide is called, and for any
                        // slot other than Id 0 the guide queue is cleared first.
                        if (BattlePageView.GuridCounter == 2 || BattlePageView.GuridCounter == 6)
                        {
                            if (Id != 0) BattlePageView.GuideQueue.Clear();
                            BattlePageView.GuideCalling();
                        }
                        Log.Info("拾起");
                    }
                }
                else
                {
                    // An empty slot reacts only while an item is carried, and then takes that item
                    // back.
                    if (BattlePageView.MouseGridState == MouseGridState.Selete)
                    {
                        Item = BattlePageView.CurrentItem;
                        BattlePageView.MouseGridState = MouseGridState.PutDown;
                        UIGridState = UIGridState.MouseCilck;
                        // Only tiles hinted at pick-up are revisited. Tiles that still accept the
                        // item are hidden, except monster-hint tiles, which keep a visible monster
                        // sprite; tiles that now refuse are handled inside SpriteHintFrameEnbale.
                        for (int i = 0; i < BattlePageView.LandHints.Count; i++)
                        {
                            if (BattlePageView.LandHints[i].SpriteHintFrameEnbale(Item))
                            {
                                if (BattlePageView.LandHints[i].IsMonsterHint)
                                {
                                    BattlePageView.LandHints[i].SetHintSprite("Battle_Mouse_Monster");
                                    BattlePageView.LandHints[i].SetEnbale(true) ;
                                }
                                else
                                {
                                    BattlePageView.LandHints[i].SetEnbale(false);
                                }

                            }

                        }
                        Log.Info("放下");
                    }
                }
            }
            
        }

        public void OnPointerEnter(PointerEventData eventData)
        {

            // The highlight spins on enter even for an empty slot, but the info label appears only
            // for an item.
            UIGridState = UIGridState.MouseEnter;
            if (m_Item != null)
            {
                BattlePageView.SetInfoLabelAndPos(m_Item.HintId,transform.position);
            }
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            BattlePageView.UILeaveItem();
            UIGridState = UIGridState.MouseExit;
        }

        /// <summary>
        /// Drops the item, icon and view references before the base release.
        /// </summary>
        public override void RelaseWidget()
        {
            m_Item = null;
            m_ItemImage = null;/*槽上的道具图片*/
            BattlePageView = null;
            base.RelaseWidget();
        }

    }
}
