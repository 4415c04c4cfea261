/*
 * Base for map tiles. The constructor copies a tile row's ID, name, position, layer, asset, guide
 * image and hint id into the entity, and subclasses supply the walking and placement rules. The
 * tile also drives a hint overlay made of a sprite and an animator: InitHint stores both and hides
 * them, SpriteHintFrameEnbale picks the hint sprite from StopLay's answer for the held orb, and
 * SetEnbale shows or hides the overlay. SetHintSprite writes to the stored sprite renderer
 * directly, so InitHint has to run before any hint sprite is set. Assigning HasLand moves the tile
 * under its holder and lets the subclass swap its own sprite.
 */
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// 落脚点基类
    /// </summary>
    public abstract class LandBase : EntityBase
    {
        public bool HasEnity;
        /// <summary>
        /// Set to true by WaterLand.StopLayDown when a wind orb is committed onto a monster
        /// standing on the tile.
        /// </summary>
        public bool UnReplace;
        public bool lastLaser;
        public bool IsSustain;
        /// <summary>
        /// 是否是怪物提示框
        /// </summary>
        public bool IsMonsterHint;
        
        private SpriteRenderer m_SpriteHint;
        private Animator m_AnimatorHint;
        public LandBase(VeltaVan.SGLand land) {
            ID = land.ID;
            Name = land.Name;
            XPoint = land.XPoint;
            YPoint = land.YPoint;
            Layer = land.Layer;
            AssetName = land.URL;
            GuideImage = land.GuideImage;
            HintId = land.HintId;
        }
        /// <summary>
        /// 表示能否放下
        /// </summary>
        /// <param name="character"></param>
        /// <returns></returns>
        public abstract bool StopMove(CharacterBase character);
        public abstract bool StopLayDown(ItemBase item);
        public abstract bool StopLay(ItemBase item);
        /// <summary>
        /// Empty by default; a tile type overrides it to react to the item now on its holder.
        /// </summary>
        public virtual void NormalSpriteCutEffect(ItemBase item) { }
        public virtual void SetNormalSprite() { }
        public void SetSpriteHint(SpriteRenderer spriteRenderer) {
            m_SpriteHint = spriteRenderer;
        }
        public void SpriteHintFrameEnbale(bool value) {
            if (m_SpriteHint != null) {
                m_SpriteHint.enabled = value;
            }
        }
        public void SetAnimatorHint(Animator animator) {
            m_AnimatorHint = animator;
        }
        public void AnimatorHintFrameEnbale(bool value) {
            if (m_AnimatorHint != null) {
                m_AnimatorHint.enabled = value;
            }
        }
        /// <summary>
        /// Stores both hint components and starts with the hint hidden.
        /// </summary>
        public void InitHint(SpriteRenderer spriteRenderer, Animator animator) {
            SetSpriteHint(spriteRenderer);
            SetAnimatorHint(animator);
            SetEnbale(false);
        }
        /// <summary>
        /// Enabling restarts the FacdeHint animation every time; disabling only turns the
        /// components off.
        /// </summary>
        public void SetEnbale(bool value) {
            SpriteHintFrameEnbale(value);
            AnimatorHintFrameEnbale(value);
            if (value)
            {
                AnimToStart(m_AnimatorHint, "FacdeHint");
            }
        }
        /// <summary>
        /// Asks StopLay whether the item may be laid here and picks the hint from the answer: an
        /// accepting tile gets the magic sprite, a refusing monster-hint tile gets the monster
        /// sprite, and any other refusing tile is hidden. This method never turns the hint on, so
        /// callers must enable it, as SetHintSprite(EntityType) does. Without a sprite renderer it
        /// returns false and does not call StopLay at all.
        /// </summary>
        public bool SpriteHintFrameEnbale(ItemBase item) {
            if (m_SpriteHint != null) {
                bool isStopLay = StopLay(item);
                if (isStopLay)
                {
                    SetHintSprite("Battle_Mouse_Magic");
                }
                else if (IsMonsterHint)
                {
                    SetHintSprite("Battle_Mouse_Monster");
                }
                else
                {
                    SetEnbale(isStopLay);
                }

                return isStopLay;
            }
            return false;
        }
        public void SetHintSprite(string name) {
           m_SpriteHint.sprite= Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/",name);
        }
        /// <summary>
        /// Maps the four orb types to their element sprites and shows the hint; any other type
        /// passes a null name to the loader.
        /// </summary>
        public void SetHintSprite(EntityType entityType) {
            string newName = null;
            if (entityType==EntityType.WaterBall)
            {
                newName = "Battle_Mouse_Water";
            }
            else if (entityType == EntityType.FireBall)
            {
                newName = "Battle_Mouse_Fire";
            }
            else if (entityType == EntityType.SoilBall)
            {
                newName = "Battle_Mouse_Earth";
            }
            else if (entityType == EntityType.WindBall)
            {
                newName = "Battle_Mouse_Wind";
            }
            SetHintSprite(newName);
            SetEnbale(true);
        }
        public override HasLandBase HasLand
        {
            set
            {
                // A null value restores the default sprite and clears the holder's occupant, but
                // m_HasLand keeps pointing at the old holder.
                if (value == null)
                {
                    //设置默认图片
                    SetNormalSprite();
                    if (m_HasLand != null) m_HasLand.SetOnEntity(null);
                }
                else
                {
                    m_HasLand = value;
                    // A non-null holder becomes the parent, and its occupant, cast to ItemBase
                    // (null if it is not an item), goes to NormalSpriteCutEffect.
                    SetParent(m_HasLand.EntityTransform,false);
                    NormalSpriteCutEffect(m_HasLand.GetOnEntity() as ItemBase);
                }
            }
            get { return m_HasLand; }
        }
    }
}
