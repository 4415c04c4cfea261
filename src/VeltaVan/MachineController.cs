/*
 * Tracks the level's lasers and lets each one act on the game during a turn. Adding ignores
 * duplicates with a warning. Removing clears the laser's land link, takes it out of the list and
 * destroys its object at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VeltaVan
{
    public class MachineController
    {
        private List<Laser> m_Lasers = new List<Laser>();

        public List<Laser> Lasers
        {
            get => m_Lasers;
            set => m_Lasers = value;
        }

        public void AddLaser(Laser laser)
        {
            if (Lasers.Contains(laser))
            {
                Log.WarningFormat("当前{0} 中的 entityBase  value 重复", laser.ID);
                return;
            }

            Lasers.Add(laser);
        }

        public void RemoveLaser(Laser laser)
        {
            if (!Lasers.Contains(laser))
            {
                Log.WarningFormat("当前{0} 中的 entityBase ID key 不存在", laser.ID);
                return;
            }

            laser.HasLand = null;
            Lasers.Remove(laser);
            GameObject.Destroy(laser.EntityTransform.gameObject);
            
        }


        /// <summary>
        /// With no lasers this returns at once; otherwise lasers act in the order they were added.
        /// </summary>
        public void LasersAction(SurvivalGame game)
        {
            if (m_Lasers.Count <= 0)
            {
                return;
            }

            foreach (var laser in m_Lasers)
            {
                laser.OnAction(game);
            }
        }
        
        
        
    }
}
