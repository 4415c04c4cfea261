/*
 * Describes one named turn phase with a time interval (default 1), a loop flag (default true) and
 * a hook that runs when the phase starts. BourtAction logs the start and invokes the hook, while
 * BoutOver only logs; the interval and loop flag are only stored here.
 */
using System;
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// 代表着玩家控制时间或者敌人控制时间
    /// </summary>
    public class Bout 
    {
        /// <summary>
        /// 回合名称
        /// </summary>
        public string BoutName { get; private set; }
        /// <summary>
        /// 时间间隔
        /// </summary>
        public float TimeInterval { get; private set; }
        /// <summary>
        /// 是否循环
        /// </summary>
        public bool Loop { get; private set; }

        public Bout(string boutName)
        {
            this.BoutName = boutName;
            Loop = true;
            TimeInterval = 1f;
        }

        /// <summary>
        /// 执行之前的工作
        /// </summary>
        public System.Action BourtActionEvent;
        public void BourtAction()
        {
            Log.Info(BoutName + " begin");
            // Nothing runs when no handler is attached.
            BourtActionEvent?.Invoke();
        }

        public void BoutOver()
        {
            Log.Info(BoutName + " over");
        }

        public void SetTimeInterval(float timeInterval)
        {
            TimeInterval = timeInterval;
        }

        public void SetLoop(bool value)
        {
            Loop = value;
        }
    }
}
