/*
 * Base for the items a tile can hold. The constructor copies the item's table data and its tile,
 * and the members below handle highlight, parenting and the lay-down animation. SetMaterial must
 * run before SetMaterialField, which changes the cached material's shader values.
 */
namespace VeltaVan
{
    using DG.Tweening;
    using VeltaVan;
    using System;
    using UnityEngine;

    public abstract class ItemBase : EntityBase
    {
        /// <summary>
        /// Stays null unless a subclass sets it: fragments set true and the elemental items set
        /// false.
        /// </summary>
        protected bool? m_PickUp;
        protected bool m_Sustain;
        protected int m_BoutAmount = 1;
        protected Material m_ItemMaterial;
        public string m_WandAssetName;
        public string m_DragAssetName;
        public Action PickUpEvent;
        public Action LayDownEvent;

        public ItemBase(SGItem item, HasLandBase hasLand)
        {
            ID = item.ID;
            Name = item.Name;
            Layer = item.Layer;
            AssetName = item.URL;
            GuideImage = item.GuideImage;
            HintId = item.HintId;
            m_WandAssetName = item.WandButton;
            m_DragAssetName = item.MouseMagic;
            HasLand = hasLand;
        }
        public void SetMaterial()
        {
            if (base.SpriteRenderer != null)
            {
                // Renderer.material gives this renderer its own material instance, so later shader
                // changes affect this item only.
                m_ItemMaterial = SpriteRenderer.material;
            }
        }
        public void SetMaterialField(bool open)
        {
            // Highlight on sets threshold 0.5 and glow 0.1; highlight off sets threshold 0.1 and
            // no glow.
            m_ItemMaterial.SetFloat("_OriginAlphaThreshold", open ? 0.5f : 0.1f);
            m_ItemMaterial.SetFloat("_InnerGlowLerpRate", open ? 0.1f : 0f);
        }
        public override void SetParent(Transform parent, bool value = false)
        {
            // A null parent is logged and the item stays where it is.
            if (parent == null)
            {
                Log.Warning(" Current parent node is null reference");
                return;
            }
            m_EntityTransform.parent = parent;
            // When value is true the current local position is kept; otherwise the item sits 0.4
            // above the parent's origin.
            if (!value)
            {
                m_EntityTransform.localPosition = Vector3.up * 0.4f;
            }
        }
        public int BoutAmount
        {
            get
            {
                return m_BoutAmount;
            }
            set
            {
                m_BoutAmount = value;
            }
        }
        public bool? PickUp
        {
            get
            {
                return m_PickUp;
            }
            set
            {
                m_PickUp = value;
            }
        }
        public bool Sustain
        {
            get
            {
                return m_Sustain;
            }
            set
            {
                m_Sustain = value;
            }
        }
        public void PlayAnimation()
        {
            SetSpriteEnabled(true);
            // Resets the animator object to the entity's origin and fires the lay-down trigger at
            // sorting order 60.
            Animator.enabled = true;
            Animator.transform.localPosition = Vector3.zero;
            Animator.SetTrigger("laydown");
            SpriteRenderer.sortingOrder = 60;
        }
    }
}
