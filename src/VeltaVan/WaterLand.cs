/*
 * Water tile rules. An empty tile accepts only a water orb, a tile holding a monster accepts only
 * a wind orb, and whether a character may step on depends on who moves and what stands there.
 * StopLay only answers whether the orb can go here. StopLayDown gives the same answer and, in the
 * monster case, also changes the monster's state and marks the tile. NormalSpriteCutEffect swaps
 * in the second water sprite when a water orb lands.
 */
using UnityEngine;

namespace VeltaVan
{
    public class WaterLand : HasLandBase
    {
        public WaterLand(VeltaVan.SGLand land) : base(land) { EntityType = EntityType.WaterLand; }
        /// <summary>
        /// An empty tile accepts nothing but a water orb, and an occupied tile refuses a water orb
        /// even when the occupant is not a monster.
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
                    return true;
            }
            return false;
        }
        public override void SetNormalSprite()
        {
            SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/","WaterLand"));
        }
        public override void NormalSpriteCutEffect(ItemBase item)
        {
            // Example: when a water orb lands, its holder is registered through AddCancelItem and
            // the sprite becomes WaterLand2; any other item leaves the sprite as it was.
            if (item.EntityType == EntityType.WaterBall)
            {
                GameRoot.Instance.ItemController.AddCancelItem(item.HasLand);
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/",  "WaterLand2"));
            }
        }
        public override bool StopLayDown(ItemBase item)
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
                // Same test as StopLay, but here the monster is set to TurnProccess and the tile
                // is marked UnReplace.
                if (GetOnEntity().EntityType == EntityType.Monster && item.EntityType == EntityType.WindBall)
                {
                    (GetOnEntity() as Monster).MonsterState = CharactorState.TurnProccess;
                    UnReplace = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sets the mover's state as a side effect and returns whether it may enter. Example: a
        /// monster moving onto a player gets EnemyShutDown and true; a monster moving onto another
        /// monster gets Turn and false, returning before the reset below.
        /// </summary>
        public override bool StopMove(CharacterBase character)
        {
            if (!HasEnity)
            {
                character.SetCharactorState(CharactorState.Walk);
                return true;
            }
            else
            {
                if (character.EntityType == EntityType.Monster)
                {
                    if (GetOnEntity().EntityType == EntityType.Player)
                    {
                        character.SetCharactorState(CharactorState.EnemyShutDown);
                        return true;
                    }
                    else if (GetOnEntity().EntityType == EntityType.Monster)
                    {
                        character.SetCharactorState(CharactorState.Turn);
                        return false;
                    }
                    else if (GetOnEntity().EntityType == EntityType.WaterBall)
                    {
                        character.SetCharactorState(CharactorState.Walk2);
                        return true;
                    }
                }
                else if (character.EntityType == EntityType.Player)
                {
                    if (GetOnEntity().EntityType == EntityType.Monster)
                    {
                        character.SetCharactorState(CharactorState.ShutdownProccess);
                        return true;
                    }
                    else if (GetOnEntity().EntityType == EntityType.WaterBall)
                    {
                        character.SetCharactorState(CharactorState.Walk2);
                        return true;
                    }
                }
            }
            // Every unmatched pair, such as a player moving onto a player or anyone moving onto a
            // wind orb, ends here with None and false.
            character.SetCharactorState(CharactorState.None);
            return false;
        }
    }
}
