/*
 * Moves the hero along scripted routes. The hero's route lines (Pathlines) are grouped by Type
 * into m_PathData. The steps still to walk sit in m_PathQueue, and m_Pathlines holds a copy that
 * ShowPlayerPath turns into arrow markers. On each MoveAction the head step's tile sets the hero's
 * state through StopMove, and PlayerNextStepAction then either consumes the step so a DOTween move
 * runs, or makes the hero stand in place. A jump at a signpost swaps the queue to the next
 * alternate branch. The tween's completion moves tile ownership, then ends the bout, collects a
 * fragment, wins the game or kills the hero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using VeltaVan;
using VeltaVan.Pattern;
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// 玩家类
    /// </summary>
    public class Player : CharacterBase
    {
        /// <summary>
        /// Steps the hero still has to walk; the head is the step that MoveAction evaluates next.
        /// </summary>
        Queue<SGPathline> m_PathQueue;
        /// <summary>
        /// Step most recently consumed in the Walk2 case; SetQueueReset puts it back at the queue
        /// head when the cell ahead is not a land tile.
        /// </summary>
        SGPathline m_LastPath = new SGPathline();
        /// <summary>
        /// Grid coordinates that MoveStep advances in the Walk2 case, used to index landBases[x,
        /// y].
        /// </summary>
        Point m_Point = new Point();
        /// <summary>
        /// Marker objects currently on the map; ShowPlayerPath destroys these before it creates new
        /// ones.
        /// </summary>
        public List<GameObject> m_CurrentPathHint = new List<GameObject>();
        public Queue<GameObject> m_PathHintAsset = new Queue<GameObject>();
        /// <summary>
        /// Route lines grouped by Type: 0 is the opening stretch, odd Types are the default
        /// branches and even Types the alternate ones, as mapped in AddPath.
        /// </summary>
        Dictionary<int, List<SGPathline>> m_PathData;
        /// <summary>
        /// Land tiles keyed by tile ID, taken from the map in MapInitData; each route step names
        /// its tile through LandID.
        /// </summary>
        Dictionary<int, HasLandBase> m_HandLands;
        /// <summary>
        /// Whole map grid indexed [x, y]; a cell that is not a HasLandBase becomes null after the
        /// cast in the Walk2 case.
        /// </summary>
        LandBase[,] landBases;
        /// <summary>
        /// Copies of steps waiting to be drawn as markers; PathQueueInit and AddPath fill it and
        /// ShowPlayerPath empties it.
        /// </summary>
        Queue<SGPathline> m_Pathlines = new Queue<SGPathline>();
        Animator m_PlayerAnimator;
        SpriteRenderer m_SpriteRenderer;
        Sprite m_CurrentSprite;
        Sprite[] m_PlayerSprites;
        HasLandBase m_CurrenthasLand;
        SGPathline m_CurrentPath;
        /// <summary>
        /// Number of signpost branch switches so far; each Jump at a signpost increments it before
        /// passing it to CutFullPath.
        /// </summary>
        int m_SignPathIndex;
        /// <summary>
        /// Collected fragment IDs, taken from SaveLoad's DebrisIDList in the constructor.
        /// </summary>
        List<int> m_DebirsIDList;
        public CharactorState CharactorState;

        /// <summary>
        /// Clears and drops the route and map references, so any movement or hint method called
        /// afterwards hits null fields.
        /// </summary>
        public override void Release()
        {
            m_PathQueue.Clear();
            m_PathData.Clear();
            m_HandLands.Clear();
            m_CurrentPathHint.Clear();
            m_Point = null;
            landBases = null;
            m_PathData = null;
            m_HandLands = null;
            m_PathQueue = null;
            m_LastPath = null;
            m_PlayerSprites = null;
            m_CurrentPathHint = null;
        }
        public Player(SGCharacter character, HasLandBase hasLand) : base(character, hasLand)
        {
            EntityType = EntityType.Player;
            m_PathQueue = new Queue<SGPathline>();
            m_PathData = new Dictionary<int, List<SGPathline>>();
            m_SignPathIndex = 0;
            m_DebirsIDList = Singletone<SaveLoad>.Instance.DebrisIDList;
        }

        /// <summary>
        /// Must run after construction and before MoveAction. Sprites load first because
        /// SetSpriteRenderer shows the facing sprite at once, and PathQueueInit runs last, after
        /// the map tiles are bound.
        /// </summary>
        public void OnInit(SurvivalGame game, Transform transform)
        {
            SpriteInitData();
            PathLineInit(game);
            MapInitData(game);
            SetSpriteRenderer(EntityTransform = transform);
            PathQueueInit();
        }
        void SpriteInitData()
        {
            // Layout used by SetPlayerSprite: indices 0-3 are the up, down, left and right walking
            // sprites, and 4-7 are the matching death sprites.
            m_PlayerSprites = new Sprite[8];
            m_PlayerSprites[0] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "backMove");
            m_PlayerSprites[1] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "frontMove");
            m_PlayerSprites[2] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "leftMove");
            m_PlayerSprites[3] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "rightMove");
            m_PlayerSprites[4] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "die1");
            m_PlayerSprites[5] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "die2");
            m_PlayerSprites[6] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "die3");
            m_PlayerSprites[7] = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Character/Player/", "die4");
        }
        void MapInitData(SurvivalGame game)
        {
            m_HandLands = game.map.HasLands;
            landBases = game.map.MapData;
            // 0 means no fragment is pending; GetDebirs returns early on 0.
            m_DebrisId = 0;
        }
        /// 道路集合初始化
        public void PathQueueInit()
        {
            //先排序
            Pathlines.OrderBy(a => a.Type);
            //分好每个Type
            foreach (var path in Pathlines)
            {
                // Buckets each line into m_PathData by its Type, keeping the order of Pathlines
                // within a Type.
                AddPathData(path);
            }
            // With fewer groups than Route, only the warning is logged and the queue stays empty,
            // so MoveAction does nothing.
            if (m_PathData.Count < Route)
            {
                Log.Warning("玩家线路数量不够");
                return;
            }
            //放入第一条路径
            foreach (var item in m_PathData[0])
            {
                // Type 0 is the opening stretch; each step also goes to m_Pathlines so
                // ShowPlayerPath can mark it.
                m_PathQueue.Enqueue(item);
                m_Pathlines.Enqueue(new SGPathline(item));
            }
            // AddPath(1) appends Type 1 (1*2-1). It returns true when one of those lines has
            // Signpost 10, and then nothing further is queued.
            if (m_PathData.Count > 2 && AddPath(1))
            {
                return;
            }
            // Otherwise, with at least five groups (Types 0-4), Type 3 (2*2-1) follows.
            if (m_PathData.Count > 4)
            {
                AddPath(2);
            }
        }
        /// 玩家路线提示
        public void ShowPlayerPath()
        {
            // Marker prefab; each pending step gets its own instance under the map parent.
            GameObject prefab = Singletone<ResourceLoadManager>.Instance.ResourceLoadEntity("Entity");

            // Removes the previously shown markers before the new batch is drawn.
            for (int j = 0; j < m_CurrentPathHint.Count; j++)
            {
                UnityEngine.Object.Destroy(m_CurrentPathHint[j].gameObject);
            }
            m_CurrentPathHint.Clear();
            // Drains m_Pathlines, so each queued step is drawn once.
            while (m_Pathlines.Count > 0)
            {
                SGPathline cpl = m_Pathlines.Dequeue();
                GameObject point = UnityEngine.Object.Instantiate(prefab, GameRoot.Instance.MapParent);
                // A step whose LandID is not a known tile keeps its marker at the instantiation
                // position.
                if (m_HandLands.ContainsKey(cpl.LandID))
                {
                    point.transform.position = m_HandLands[cpl.LandID].EntityTransform.position;
                }
                SpriteRenderer sr = point.GetComponent<SpriteRenderer>();
                sr.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadSprite("Map/", "Guide_Step");
                sr.sortingOrder = 1;
                PlayerPathHintRotate(point, cpl.Direction);
                m_CurrentPathHint.Add(point);
            }
        }
        /// 旋转路径提示
        void PlayerPathHintRotate(GameObject prefab, int dir)
        {
            // Direction codes match SetPlayerDir: 1 up (no rotation), 2 down (180°), 3 left (+90°
            // about Z, counter-clockwise), 4 right (-90°). Any other code leaves the rotation as
            // instantiated.
            if (dir == 1)//上
            {
                prefab.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (dir == 2)//下
            {
                prefab.transform.localRotation = Quaternion.Euler(Vector3.forward * 180);
            }
            else if (dir == 3)
            {
                prefab.transform.localRotation = Quaternion.Euler(Vector3.forward * 90);
            }
            else if (dir == 4)
            {
                prefab.transform.localRotation = Quaternion.Euler(Vector3.forward * -90);
            }
        }
        /// 添加路径数据
        public void AddPathData(SGPathline value)
        {
            // The first line of a Type creates that Type's list; later lines append to it.
            if (m_PathData.ContainsKey(value.Type))
            {
                m_PathData[value.Type].Add(value);
            }
            else
            {
                m_PathData.Add(value.Type, new List<SGPathline>() { value });
            }
        }
        /// 分割路径，参数为N代
        void CutPath(int index, bool nextVlaue = false)
        {
            // Replaces the queue with one branch and adds no marker copies; an index above Route
            // leaves the queue empty.
            m_PathQueue.Clear();
            if (index > Route)
            {
                return;
            }
            Log.Info(index.ToString());
            // Branch number to Type: the default branch is 2n-1 and the alternate is 2n, so n = 2
            // selects Type 3, or Type 4 when nextVlaue is true.
            index = nextVlaue ? index * 2 : index * 2 - 1;
            foreach (var item in m_PathData[index])
            {
                m_PathQueue.Enqueue(item);
            }
        }
        ///添加路径,如果添加成功返回True
        bool AddPath(int index, bool nextVlaue = false)
        {
            // Appends a whole branch to both the walking queue and the marker queue. It returns
            // true if any appended line has Signpost 10; an index above Route appends nothing and
            // returns false.
            bool value = false;
            if (index > Route)
            {
                return value;
            }
            // Same mapping as CutPath: AddPath(1) gives Type 1 and AddPath(1, true) gives Type 2.
            index = nextVlaue ? index * 2 : index * 2 - 1;
            foreach (var item in m_PathData[index])
            {
                m_PathQueue.Enqueue(item);
                m_Pathlines.Enqueue(new SGPathline(item));
                if (item.Signpost == 10)
                    value = true;
            }
            return value;
        }
        /// <summary>
        /// Drops any unwalked steps and rebuilds the queue from branch index onward. Example with
        /// five groups: CutFullPath(1, true) queues Type 2, then Type 3 unless Type 2 has a
        /// Signpost 10 line. CutFullPath(2, true) queues only Type 4. Any other index leaves the
        /// queue empty. Markers queued here appear at the next ShowPlayerPath.
        /// </summary>
        public void CutFullPath(int index, bool value = false)
        {
            m_PathQueue.Clear();
            if (index == 1)
            {
                if (m_PathData.Count > 2 && AddPath(1, value))
                {
                    return;
                }
                if (m_PathData.Count > 4)
                {
                    AddPath(2);
                }
            }
            else if (index == 2)
            {
                if (m_PathData.Count > 4)
                {
                    AddPath(2, value);
                }
            }

        }

        /// <summary>
        /// Queue cannot push at its head, so a new queue is built with pl first, followed by the
        /// remaining steps; the old queue object is cleared after it is copied.
        /// </summary>
        public void SetQueueReset(SGPathline pl)
        {
            Queue<SGPathline> q = new Queue<SGPathline>();
            q.Enqueue(pl);
            foreach (var item in m_PathQueue)
            {
                q.Enqueue(item);
            }
            m_PathQueue.Clear();
            m_PathQueue = q;
        }
        /// <summary>
        /// Called when the move onto a fragment tile completes. The sound plays for any pending
        /// fragment, an ID already in the saved list is not added again, and five or more saved
        /// fragments unlock the achievement. m_DebrisId returns to 0 only when the fragment is
        /// newly added.
        /// </summary>
        public void GetDebirs()
        {
            if (m_DebrisId == 0)
            {
                return;
            }
            Singletone<AudioManager>.Instance.PlaySound("EffectItem");

            if (!Singletone<SaveLoad>.Instance.DebrisIDList.Contains(m_DebrisId))
            {
                m_DebirsIDList.Add(m_DebrisId);
                if (m_DebirsIDList.Count >= 5)
                {
                    //解锁成就;
                    Singletone<AchivementManager>.Instance.UnlockAchivement("NEW_ACHIEVEMENT_1_15");
                }
                m_DebrisId = 0;
            }
        }
        /// <summary>
        /// Codes 1-4 map to Up, Down, Left and Right; any other code keeps the current facing.
        /// </summary>
        void SetPlayerDir(SGPathline pl)
        {
            if (pl.Direction == 1)
            {
                DirState = DirState.Up;
            }
            else if (pl.Direction == 2)
            {
                DirState = DirState.Down;
            }
            else if (pl.Direction == 3)
            {
                DirState = DirState.Left;
            }
            else if (pl.Direction == 4)
            {
                DirState = DirState.Right;
            }
        }
        /// <summary>
        /// Lets the target tile decide the hero's state, then acts on that state. When it returns
        /// true, StandMove has already scheduled the bout's end and the hero does not move. When it
        /// returns false, MoveAction tweens to m_CurrenthasLand; states not listed below leave the
        /// step in the queue.
        /// </summary>
        bool PlayerNextStepAction(SurvivalGame game)
        {
            // The tile sets m_CharactorState through SetCharactorState (see Grass.StopMove); only
            // that state is used here.
            StopMove(m_CurrenthasLand);
            if (m_CharactorState == CharactorState.Walk)
            {
                // Plain walk: consume the step and let the tween run.
                m_PathQueue.Dequeue();
            }
            else if (m_CharactorState == CharactorState.Walk2)//继续
            {
                // Walk2 looks two cells ahead along the step just consumed. If that cell is the
                // next step's tile, the hero carries on with it in this same call. If it is a
                // different land tile (always so after the route's last step), the hero stands. If
                // it is not a land tile, the consumed step is put back so it is tried again.
                game.BoutDoing = false;
                m_LastPath = m_PathQueue.Peek();
                m_PathQueue.Dequeue();
                m_CurrentPath = m_PathQueue.Count > 0 ? m_PathQueue.Peek() : m_LastPath;
                MoveStep((DirState)m_LastPath.Direction, m_Point, 2);
                m_CurrenthasLand = landBases[m_Point.XPoint, m_Point.YPoint] as HasLandBase;
                if (m_CurrenthasLand != null)
                {
                    if (m_CurrenthasLand.ID == m_CurrentPath.LandID)
                    {
                        m_CurrenthasLand = m_HandLands[m_CurrentPath.LandID];
                    }
                    else//MapData 不是 Lands  
                    {
                        StandMove(game); 
                        StopMove(m_CurrenthasLand);
                        return true;
                    }
                }
                else
                {
                    SetQueueReset(m_LastPath);
                    StandMove(game);     
                    return true;
                }
                return PlayerNextStepAction(game);
            }
            else if (m_CharactorState == CharactorState.Jump)
            {
                // At a signpost the route switches to the next alternate branch (Type 2 on the
                // first switch, Type 4 on the second), and the hero re-evaluates from that
                // branch's first tile; otherwise the hero stands.
                if (m_CurrentPath.Signpost >= 1)
                {
                    CutFullPath(++m_SignPathIndex, true);
                    m_CurrentPath = m_PathQueue.Peek();
                    m_CurrenthasLand = m_HandLands[m_CurrentPath.LandID];
                    return PlayerNextStepAction(game);
                }
                StandMove(game);
                return true;

            }
            else if (m_CharactorState == CharactorState.Resist)
            {
                StandMove(game);
                return true;
            }
            else if (m_CharactorState == CharactorState.Debris)
            {
                // Hides the fragment on the tile before the hero walks onto it; the pickup itself
                // happens in GetDebirs when the tween completes.
                m_CurrenthasLand.GetOnEntity().SetSpriteEnabled(false);

                m_PathQueue.Dequeue();
            }
            else if (m_CharactorState == CharactorState.SucceedProccess)
            {
                // Goal and death steps are walked like plain steps; their outcome is applied in
                // MoveAction's completion callback.
                m_PathQueue.Dequeue();
            }
            else if (m_CharactorState == CharactorState.ShutdownProccess)
            {
                m_PathQueue.Dequeue();
            }
            return false;
        }
        //原地踏步
        public void StandMove(SurvivalGame game)
        {
            // Ends the hero's bout after 0.35 s without moving, so the turn flow goes on even
            // though no tween runs.
            Singletone<TimeManager>.Instance.AddDely(ID + "1",() => 
            {
                game.TransitionBoutState(BoutState.HeroActionFinish);
            }, 0.35f);
        }
        //停止运动
        public bool StopMove(LandBase entity)
        {
            if (entity == null)
            {
                Log.Warning(string.Format(" current {0} monster is stopMove parameter {1} is not Refenerce", ID, typeof(EntityBase).Name));
                return false;
            }
            return entity.StopMove(this);
        }
        /// <summary>
        /// Advances the hero by one queued step per call. An empty queue, or a head step whose tile
        /// is not in m_HandLands, leaves the hero idle and starts no bout transition from here.
        /// </summary>
        public override void MoveAction(SurvivalGame game)
        {
            base.MoveAction(game);
            if (m_PathQueue.Count <= 0)
            {
                return;
            }
            if (m_HandLands.ContainsKey(m_PathQueue.Peek().LandID))
            {
                m_CurrentPath = m_PathQueue.Peek();
                m_CurrenthasLand = m_HandLands[m_CurrentPath.LandID];
                if (PlayerNextStepAction(game))
                {
                    return;
                }
                SetPlayerDir(m_CurrentPath);
                SetPlayerMoveState();
                // Tween to the tile, raised 1.2 along Z; the duration scales with Speed (Speed 5
                // gives 0.5 s).
                EntityTransform.DOMove(m_CurrenthasLand.EntityTransform.position + Vector3.forward * 1.2f, Speed * 0.1f, false).OnComplete(() =>
                {

                    // Occupancy moves from the old tile to the new one only when the tile actually
                    // changed.
                    if (HasLand != m_CurrenthasLand)
                    {
                        HasLand.SetOnEntity(null);
                        m_CurrenthasLand.SetOnEntity(this);
                        HasLand = m_CurrenthasLand;
                    }
                    // Snaps to the exact end position once the tween has finished.
                    EntityTransform.position = m_CurrenthasLand.EntityTransform.position + Vector3.forward * 1.2f;
                    if (m_CharactorState == CharactorState.ShutdownProccess)
                    {
                        PlayerDid();
                    }
                    else if (m_CharactorState == CharactorState.Debris)
                    {
                        GetDebirs();
                        game.TransitionBoutState(BoutState.HeroActionFinish);
                    }
                    else if (m_CharactorState == CharactorState.SucceedProccess)
                    {
                        // Victory sets GameSucceed without ending the bout.
                        game.GameState = GameState.GameSucceed;
                    }
                    else
                    {
                        game.TransitionBoutState(BoutState.HeroActionFinish);
                    }
                });
            }
        }
        /// <summary>
        /// Shows the death sprite for the current facing and enables the battle mask. The state is
        /// set to Gameing at once and switches to GameFail one second later.
        /// </summary>
        public void PlayerDid()
        {
            GameRoot.Instance.GameState = GameState.Gameing;
            Singletone<AudioManager>.Instance.PlaySound("HeroDeath");
            SetPlayerDieState();
            BattlePageView.m_Mask.enabled = true;
            Singletone<TimeManager>.Instance.AddDely(GetHashCode().ToString(),() => { GameRoot.Instance.GameState = GameState.GameFail; }, 1f);
        }
        #region 动画
        /// 设置动画播放器
        public void SetAnimator(Transform transform)
        {
            m_PlayerAnimator = transform.GetComponent<Animator>();
        }
        /// 设置动画状态
        public void SetAnimatorState(string name)
        {
            m_PlayerAnimator.SetTrigger(name);
        }
        public void SetAnimatorDirOrMove(string dirname, string name)
        {
            SetAnimatorState(dirname);
            SetAnimatorState(name);
        }
        /// 重置动画
        public void ResetAni(Animation ani, string name)
        {
            // Plays the clip, rewinds it to time 0 and samples it so the object takes the first
            // frame's pose, then disables the state so it stays there.
            AnimationState myAS = ani[name];
            ani.Play(name);
            myAS.time = 0f;
            ani.Sample();
            myAS.enabled = false;
        }
        #endregion
        #region 角色动画
        /// 设置精灵渲染器
        public void SetSpriteRenderer(Transform transform)
        {
            m_SpriteRenderer = transform.GetComponent<SpriteRenderer>();
            SetPlayerMoveState();
        }
        /// 设置玩家状态    
        public void SetPlayerSprite(int index)
        {
            // Index into the table filled by SpriteInitData; valid range 0-7.
            m_SpriteRenderer.sprite = m_PlayerSprites[index];
            m_CurrentSprite = m_PlayerSprites[index];
        }
        public void SetPlayerDieState()
        {
            // Death sprite matching the facing (indices 4-7).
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
        public void SetPlayerMoveState()
        {
            // Walking sprite for the facing (indices 0-3), refreshed after each facing change in
            // MoveAction.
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
        public void SetPlayerJumpState()
        {
            // Uses the same indices 4-7 as SetPlayerDieState.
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
        #endregion
    }
}
