/*
 * EntityBaseMono forwards Unity's mouse callbacks to assignable delegates. Land is a plain ground
 * tile that decides what a character does on stepping onto it and whether a placed item acts on
 * what stands there. StopMove picks a state from the mover's type and the occupant's type. It
 * returns true for an empty tile and for outcomes that end the move: death, success, a fragment
 * pickup, a monster reaching the player, or a monster meeting the girl. It returns false when the
 * mover turns or jumps. StopLay tests whether a wind ball would act on an occupant, and
 * StopLayDown applies that effect.
 */
using VeltaVan;
using UnityEngine;

namespace DefaultNamespace
{
    public class EntityBaseMono : MonoBehaviour
    {
        /// <summary>
        /// Each delegate is optional; the OnMouse methods below skip unset ones through the
        /// null-conditional call.
        /// </summary>
        public System.Action MouseEnter;
        public System.Action MouseDown;
        public System.Action MouseExit;
        public System.Action MouseUp;
        public System.Action MouseOver;

        public void OnMouseEnter()
        {
            MouseEnter?.Invoke();
        }

        public void OnMouseDown()
        {
            MouseDown?.Invoke();
        }

        public void OnMouseExit()
        {
            MouseExit?.Invoke();
        }

        public void OnMouseUp()
        {
            MouseUp?.Invoke();
        }

        public void OnMouseOver()
        {
            MouseOver?.Invoke();
        }
    }

    public class Land : HasLandBase
    {
        public Land(SGLand land) : base(land)
        {
            EntityType = EntityType.Land;
        }

        /// <summary>
        /// Every branch past the empty-tile check assumes GetOnEntity returns the occupant because
        /// HasEnity is true.
        /// </summary>
        public override bool StopMove(CharacterBase character)
        {
            if (!HasEnity)
            {
                character.SetCharactorState(CharactorState.Walk);
                return true;
            }

            // A monster turns back from most occupants; it only ends the move on the player, the
            // girl, or a fire ball whose PickUp is true.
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
                else if (GetOnEntity().EntityType == EntityType.SoilBall)
                {
                    character.SetCharactorState(CharactorState.Turn);
                    return false;
                }
                else if (GetOnEntity().EntityType == EntityType.FireBall)
                {

                    var fireItem = GetOnEntity() as FireItem;
                    // PickUp is nullable, so both null and false take the turn path below.
                    if (fireItem.PickUp != null && fireItem.PickUp.Value == true)
                    {
                        character.SetCharactorState(CharactorState.ShutdownProccess);
                        return true;
                    }

                    character.SetCharactorState(CharactorState.Turn);
                    return false;
                }
                else if (GetOnEntity().EntityType == EntityType.DebrisItem)
                {
                    character.SetCharactorState(CharactorState.Turn);
                    return false;
                }
                else if (GetOnEntity().EntityType == EntityType.Girl)
                {
                    character.SetCharactorState(CharactorState.Turn);
                    return true;
                }
                else if (GetOnEntity().EntityType == EntityType.Laster)
                {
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
                else if (GetOnEntity().EntityType == EntityType.Girl)
                {
                    character.SetCharactorState(CharactorState.SucceedProccess);
                    return true;
                }
                else if (GetOnEntity().EntityType == EntityType.SoilBall)
                {
                    character.SetCharactorState(CharactorState.Jump);
                    return false;
                }
                else if (GetOnEntity().EntityType == EntityType.FireBall)
                {

                    var fireItem = GetOnEntity() as FireItem;
                    if (fireItem.PickUp != null && fireItem.PickUp.Value == true)
                    {
                        character.SetCharactorState(CharactorState.ShutdownProccess);
                        return true;
                    }

                    character.SetCharactorState(CharactorState.Jump);
                    return false;
                }
                else if (GetOnEntity().EntityType == EntityType.DebrisItem)
                {
                    character.SetCharactorState(CharactorState.Debris);
                    // Stores the fragment's ID on the character along with the Debris state.
                    character.DebrisId = GetOnEntity().ID;
                    return true;
                }
                else if (GetOnEntity().EntityType == EntityType.WaterBall)
                {
                    character.SetCharactorState(CharactorState.Jump);
                    return false;
                }
                else if (GetOnEntity().EntityType == EntityType.WindBall)
                {
                    character.SetCharactorState(CharactorState.Jump);
                    return false;
                }
                else if (GetOnEntity().EntityType == EntityType.Laster)
                {
                    character.SetCharactorState(CharactorState.Jump);
                    return false;
                }
            }


            // Any mover or occupant pair not matched above, such as a monster meeting a water
            // ball, ends here with None and false.
            character.SetCharactorState(CharactorState.None);
            return false;

        }

        /// <summary>
        /// Only a wind ball on a tile holding a monster or a laser has an effect: the occupant's
        /// state becomes TurnProccess and UnReplace is set. Every other case returns false and
        /// changes nothing.
        /// </summary>
        public override bool StopLayDown(ItemBase item)
        {

            if (!HasEnity)
            {
                return false;
            }

            if (item.EntityType == EntityType.WindBall)
            {
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    (GetOnEntity() as Monster).MonsterState = CharactorState.TurnProccess;
                    UnReplace = true;
                    return true;
                    
                }

                if (GetOnEntity().EntityType == EntityType.Laster)
                {
                    (GetOnEntity() as Laser).LaserState = CharactorState.TurnProccess;
                    UnReplace = true;
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Uses the same conditions as StopLayDown without changing any state.
        /// </summary>
        public override bool StopLay(ItemBase item)
        {
            if (!HasEnity)
            {
                return false;
            }

            if (item.EntityType == EntityType.WindBall)
            {
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    return true;
                }

                if (GetOnEntity().EntityType == EntityType.Laster)
                {
                    return true;
                }
            }



            return false;
        }

        /// <summary>
        /// 普通地面的精灵特效
        /// </summary>
        /// <param name="item"></param>
        public override void NormalSpriteCutEffect(ItemBase item)
        {
            base.NormalSpriteCutEffect(item);
        }
    }
}
