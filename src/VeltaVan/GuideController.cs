/*
 * Collects hint actions in a first-in, first-out queue that starts empty, with the hint state set
 * to HintNone. Null actions are dropped. In both overloads that take a callback, the callback runs
 * right after queuing, not when a queued action later runs.
 */
using UnityEngine;
using System.Collections.Generic;
using VeltaVan;
using LitJson;
using System;
using DG.Tweening;


namespace VeltaVan
{
    public class GuideController
    {
        private Queue<SGGuide> m_GuideQueue;


        private HintState m_CurrentHintState;

        public GuideController()
        {
            HintQueue = new Queue<Action>();
            m_CurrentHintState = HintState.HintNone;
        }

        private Queue<Action> HintQueue;

        public void GuideCalling()
        {
        }


        public void Enqueue(Action action, Action callback)
        {
            Enqueue(action);
            callback?.Invoke();
        }


        public void Enqueue(Action action)
        {
            if (action == null)
            {
                return;
            }

            HintQueue.Enqueue(action);
        }

        /// <summary>
        /// Actions are queued in array order and null entries are skipped; the callback runs once,
        /// after the last one is queued.
        /// </summary>
        public void Enqueue(Action callback, params Action[] actions)
        {
            for (int i = 0; i < actions.Length; i++)
            {
                Enqueue(actions[i]);
            }

            callback?.Invoke();
        }

        public object m_ClickObj;
        public List<Point> m_points;

        /// <summary>
        /// The queue is nulled here, so no Enqueue call may follow.
        /// </summary>
        public void OnRelease()
        {
            HintQueue.Clear();
            HintQueue = null;
        }
    }
}
