/*
 * Scene root for a level. Awake registers the singleton, resets Counter, and finds the Background
 * and Content/MapBed children. It offsets Content using the scene record, spawns the Star entity,
 * sets the current stage, and loads the background and map sprites. It then builds the
 * SurvivalGame, positions its origin, and sizes the main camera from it. Almost every public
 * member forwards to that SurvivalGame, so they work only after Awake has run. Start opens the
 * battle page, and OnDestroy releases the game.
 */
using VeltaVan;
using Spine.Unity;
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// 游戏中的控制模块
    /// </summary>
    public class GameRoot : MonoBehaviour
    {
        /// <summary>
        /// Serialized scene number; it selects the SGScene record and the stage, and Trap compares
        /// it with 7.
        /// </summary>
        [SerializeField] private int SceneID = 1;
        private SpriteRenderer m_Background;
        private SpriteRenderer m_MapBed;
        private ParticleSystem m_BgParticle;

        [SerializeField] private Transform m_OriginParent;
        [SerializeField] private Transform m_MapParent;
        private static GameRoot _instance;
        private SurvivalGame m_SurvivalGame;

        Transform m_Parent;


        /// <summary>
        /// 游戏主体
        /// </summary>
        public static GameRoot Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Reset to 0 in each Awake; Trap increments it in scene 7 toward the achievement count of
        /// 3.
        /// </summary>
        public int Counter;


        public int GetSceneId
        {
            get { return SceneID; }
        }


        public Transform MapParent
        {
            get { return m_MapParent; }
        }


        public bool IsBattleOption = false;
        
        public  void OnDestroy()
        {
            m_SurvivalGame.OnRelease();
        }

        public  void Awake()
        {
            _instance = this;
            Counter = 0;
            // Transform.Find returns null for a missing child, so the Background and
            // Content/MapBed children must exist for Awake to finish.
            m_Background = transform.Find("Background").GetComponent<SpriteRenderer>();
            m_MapBed = transform.Find("Content/MapBed").GetComponent<SpriteRenderer>();
            m_Parent = transform.Find("Content");
            var sgScene = DataToObject<SGScene>.GetDataForID(SceneID);
            // Config values are scaled by 0.01, so MapBGX 250 and MapBGY -120 place Content at
            // (2.5, -1.2, 0).
            m_Parent.transform.localPosition =
                new Vector3(sgScene.MapBGX * 0.01f, sgScene.MapBGY * 0.01f, 0);
            
            GameObject.Instantiate(ResourceLoadManager.Instance.ResourceLoadEntity("Star"), transform);
            StageManager.Instance.SetCurrentStage(SceneID);

            var sGScene = DataToObject<SGScene>.GetDataForMatch(a => a.ID == SceneID);

            m_Background.sprite =  ResourceLoadManager.Instance.ResourceLoadSprite("Background/",
                sGScene.URLBG);
            m_MapBed.sprite = ResourceLoadManager.Instance.ResourceLoadSprite("Background/",
                sGScene.URLMAP);

            m_SurvivalGame = new SurvivalGame(SceneID, m_MapParent);
            m_SurvivalGame.SetOriginParentLocalPosition(m_OriginParent);
            // Uses the main camera's orthographic size from the game, so a camera tagged
            // MainCamera must exist.
            Camera.main.orthographicSize = m_SurvivalGame.CameraScaleSize;
            // The level's camera replaces the start scene's, and its moves stay over the map bed.
            Singletone<CameraManager>.Instance.Init();
            Singletone<CameraManager>.Instance.SetCameraMoveLine(map.SGMap.WidthID * map.Unit, map.SGMap.HeightID * map.Unit, m_Parent.position);


            GameMain.Instance.PassportAmount = SaveLoad.Instance.CurrentSaveObject.PassCount;

        }

        /// <summary>
        /// Runs after every Awake, so the SurvivalGame already exists when the battle page opens.
        /// </summary>
        public  void Start()
        {
            m_SurvivalGame.OpenBattlePage();
        }

        /// <summary>
        /// 游戏状态
        /// </summary>
        public GameState GameState
        {
            // Reads and writes the state held by m_SurvivalGame.
            set { m_SurvivalGame.GameState = value; }
            get { return m_SurvivalGame.GameState; }
        }

        /// <summary>
        /// 当前游戏轮次状态
        /// </summary>
        public BoutState CurrentBoutState
        {
            get { return m_SurvivalGame.CurrentBoutState; }
        }

        /// <summary>
        /// 游戏轮次状态切换
        /// </summary>
        /// <param name="boutState"></param>
        public void TransitionBout(BoutState boutState)
        {
            m_SurvivalGame.TransitionBoutState(boutState);
        }

        /// <summary>
        /// 人物控制
        /// </summary>
        public CharactorController CharactorController
        {
            get { return m_SurvivalGame.CharacterController; }
        }


        /// <summary>
        /// 物品控制
        /// </summary>
        public ItemController ItemController
        {
            get { return m_SurvivalGame.ItemController; }
        }

        public void MonsterFinishCounter(bool value = false)
        {
            m_SurvivalGame.MonsterFinishCounter(value);
        }

        public Map map
        {
            get { return m_SurvivalGame.map; }
        }

        public int BoutAmount
        {
            get { return m_SurvivalGame.m_BoutAmount; }
        }
        
        
		public void SetMaterialHide(bool value)
        {
        }
    }
}
