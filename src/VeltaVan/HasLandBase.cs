/*
 * A map tile that can hold one entity. The constructor creates the entity named by the tile data's
 * EntityID, looking in the item table first and the character table second. SetOnEntity keeps the
 * tile's occupant and the entity's HasLand back-reference in step, and it freezes once UnReplace
 * is set. The mouse handlers turn clicks and hovers on the tile into battle UI events for picking
 * items up and putting them down.
 */
namespace VeltaVan
{
    using VeltaVan;
    using VeltaVan.Pattern;
    using System;
    using UnityEngine;

    public abstract class HasLandBase : LandBase
    {
        /// <summary>
        /// Current occupant; HasEnity tracks whether it is non-null.
        /// </summary>
        protected EntityBase m_OnEntity;
        /// <summary>
        /// Seconds the pointer has hovered; MouseEnter resets it.
        /// </summary>
        private float m_Timer;
        /// <summary>
        /// Hover time after which the overItem event is sent.
        /// </summary>
        private float m_TimeInterval = 0.6f;
        public HasLandBase(SGLand land) : base(land)
        {
            // EntityID 0 means the tile starts empty.
            if (land.EntityID != 0)
            {
                SGItem item = DataToObject<SGItem>.GetDataForID(land.EntityID);
                // An ID found among items wins. The character table is checked only if no item has
                // the ID, and if neither table has it the tile stays empty with a warning.
                if (item == null)
                {
                    SGCharacter character = DataToObject<SGCharacter>.GetDataForID(land.EntityID);
                    if (character == null)
                    {
                        Log.Warning(string.Format("当前实体{0} 找不到!", land.EntityID));
                        return;
                    }
                    // Character Type 0-3 creates Player, Girl, Monster or Laser; any other Type
                    // places nothing.
                    switch (character.Type)
                    {
                        case 0:
                            SetOnEntity(new Player(character, this));
                            break;
                        case 1:
                            SetOnEntity(new Girl(character, this));
                            break;
                        case 2:
                            SetOnEntity(new Monster(character, this));
                            break;
                        case 3:
                            SetOnEntity(new Laser(character, this));
                            break;

                    }
                }
                else
                {
                    // Item Type 0-3 creates water, soil, fire or wind; Type 4 is a fragment; any
                    // other Type places nothing.
                    switch (item.Type)
                    {
                        case 0:
                            SetOnEntity(new WaterItem(item, this));
                            break;
                        case 1:
                            SetOnEntity(new SoilItem(item, this));
                            break;
                        case 2:
                            SetOnEntity(new FireItem(item, this));
                            break;
                        case 3:
                            SetOnEntity(new WindItem(item, this));
                            break;
                        case 4:
                            // A fragment whose ID is already in the save data is not placed, so
                            // collected fragments do not reappear.
                            if (!Singletone<SaveLoad>.Instance.DebrisIDList.Contains(item.ID))
                            {
                                SetOnEntity(new DebrisItem(item, this));
                            }
                            break;

                    }
                }
            }
        }
        /// <summary>
        /// Once UnReplace is set, every change is ignored, including clearing with null. A non-null
        /// entity also gets its HasLand pointed here. The entity's previous tile is not touched, so
        /// callers clear it themselves, as Player.MoveAction does.
        /// </summary>
        public virtual void SetOnEntity(EntityBase entity)
        {
            if (UnReplace)
            {
                return;
            }
            m_OnEntity = entity;
            if (m_OnEntity != null)
            {
                entity.HasLand = this;
                HasEnity = true;
            }
            else
            {
                HasEnity = false;
            }
        }
        public void SetOnEntity(EntityBase entity, bool value)//放置
        {
            if (UnReplace)
            {
                return;
            }
            m_OnEntity = entity;
            if (m_OnEntity != null)
            {
                entity.HasLand = this;
                HasEnity = true;
            }
            else
            {
                HasEnity = false;
            }
        }
        public EntityBase GetOnEntity()
        {
            return m_OnEntity;
        }
        /// <summary>
        /// Clicking an item sends PickUpItem. Clicking an empty tile, a Monster or an
        /// EntityType.Laster occupant sends PutDownItem. Clicking any other non-item occupant, such
        /// as the hero, sends nothing.
        /// </summary>
        public override void MouseDown()//拿起
        {
            base.MouseDown();

            Log.Info(HasEnity.ToString());
            if (HasEnity)
            {
                if (!(GetOnEntity() is ItemBase))
                {
                    if (GetOnEntity().EntityType == EntityType.Monster || GetOnEntity().EntityType == EntityType.Laster)
                        EventManager.SendEvent(EventTypeName.UIBattle_MouseResponseEntity, UIRefreshEvent.UIBattle_PutDownItem, this);
                    return;
                }
                EventManager.SendEvent(EventTypeName.UIBattle_MouseResponseEntity, UIRefreshEvent.UIBattle_PickUpItem, this);

            }
            else
            {
                EventManager.SendEvent(EventTypeName.UIBattle_MouseResponseEntity, UIRefreshEvent.UIBattle_PutDownItem, this);
            }
        }
        public override void MouseEnter()
        {
            base.MouseEnter();
            // Restarts the hover timer and sends LeaveItem for whatever was shown before.
            m_Timer = 0f;
            EventManager.SendEvent(EventTypeName.UIBattle_MouseResponseEntity, UIRefreshEvent.UIBattle_LeaveItem);
        }
        public override void MouseOver()
        {
            base.MouseOver();
            m_Timer += Time.deltaTime;
            // After 0.6 s of hovering, overItem is sent, and it is sent again on every later
            // MouseOver until the pointer leaves.
            if (m_Timer > m_TimeInterval)
            {
                EventManager.SendEvent(EventTypeName.UIBattle_MouseResponseEntity, UIRefreshEvent.UIBattle_overItem, this);
            }
        }
        public override void MouseExit()
        {
            base.MouseExit();
            EventManager.SendEvent(EventTypeName.UIBattle_MouseResponseEntity, UIRefreshEvent.UIBattle_LeaveItem);
        }
    }
}
