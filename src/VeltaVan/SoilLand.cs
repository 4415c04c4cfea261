/*
 * A soil tile where a soil ball blocks walkers: a monster meeting one turns back and a player
 * meeting one jumps, both with false returned. A soil ball dropped on the empty tile is accepted,
 * and NormalSpriteCutEffect then queues the item's tile with the item controller and loads the
 * EarthLand2 sprite. StopLayDown and StopLay give the same answers, but only StopLayDown turns a
 * monster hit by a wind ball and raises UnReplace.
 */
using VeltaVan;
using UnityEngine;
namespace VeltaVan
{
    /// <summary>
    /// 土地块
    /// </summary>
    public class SoilLand : HasLandBase
    {
        bool isSustain = false;
        public SoilLand(SGLand land) : base(land)
        {
            this.EntityType = EntityType.SoilLand;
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
                    character.SetCharactorState(CharactorState.Turn);
                    return false;
                }
            }
            else if (character.EntityType == EntityType.Player)
            {
                // A player meeting a monster gets ShutdownProccess with true. Meeting a soil ball
                // gets Jump with false, the only Jump set by these tiles.
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                   
                    character.SetCharactorState(CharactorState.ShutdownProccess);
                    return true;
                }
                if (GetOnEntity().EntityType == EntityType.SoilBall)
                {
                    character.SetCharactorState(CharactorState.Jump);
                    return false;
                }

            }
            // Fallback for unmatched pairs, such as a player entering a tile that holds a fire
            // ball: state None, returns false.
            character.SetCharactorState(CharactorState.None);

            return false;
        }
        //当沉下实体时 是否阻挡砖块
        public override bool StopLayDown(ItemBase item)
        {
            // Empty tile: true only for a soil ball; a fire ball or wind ball falls through to the
            // final false.
            if (!HasEnity)
            {
                if (item.EntityType == EntityType.SoilBall)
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
                        this.UnReplace = true;
                        return true;
                    }
                }
            }
            return false;

        }
        //当沉下底板时是否阻挡砖块
        public override bool StopLay(ItemBase item)
        {
            // Mirrors StopLayDown case for case without touching the monster or UnReplace, so a
            // drop can be tested without committing it.
            if (!HasEnity)
            {
                if (item.EntityType == EntityType.SoilBall)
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
            SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "StoneWay1"));
        }
        public override void NormalSpriteCutEffect(ItemBase item)
        {
            // Only a soil ball triggers the cancel registration and the sprite change.
            if (item.EntityType == EntityType.SoilBall)
            {
                GameRoot.Instance.ItemController.AddCancelItem(item.HasLand);
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "EarthLand2"));
            }
        }

    }
}
