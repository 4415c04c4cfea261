/*
 * Moves a monster back and forth along a fixed path on the grid. OnInit loads nine sprites,
 * indexes the path tiles by land ID, binds the map grid and then the sprite renderer, in that
 * order because the renderer setup already shows an idle sprite. On each MoveAction, MoveStep is
 * applied to m_Point and the tile found there in landBases decides the outcome. The monster
 * reverses if it is off the path or turning, stays put if the tile's StopMove refuses, or else
 * tweens onto the tile and occupies it. Turn completion reaches GameRoot through
 * MonsterFinishCounter, either after the tween or 0.35 seconds after a reversal.
 */
using DG.Tweening;
using VeltaVan;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// A grid cell given as XPoint and YPoint, used as indices into landBases.
    /// </summary>
    public class Point
    {
        public int XPoint;
        public int YPoint;
    }
    public class Monster : CharacterBase
    {
        /// <summary>
        /// The monster's walking cursor: MoveStep is applied to it, and it then indexes landBases
        /// for the target tile.
        /// </summary>
        private Point m_Point = null;
        private LandBase[,] landBases;
        /// <summary>
        /// Path tiles keyed by land ID. A target tile whose ID is missing counts as off the path
        /// and makes the monster turn back.
        /// </summary>
        private Dictionary<int, SGPathline> m_Pathline = null;
        /// <summary>
        /// Tiles marked with the monster hint; only slot 1 is assigned in this class.
        /// </summary>
        private LandBase[] m_LandPathHints = new LandBase[2];
        /// <summary>
        /// The running move tween, killed on Release.
        /// </summary>
        private Tween m_Tween = null;

        private LandBase m_Currentland;
        /// <summary>
        /// Indices 0 to 3 hold the idle sprites and 4 to 7 the move sprites, each for Up, Down,
        /// Left and Right, where Up uses the back view. Index 8 holds the death sprite.
        /// </summary>
        private Sprite[] m_PlayerSprites;
        private SpriteRenderer m_SpriteRenderer;
        private Sprite m_CurrentSprite;
        public override void Release()
        {
            m_Tween.Kill();
            m_Point = null;
            landBases = null;
            m_Pathline = null;
            base.Release();
        }

        public CharactorState MonsterState
        {
            get
            {
                return m_CharactorState;
            }
            set
            {
                m_CharactorState = value;
            }
        }
        public Monster(SGCharacter character,HasLandBase hasLand) : base(character,hasLand)
        {
            EntityType = EntityType.Monster;
            m_Point = new Point();
            m_Pathline = new Dictionary<int, SGPathline>();
            m_CharactorState = CharactorState.None;
            
        }

        public void OnInit(SurvivalGame game,Transform transform)
        {
            // Sprites must load before SetSpriteRenderer, which shows an idle sprite from
            // m_PlayerSprites at once. The assignment inside that call also stores the transform
            // as EntityTransform.
            SpriteInitData();
            PathLineInit(game);
            MapInit(game);
            PathInit();
            SetSpriteRenderer(EntityTransform = transform);
        }

        /// <summary>
        /// Moves slot 1's hint to the tile found at m_Point after MoveStep, clearing the old tile's
        /// flag first. If that tile is off the path, the slot is emptied and no new tile is marked.
        /// </summary>
        public void SetLandPathHints()
        {
            MoveStep(m_Point, 1);//第一步

            LandBase landBase = landBases[m_Point.XPoint, m_Point.YPoint];

            if (m_LandPathHints[1] != null)
            {
                m_LandPathHints[1].IsMonsterHint = false;
            }
            if(m_Pathline.ContainsKey(landBase.ID))
            {
                m_LandPathHints[1] = landBase;
            }
            else
            {
                m_LandPathHints[1] = null;
            }


            ShowHintMonster(true);
        }

        /// <summary>
        /// Sets the hint flag, the enabled state and the monster hint sprite on each non-null slot.
        /// The flag is set to true even when value is false.
        /// </summary>
        public void ShowHintMonster(bool value)
        {
            for (int i = 0; i < m_LandPathHints.Length; i++)
            {
                if (m_LandPathHints[i] != null)
                {
                    m_LandPathHints[i].IsMonsterHint = true;
                    m_LandPathHints[i].SetEnbale(value);
                    m_LandPathHints[i].SetHintSprite("Battle_Mouse_Monster");
                }
            }
        }

        

        private void SpriteInitData()
        {
            m_PlayerSprites = new Sprite[9];

            m_PlayerSprites[0] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "backIdle");
            m_PlayerSprites[1] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "frontIdle");
            m_PlayerSprites[2] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "leftIdle");
            m_PlayerSprites[3] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "rightIdle");

            m_PlayerSprites[4] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "backMove");
            m_PlayerSprites[5] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "frontMove");
            m_PlayerSprites[6] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "leftMove");
            m_PlayerSprites[7] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "rightMove");

            m_PlayerSprites[8] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Monster/", "die");

        }

        private void MapInit(SurvivalGame game)
        {
            landBases = game.map.MapData;
        }

        public void PathInit()
        {
            // With no path lines the dictionary stays empty, so every tile counts as off the path
            // and the monster reverses on each MoveAction.
            if(Pathlines.Count <= 0)
            {
                Log.WarningFormat("当前 {0} 中路线找不到 ",typeof(Point).Name);
                return;
            }
            foreach (var path in Pathlines)
            {
                // Dictionary.Add throws ArgumentException if two path lines share a LandID.
                m_Pathline.Add(path.LandID, path);
            }
        }

        /// <summary>
        /// Returns the tile's own StopMove answer for this monster. In Walk2 it also applies a
        /// two-step MoveStep and checks the tile at m_Point, discarding that result. In Turn it
        /// reverses.
        /// </summary>
        public bool StopMove(LandBase entity)
        {
            if(entity == null)
            {
                Log.Warning(string.Format(" current {0} monster is stopMove parameter {1} is not Refenerce", ID,typeof(EntityBase).Name));
                return false;
            }
            bool temp = entity.StopMove(this);

            switch (m_CharactorState)
            {
                case CharactorState.Walk2:
                    MoveStep(m_Point, 2);
                    entity = landBases[m_Point.XPoint, m_Point.YPoint];
                    StopMove(entity);
                    break;

                case CharactorState.Turn:

                    DirTransition();
                    break;

            }
            return temp;
        }
        /// <summary>
        /// Works like the overload above but on m_Currentland. In Walk2 it retargets m_Currentland
        /// and returns the answer for that later tile instead of the first.
        /// </summary>
        public bool StopMove()
        {
            if (m_Currentland == null)
            {
                Log.Warning(string.Format(" current {0} monster is stopMove parameter {1} is not Refenerce", ID, typeof(EntityBase).Name));
                return false;
            }
            bool temp = m_Currentland.StopMove(this);

            switch (m_CharactorState)
            {
                case CharactorState.Walk2:
                    MoveStep(m_Point, 2);
                    m_Currentland = landBases[m_Point.XPoint, m_Point.YPoint];
                    return StopMove(m_Currentland);

                case CharactorState.Turn:

                    DirTransition();
                    break;

            }
            return temp;
        }
        public override void MoveAction(SurvivalGame game)
        {
            
           
            base.MoveAction(game);

            MoveStep(m_Point, 1);


            m_Currentland = landBases[m_Point.XPoint, m_Point.YPoint];


            // A pending turn is spent here: the state becomes Turn and the monster reverses
            // without leaving its tile.
            if (m_CharactorState == CharactorState.TurnProccess)
            {
                m_CharactorState = CharactorState.Turn;
                DirTransition();
                return;
            }
            if (m_Pathline.ContainsKey(m_Currentland.ID))
            {
                // A false answer from the tile keeps the monster in place and starts no tween.
                if (!StopMove())
                {
                    return;
                }

            }
            else
            {
                // Off the path: the monster reverses, which also schedules the finish report.
                DirTransition();

                return;
            }

            SetPlayerMoveState();

            // The duration is Speed times 0.1 seconds, so Speed 5 gives 0.5 seconds. The target is
            // the tile's position shifted 0.4 along the world forward axis.
            m_Tween = EntityTransform.DOMove(m_Currentland.EntityTransform.position + Vector3.forward * 0.4f, Speed * 0.1f).OnComplete(delegate {
                SetPlayerIdleState();
                

                // Occupancy switches only after the tween ends. The old tile is emptied first, and
                // the new one is taken only if it is a HasLandBase; otherwise HasLand keeps
                // pointing at the emptied tile.
                HasLand.SetOnEntity(null);



                HasLandBase tempLand = m_Currentland as HasLandBase;
                if (tempLand != null)
                {
                    tempLand.SetOnEntity(this);
                    HasLand = tempLand;
                }




                // Sets the final position directly, to the same value the tween aims at.
                EntityTransform.position = m_Currentland.EntityTransform.position + Vector3.forward * 0.4f;
                // EnemyShutDown kills the player and ShutdownProccess removes this monster. Only
                // in other states does the monster report its finish to GameRoot.
                if(MonsterState == CharactorState.EnemyShutDown)
                {
                    game.CharacterController.Player.PlayerDid();
                }
                else if(MonsterState == CharactorState.ShutdownProccess)
                {
                    
                    game.CharacterController.RemoveMonster(this);
                }
                else
                {
                    GameRoot.Instance.MonsterFinishCounter(false);
                }
                
            });
        }

        /// <summary>
        /// Reverses the facing; any direction other than the four becomes None with a warning. The
        /// finish report comes 0.35 seconds later under the key ID plus "1", which differs from the
        /// ID key used by SetPlayerSprite's delayed action.
        /// </summary>
        public void DirTransition()
        {
            switch (DirState)
            {
                case DirState.Up:
                    DirState = DirState.Down;
                    break;
                case DirState.Down:
                    DirState = DirState.Up;
                    break;
                case DirState.Left:
                    DirState = DirState.Right;
                    break;
                case DirState.Right:
                    DirState = DirState.Left;
                    break;
                default:
                    DirState = DirState.None;
                    Log.Warning("当前monster没有方向");
                    break;
            }
            SetPlayerIdleState();
            Singletone<TimeManager>.Instance.AddDely(this.ID + "1", delegate {
                MonsterState = CharactorState.Finish;
                GameRoot.Instance.MonsterFinishCounter(false);
            }, 0.35f);
        }

        public void SetSpriteRenderer(Transform transform)
        {
            m_SpriteRenderer = transform.GetComponent<SpriteRenderer>();
            SetPlayerIdleState();
        }

        //设置贴图的四个移动方向Idle
        public void SetPlayerSprite(int index)
        {
            m_SpriteRenderer.sprite = m_PlayerSprites[index];
            m_CurrentSprite = m_PlayerSprites[index];
        }

        public void SetPlayerSprite(int index, Action action)
        {
            m_SpriteRenderer.sprite = m_PlayerSprites[index];
            m_CurrentSprite = m_PlayerSprites[index];
            // The sprite shows at once, and action runs 0.35 seconds later through the timer keyed
            // by ID.
            Singletone<TimeManager>.Instance.AddDely(this.ID + "", action, 0.35f);
        }

        //设置四向Move动态贴图
        public void SetPlayerMoveState()
        {
            if (DirState == DirState.Up)
            {
                SetPlayerSprite(4);
            }
            else if (DirState == DirState.Down)
            {

                SetPlayerSprite(5);
            }
            else if (DirState == DirState.Left)
            {

                SetPlayerSprite(6);
            }
            else if (DirState == DirState.Right)
            {

                SetPlayerSprite(7);
            }

        }



        //设置四向Idle动态贴图
        public void SetPlayerIdleState()
        {
            if (DirState == DirState.Up)
            {
                SetPlayerSprite(0);

            }
            else if (DirState == DirState.Down)
            {

                SetPlayerSprite(1);

            }
            else if (DirState == DirState.Left)
            {

                SetPlayerSprite(2);

            }
            else if (DirState == DirState.Right)
            {

                SetPlayerSprite(3);

            }

        }

        //设置四向Jump动态贴图
        public void SetPlayerJumpState()
        {
            // Jump reuses the move sprites 4 to 7; with no direction the sprite is left unchanged.
            if (DirState == DirState.Up)
            {
                SetPlayerSprite(4);

            }
            else if (DirState == DirState.Down)
            {

                SetPlayerSprite(5);


            }
            else if (DirState == DirState.Left)
            {

                SetPlayerSprite(6);


            }
            else if (DirState == DirState.Right)
            {

                SetPlayerSprite(7);

            }
        }

        public void SetPlayerTurnState()
        {
            // Turn also reuses the move sprites 4 to 7, by the same direction mapping.
            if (DirState == DirState.Up)
            {
                SetPlayerSprite(4);
            }
            else if (DirState == DirState.Down)
            {
                SetPlayerSprite(5);
            }
            else if (DirState == DirState.Left)
            {
                SetPlayerSprite(6);
            }
            else if (DirState == DirState.Right)
            {
                SetPlayerSprite(7);
            }
        }

        /// <summary>
        /// Clears only the hint flags. The tiles stay in m_LandPathHints, so SetLandPathHints
        /// clears slot 1 again before replacing it.
        /// </summary>
        public void ResetHints()
        {
            for (int i = 0; i < m_LandPathHints.Length; i++)
            {
                if (m_LandPathHints[i] != null)
                {
                    m_LandPathHints[i].IsMonsterHint = false; ;
                }
            }
        }

        /// <summary>
        /// Shows sprite 8 and runs action after 0.35 seconds.
        /// </summary>
        public void SetPlayerDie(Action action)
        {
            SetPlayerSprite(8, action);
        }
    }
}
