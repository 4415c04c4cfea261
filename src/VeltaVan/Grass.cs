/*
 * A grass tile that decides how characters and placed items interact with it. StopMove sets an
 * arriving character's state from what already stands here and returns true when the character
 * moves onto the tile. StopLay checks whether an item could be placed, and StopLayDown applies
 * that placement's effect. Water switches the tile to its second grass sprite.
 */
using VeltaVan;
using VeltaVan.Pattern;
using UnityEngine;

namespace VeltaVan
{
    public class Grass : HasLandBase
    {
        public Grass(SGLand land) : base(land)
        {
            EntityType = EntityType.Grass;
        }
        /// <summary>
        /// Empty tile: state Walk, returns true. Occupied tile: a monster meeting the hero gets
        /// EnemyShutDown and the hero meeting a monster gets ShutdownProccess, both returning true.
        /// A monster meeting anything else gets Turn and the hero meeting a non-monster gets Jump,
        /// both returning false.
        /// </summary>
        public override bool StopMove(CharacterBase character)
        {
            if (HasEnity)
            {
                if (character.EntityType == EntityType.Monster)
                {
                    if (GetOnEntity().EntityType == EntityType.Player)
                    {
                        character.SetCharactorState(CharactorState.EnemyShutDown);
                        return true;
                    }
                    if (GetOnEntity().EntityType == EntityType.Monster)
                    {
                        character.SetCharactorState(CharactorState.Turn);
                        return false;
                    }
                    character.SetCharactorState(CharactorState.Turn);
                }
                else if (character.EntityType == EntityType.Player)
                {
                    if (GetOnEntity().EntityType == EntityType.Monster)
                    {
                        character.SetCharactorState(CharactorState.ShutdownProccess);
                        return true;
                    }
                    character.SetCharactorState(CharactorState.Jump);
                }
                return false;
            }
            character.SetCharactorState(CharactorState.Walk);
            return true;
        }
        /// <summary>
        /// Empty grass accepts only water, which is then marked Sustain. On an occupied tile, wind
        /// on a monster turns it (TurnProccess) and fire on water is accepted. Both of these lock
        /// the tile with UnReplace, so HasLandBase.SetOnEntity ignores later changes. Every other
        /// case is refused.
        /// </summary>
        public override bool StopLayDown(ItemBase item)
        {
            if (!HasEnity)
            {
                if (item.EntityType == EntityType.WaterBall)
                {
                    item.Sustain = true;
                    return true;
                }
            }
            else
            {
                if (GetOnEntity().EntityType == EntityType.Monster && item.EntityType == EntityType.WindBall)
                {
                    (GetOnEntity() as Monster).MonsterState = CharactorState.TurnProccess;
                    UnReplace = true;
                    return true;
                }
                else if (GetOnEntity().EntityType == EntityType.WaterBall && item.EntityType == EntityType.FireBall)
                {
                    GetOnEntity();

                    UnReplace = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same tests as StopLayDown but with no side effects, so a placement can be checked before
        /// it happens.
        /// </summary>
        public override bool StopLay(ItemBase item)
        {
            if (!HasEnity)
            {
                if (item.EntityType == EntityType.WaterBall)
                {
                    return true;
                }
            }
            else
            {
                if (GetOnEntity().EntityType == EntityType.Monster && item.EntityType == EntityType.WindBall)
                {
                    return true;
                }
                else if (GetOnEntity().EntityType == EntityType.WaterBall && item.EntityType == EntityType.FireBall)
                {
                    return true;
                }
            }
            return false;
        }
        public override void SetNormalSprite()
        {
            SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "Grass1"));
        }
        /// <summary>
        /// Only water changes the sprite; any other item leaves it as is.
        /// </summary>
        public override void NormalSpriteCutEffect(ItemBase item)
        {
            if (item.EntityType == EntityType.WaterBall)
            {
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "Grass2"));
            }
        }
    }
}
