/*
 * Holds six named bouts in a fixed order, starting at index 0. BoutTansition wraps the public
 * index by the bout count and runs that bout's action. It does not advance index itself, so
 * callers step it, for example index 6 becomes 0 and runs BeginAnimationBout again. After
 * OnRelease the list is null, so BoutTansition must not be called again.
 */
using System.Collections.Generic;
using VeltaVan;
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// 游戏轮次控制
    /// </summary>
    public class BoutController
    {
        private List<Bout> m_BoutList = null;

        private Bout m_CurrentBout;
        public int index = 0;
        private int m_BoutAmount;
        public BoutController()
        {
            m_BoutList = new List<Bout>();
            m_BoutList.Add(new Bout("BeginAnimationBout"));
            m_BoutList.Add(new Bout("PlayerControllerBout"));
            m_BoutList.Add(new Bout("RoleActionBout"));
            m_BoutList.Add(new Bout("MonsterActionBout"));
            m_BoutList.Add(new Bout("MachineActionBout"));
            m_BoutList.Add(new Bout("OverActionBout"));
            index = 0;


            m_BoutAmount = m_BoutList.Count;
            m_CurrentBout = m_BoutList[index];
        }

        public void BoutTansition()
        {
            index %= m_BoutAmount;
            m_CurrentBout = m_BoutList[index];
            m_CurrentBout.BourtAction();
        }

        public void OnRelease()
        {
            m_BoutList.Clear();
            m_BoutList = null;
            m_CurrentBout = null;
        }
    }
}
