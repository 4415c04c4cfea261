/*
 * Holds the hero, the companion and the monster list, and runs each side's turn by calling its
 * MoveAction with the shared SurvivalGame. A step sound plays before the hero's turn and before
 * the monsters' turn. When no monsters are left, the monster turn reports MonsterActionFinish at
 * once so the bout can move on. Adding and removing monsters keeps the list free of duplicates.
 * OnRelease releases every character and then drops the references, so it must be the last call
 * made on the controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Debug = System.Diagnostics.Debug;

namespace VeltaVan
{
    public class CharactorController
    {
        /// <summary>
        /// 玩家
        /// </summary>
        private Player m_Player;

        /// <summary>
        /// 女孩
        /// </summary>
        private Girl m_Girl;

        /// <summary>
        /// 怪物
        /// </summary>
        private List<Monster> m_Monsters = new List<Monster>();


        private Queue<Monster> m_MonsterFinish = new Queue<Monster>();

        public Player Player
        {
            get => m_Player;
            set => m_Player = value;
        }

        public Girl Girl
        {
            get => m_Girl;
            set => m_Girl = value;
        }

        /// <summary>
        /// Girl and Player are dereferenced without a null check, so both must be set before this
        /// runs; each monster is released before the list is cleared and nulled.
        /// </summary>
        public void OnRelease()
        {
            m_Girl.Release();
            m_Player.Release();
            foreach (var monster in m_Monsters)
            {
                monster.Release();
            }

            m_Player = null;
            m_Girl = null;
            m_Monsters.Clear();
            m_Monsters = null;
        }


        public void PlayerAction(SurvivalGame game)
        {
            if (Player == null)
            {
                Log.Warning("  " + nameof(CharacterController) + " on Player is null Refenerce");
                return;
            }

            Singletone<AudioManager>.Instance.PlaySound("HeroStep");

            Player.MoveAction(game);
        }

        public void MonsterAction(SurvivalGame game)
        {
            // With an empty list the bout moves straight to MonsterActionFinish; when monsters
            // exist, this method does not report that state itself.
            if (m_Monsters.Count <= 0)
            {
                game.TransitionBoutState(BoutState.MonsterActionFinish);
                return;
            }

            // One step sound covers the whole monster turn, not one sound per monster.
            Singletone<AudioManager>.Instance.PlaySound("MonsterStep");
            for (int i = 0; i < Monsters.Count; i++)
            {
                Monsters[i].MoveAction(game);
            }
        }


        public void GirlAction(SurvivalGame game)
        {
            if (Girl == null)
            {
                Log.Warning("  " + nameof(CharacterController) + " on Girl is null Refenerce");
                return;
            }

            Girl.MoveAction(game);
        }

        public List<Monster> Monsters
        {
            get => m_Monsters;
            set => m_Monsters = value;
        }


        /// <summary>
        /// 显示怪物的位置提示
        /// </summary>
        public void HintMonstersPath()
        {
            // Each monster builds its own land path hints; with no monsters the loop simply does
            // nothing.
            for (int i = 0; i < m_Monsters.Count; i++)
            {
                m_Monsters[i].SetLandPathHints();
            }
        }

        /// <summary>
        /// 关闭怪物的路径提示
        /// </summary>
        public void ColseHintMonstersPath()
        {
            if (m_Monsters.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < m_Monsters.Count; i++)
            {
                m_Monsters[i].ShowHintMonster(false);
            }
        }

        /// <summary>
        /// A monster already in the list is logged and ignored, so each instance is moved at most
        /// once per turn.
        /// </summary>
        public void AddMonster(Monster monster)
        {
            if (Monsters.Contains(monster))
            {
                Log.WarningFormat("当前{0} 中的 entityBase  value 重复", monster.ID);
                return;
            }

            Monsters.Add(monster);
        }

        public void RemoveMonster(Monster monster)
        {
            if (!Monsters.Contains(monster))
            {
                Log.WarningFormat("当前{0} 中的 entityBase ID key 不存在", monster.ID);
                return;
            }

            // The land link is cleared and the monster leaves the list before its death plays, so
            // later turns no longer move it.
            monster.HasLand = null;
            Monsters.Remove(monster);

            monster.ShowHintMonster(false);
            monster.ResetHints();
            Singletone<AudioManager>.Instance.PlaySound("MonsterDeath");
            // The object is destroyed only inside the death callback, so it stays in the scene
            // until SetPlayerDie invokes it; the finish counter is bumped with true at that same
            // point.
            monster.SetPlayerDie(() =>
            {
                GameRoot.Instance.MonsterFinishCounter(true);
                UnityEngine.Object.Destroy(monster.EntityTransform.gameObject);
            });
        }
    }
}
