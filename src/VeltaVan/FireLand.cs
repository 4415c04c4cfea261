/*
 * A fire tile that decides how a walking character reacts on arrival and whether a dropped item
 * stops on it. StopMove sets the character's state and returns a flag. StopLayDown answers for an
 * item being dropped and may change the monster on the tile, while StopLay gives the same answers
 * with no side effects. A fire ball landing on an empty tile is accepted, and
 * NormalSpriteCutEffect then queues the item's tile with the item controller and loads the
 * FireLand sprite.
 */
using VeltaVan;
namespace VeltaVan
{
    /// <summary>
    /// 火地块
    /// </summary>
    public class FireLand : HasLandBase
    {
        public FireLand(SGLand land) : base(land)
        {
            this.EntityType = EntityType.FireLand;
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
            // With an occupant present, a monster entering a player's tile gets EnemyShutDown. One
            // entering another monster's tile gets Turn and false, and one entering a fire ball's
            // tile gets ShutdownProccess.
            if (character.EntityType == EntityType.Monster)
            {
                //如果上面实体 是玩家
                if (GetOnEntity().EntityType == EntityType.Player)
                {
                    //怪触发玩家关机状态
                    character.SetCharactorState(CharactorState.EnemyShutDown);
                    return true;
                  
                }else
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    character.SetCharactorState(CharactorState.Turn);
                    return false;
                     
                }else
                if (GetOnEntity().EntityType == EntityType.FireBall)
                {
                    character.SetCharactorState(CharactorState.ShutdownProccess);
                    return true;
                }
            }
            else if (character.EntityType == EntityType.Player)
            {
                // A player walking onto a monster or a fire ball gets ShutdownProccess with true;
                // any other occupant falls through to the fallback below.
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    character.SetCharactorState(CharactorState.ShutdownProccess);
                    return true;
                }
                if (GetOnEntity().EntityType == EntityType.FireBall)
                {
                    character.SetCharactorState(CharactorState.ShutdownProccess);
                    return true;
                }
            }
            // Reached when no case matched, for example a monster or a player stepping onto a tile
            // holding a wind ball. The character is set to None and false is returned.
            character.SetCharactorState(CharactorState.None);
            
            return false;
        }
        //当沉下物体时 是否阻挡砖块
        public override bool StopLayDown(ItemBase item)
        {
            if (!HasEnity)
            {
                if (item.EntityType == EntityType.FireBall)
                {
                    return true;
                }
            }
            else
            {
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    if (item.EntityType == EntityType.WindBall)
                    {
                       
                        ((Monster)this.GetOnEntity()).MonsterState = CharactorState.TurnProccess;
                        // A wind ball dropped onto a monster here sets the monster to TurnProccess
                        // and raises UnReplace, the flag Pedal's SetOnEntity override checks to
                        // ignore occupant changes. Only StopLayDown does this; StopLay returns the
                        // same true without it.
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
                if (item.EntityType == EntityType.FireBall)
                {
                    return true;
                }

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
        public override void SetNormalSprite()
        {
            SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "MonsterWay1"));
        }
        public override void NormalSpriteCutEffect(ItemBase item)
        {
            if (item.EntityType == EntityType.FireBall)
            {
               
                // The item's own tile, not this one, is handed to AddCancelItem before the sprite
                // changes. Items other than a fire ball leave both untouched.
                GameRoot.Instance.ItemController.AddCancelItem(item.HasLand);
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "FireLand"));
            }
        }
    }
}
