/*
 * A spike tile switched by SetEnabled. Turning it on loads the SpearOnGear sprite and at once
 * removes a monster standing on it through the character controller, or calls PlayerDid on the
 * player. Turning it off only loads SpearOffGear. StopMove checks the enabled flag first, so an
 * active spike shuts down any walker regardless of occupant. On an empty spike every drop returns
 * false; the only true is a wind ball onto a monster.
 */
using VeltaVan;
namespace VeltaVan
{
    /// <summary>
    /// 主动石刺
    /// </summary>
    public class Stab : HasLandBase
    {
        /// <summary>
        /// Starts off; only SetEnabled changes it.
        /// </summary>
        private bool enabled = false;

        public void SetEnabled(bool value)
        {
            enabled = value;
            if (enabled)
            {
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/SpearOnGear"));
                // Occupant handling runs only when enabling; disabling never affects what stands
                // on the tile.
                if (HasEnity)
                {
                    if (this.m_OnEntity.EntityType == EntityType.Monster)
                    {
                        GameRoot.Instance.CharactorController.RemoveMonster((Monster)this.m_OnEntity);
                        Log.Info("删除怪物");
                    }
                    else if (this.m_OnEntity.EntityType == EntityType.Player)
                    {
                        GameRoot.Instance.CharactorController.Player.PlayerDid();
                    }
                }
            }
            else
            {
                SetSprite(Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/SpearOffGear"));
            }
        }
        public Stab(SGLand land) : base(land)
        {
            this.EntityType = EntityType.Stab;
        }
        public override bool StopMove(CharacterBase character)
        {
            // Checked before occupancy, so an enabled spike gives ShutdownProccess even to a
            // character entering an empty tile.
            if (enabled)
            {
                character.SetCharactorState(CharactorState.ShutdownProccess);
                return true;
            }
            if (!HasEnity)
            {
                character.SetCharactorState(CharactorState.Walk);
                return true;

            }
            // Unlike the other tiles, every path here returns true, including a monster turning
            // back from another monster and the None fallback.
            if (character.EntityType == EntityType.Monster)
            {
                if (GetOnEntity().EntityType == EntityType.Player)
                {
                    character.SetCharactorState(CharactorState.EnemyShutDown);
                    return true;
                }
                else
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    character.SetCharactorState(CharactorState.Turn);
                    return true;
                }
            }else
            if (character.EntityType == EntityType.Player)
            {
                if (GetOnEntity().EntityType == EntityType.Monster)
                {
                    character.SetCharactorState(CharactorState.ShutdownProccess);
                    return true;
                }
              
            }
            character.SetCharactorState(CharactorState.None);

            return true;
            
        }

      
        public override bool StopLayDown(ItemBase item)
        {
            // An empty spike returns false for every item, with no type check.
            if (!HasEnity)
            {
                return false;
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

 
        /// <summary>
        /// Same result as StopLayDown without changing the monster or UnReplace.
        /// </summary>
        public override bool StopLay(ItemBase item)
        {
            if (!HasEnity)
            {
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

    }
}
