/*
 * Base for a game mode, with one abstract method per game state. Assigning GameState stores and
 * logs the new value, then calls the matching method: GameStart, GameSuccess, GameFail, GamePause,
 * GameReset or BackMenu. Values not in the switch, such as Default, are only stored. After the
 * handler runs, any state other than GameStart and Default sets m_CancelBout to true. BoutDoing
 * and m_CancelBout are plain flags left for subclasses and callers to manage.
 */
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// 游戏基类
    /// </summary>
    public abstract class GameBase:IGameBase, IProcess
    {

        /// <summary>
        /// 游戏场景模式
        /// </summary>
        public abstract GameMode GameMode { get; }
        /// <summary>
        /// 游戏开始设计
        /// </summary>
        public abstract void GameStart();

        /// <summary>
        /// 游戏成功设计
        /// </summary>
        public abstract void GameSuccess();

        /// <summary>
        /// 游戏失败设计
        /// </summary>
        public abstract void GameFail();

        /// <summary>
        /// 游戏重置设计
        /// </summary>
        public abstract void GameReset();

        /// <summary>
        /// 游戏暂停设计
        /// </summary>
        public abstract void GamePause();
        
        public abstract void BackMenu();
        
        
        

        private GameState m_GameState = GameState.Default;
        
        public GameState GameState
        {
            get { return m_GameState; }

            set
            {
                m_GameState = value;
                Log.Info(m_GameState.ToString());
                // For example, assigning GameFail logs it, runs GameFail, and then sets
                // m_CancelBout to true; assigning GameStart runs GameStart and leaves the flag as
                // it was.
                switch (m_GameState)
                {
                    case GameState.GameStart:
                    {
                        GameStart();
                        break;
                    }
                    case GameState.GameSucceed:
                    {
                        GameSuccess();
                        break;
                    }
                    case GameState.GameFail:
                    {
                        GameFail();
                        break;
                    }
                    case GameState.GamePause:
                    {
                        GamePause();
                        break;
                    }
                    case GameState.GameReset:
                    {
                        GameReset();
                        break;
                    }
                    
                    case GameState.BackMenu:
                    {
                        BackMenu();
                        break;
                    }
                }

                // This runs after the handler and reads the property again, so a handler that
                // assigned another state affects this test.
                if (this.GameState != GameState.GameStart &&this.GameState!= GameState.Default)
                {
                    this.CancelBoutState(true);
                }
            }
        }


        public bool BoutDoing = false;
        protected bool m_CancelBout = false;


        /// <summary>
        /// The parameter defaults to true, so clearing the flag requires passing false explicitly.
        /// </summary>
        public void CancelBoutState(bool value = true)
        {
            this.m_CancelBout = value;
        }

        /// <summary>
        /// 场景创建
        /// </summary>
        public virtual void OnInit()
        {

        }
        /// <summary>
        /// 场景更新
        /// </summary>
        public virtual void OnUpdate()
        {

        }
        public virtual void OnRelease()
        {

        }
    }
}
