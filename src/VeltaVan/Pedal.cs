/*
 * A floor switch tile whose walk and drop rules are keyed to soil balls. A soil ball dropped on an
 * empty switch is accepted, and NormalSpriteCutEffect then loads the SwitchGear2 sprite.
 * SetOnEntity is overridden so that once StopLayDown has raised UnReplace the recorded occupant no
 * longer changes. ActiveStab reports whether the tile is occupied to whatever handler outside code
 * stored in ActiveStabEvent, which Release clears.
 */
using System;
using VeltaVan;
namespace VeltaVan
{
    /// <summary>
    /// 地面按钮
    /// </summary>
    public class Pedal : HasLandBase
    {
        public Action<bool> ActiveStabEvent;
        public Pedal(SGLand land) : base(land)
        {
            this.EntityType = EntityType.Pedal;
        }
        //当角色进来时
        public override bool StopMove(CharacterBase character)
        {
            //如果本身 没有实体 ， 角色移动
            if (!HasEnity)
            {
                character.SetCharactorState(CharactorState.Walk);
                return true;
            }
            if (character.EntityType == EntityType.Monster)
            {
                //如果上面实体 是玩家
                if (GetOnEntity().EntityType == EntityType.Player)
                {
                    //怪触发玩家关机状态
                    character.SetCharactorState(CharactorState.EnemyShutDown);
                    return true;

                }
                else
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    character.SetCharactorState(CharactorState.Turn);
                    return false;

                }
                else
                if (GetOnEntity().EntityType == EntityType.SoilBall)
                {
                    // A monster walking into a soil ball on the switch turns back, just as it does
                    // for another monster. A player meeting a soil ball here matches no case and
                    // ends at None.
                    character.SetCharactorState(CharactorState.Turn);
                    return false;
                }
 
            }
            else if (character.EntityType == EntityType.Player)
            {
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    character.SetCharactorState(CharactorState.ShutdownProccess);
                    return true;
                }
            }
            character.SetCharactorState(CharactorState.None);
            return false;
        }

        //当沉下物件时 是否阻挡砖块
        public override bool StopLayDown(ItemBase item)
        {
            // On an empty switch only a soil ball gets true; every other item returns false at
            // once.
            if (!HasEnity)
            {
                if (item.EntityType == EntityType.SoilBall)
                {
                    return true;
                }
                return false;

            } else
            {
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    if (item.EntityType == EntityType.WindBall)
                    {
                        ((Monster)this.GetOnEntity()).MonsterState = CharactorState.TurnProccess;
                        // Raising UnReplace here makes SetOnEntity below ignore every later
                        // assignment, including clearing with null, so the turned monster stays
                        // recorded as this tile's occupant.
                        this.UnReplace = true;
                        return true;
                    }
                }
            }
            return false;
           
        }

        //当沉下物件时是否阻挡砖块
        public override bool StopLay(ItemBase item)
        {
            if (!HasEnity)
            {
                if (item.EntityType == EntityType.SoilBall)
                {
                    return true;
                }
                return false;

            }
            else
            {
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    if (item.EntityType == EntityType.WindBall)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public override void SetOnEntity(EntityBase entity)
        {
            // While UnReplace is true the call returns before anything changes, so m_OnEntity,
            // HasEnity and the entity's HasLand back link are all left as they were.
            if (this.UnReplace)
            {
                return;
            }
            this.m_OnEntity = entity;
            if (this.m_OnEntity != null)
            {
                // Setting HasLand keeps the entity's back link in step with m_OnEntity. Passing
                // null only clears HasEnity and leaves the previous entity's HasLand pointing
                // here.
                this.m_OnEntity.HasLand = this;
                HasEnity = true;
            }
            else
            {
                HasEnity = false;
            }
        }
        /// <summary>
        /// 激活主动石刺-只设置状态，不做出场表演
        /// </summary>
        public void ActiveStab()
        {
            // Passes true when something stands on the switch and false otherwise; with no
            // subscriber the call does nothing.
            ActiveStabEvent?.Invoke(HasEnity);
        }

        public override void Release()
        {
            // Cleared before the base release, so no handler is held or invoked through a released
            // tile.
            ActiveStabEvent = null;
            base.Release();
        }
        public override void SetNormalSprite()
        {
            SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "SwitchGear"));
        }
        public override void NormalSpriteCutEffect(ItemBase item)
        {
            if (item.EntityType == EntityType.SoilBall)
            {

                GameRoot.Instance.ItemController.AddCancelItem(item.HasLand);
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "SwitchGear2"));
            }
        }
    }
}
