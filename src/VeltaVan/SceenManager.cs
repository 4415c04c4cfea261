/*
 * Keeps one scene loader alive across scenes and routes level changes through a Loading scene.
 * Callers store a level name here and load Loading, and the loading screen reads LevelName back to
 * fetch the real level. Direct loads go through LoadScene, which builds the path with AssetUtil
 * and loads synchronously. The destroy flag is only stored here.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VeltaVan
{
    public class SceenManager : MonoBehaviour
    {
        private static SceenManager _instance;
        public static SceenManager Instance
        {
            get
            {
                return _instance;
            }
        }

        private string m_LevelName;
        /// <summary>
        /// Falls back to SGLevel1 when no level has been recorded.
        /// </summary>
        public string LevelName { get { return m_LevelName ?? "SGLevel1"; } }

        private bool m_IsDestory;
        public bool IsDestory { get { return m_IsDestory; } set { m_IsDestory = value; } }
        /// <summary>
        /// The first instance wins; a later duplicate removes only this component, and its
        /// GameObject stays.
        /// </summary>
        void Awake()
        {
            if (null == _instance)
            {
                _instance = this;
            }
            else
            {
                Destroy(this);
            }

            
        }


        void Start()
        {
            // Keeps this object across scene loads.
            DontDestroyOnLoad(gameObject);
        }
        /// <summary>
        /// 当前场景名称
        /// </summary>
        public string SceneName { get; private set; }

        /// <summary>
        /// 当前场景下标
        /// </summary>
        public int SceneIndex { get; private set; }
        public bool IsUpdate = false;
        private AsyncOperation _operation;
        private IEnumerator AsyncLoading(string sceneName)
        {
            _operation = SceneManager.LoadSceneAsync(sceneName);
            IsUpdate = true;
            _operation.allowSceneActivation = false;
            yield return _operation;
            
        }
        /// <summary>
        /// 加载场景,场景加载完成会马上调用场景内的代码
        /// </summary>
        /// <param name="sceneName"></param>
        public void LoadScene(string sceneName,bool alias=false)
        {
            // Empty names are refused with a warning. With alias false (the default) the path is
            // GameMain/Scenes/name, with true GameMain/Scenes/GameScene/name. The load replaces
            // the open scenes, as the single-mode SceneManager.LoadScene does.
            if (string.IsNullOrEmpty(sceneName))
            {
                Log.Warning("current scene name is empty");
                return;
            }
            GetScene();
            if (SceneName == "GameMenu")
            {
               Singletone<UIManager>.Instance.ShowEffectImage(false);
            }
            SceneManager.LoadScene(AssetUtil.GetSceneAsset(sceneName, alias));
            Singletone<UIManager>.Instance.ShowEffectImage(false);
        }
        /// <summary>
        /// 加载场景,场景加载完成会马上调用场景内的代码
        /// 进比较需要切换的方式，加个特效掩盖加载过程
        /// </summary>
        /// <param name="SceneName"></param>
        public void LoadScene(string SceneName, string levelName, bool alias)
        {
            // An empty levelName keeps the previously stored level, so LevelName may still point
            // at an earlier choice.
            if (!string.IsNullOrEmpty(levelName))
            {
                m_LevelName = levelName;
            }
            LoadScene(SceneName,alias);
        }
        /// <summary>
        /// 加载场景,场景加载完成会马上调用场景内的代码
        /// 比较需要切换的方式，加个特效掩盖加载过程
        /// </summary>
        /// <param name="SceneName"></param>
        /// <param name="levelName"></param>
        /// <param name="alias"></param>
        /// <param name="isDestory"></param>
        public void LoadScene(string SceneName, string levelName, bool alias, bool isDestory)
        {
            LoadScene(SceneName, levelName, alias);
            m_IsDestory = isDestory;
        }
        /// <summary>
        /// 焦点由战斗切换到游戏界面，加载游玩界面
        /// </summary>
        /// <param name="sceneName"></param>
        public void LoadingScene(string sceneName) {
            // Unlike the three-argument overload, this stores the name even when it is null or
            // empty, and a null name then falls back to SGLevel1.
            m_LevelName = sceneName;
            LoadScene("Loading", false);
        }
        public void LoadingScene(string sceneName, bool isDestory) {
            LoadingScene(sceneName);
            m_IsDestory = isDestory;
        }
        public void LoadMenuScene() {
            // TempMenu also makes the loading screen use the path outside the GameScene folder.
            m_LevelName = "TempMenu";
            LoadScene("Loading", false);
        }
        /// <summary>
        /// 卸载场景
        /// </summary>
        /// <param name="SceneName"></param>
        public void UnLoadScene(string SceneName)
        {
            if (string.IsNullOrEmpty(SceneName))
            {
                Log.Warning("current SceneName is not Reference");
                return;
            }
            // Unloads asynchronously; the returned operation is not kept.
            SceneManager.UnloadSceneAsync(SceneName);

        }

        /// <summary>
        /// Copies the active scene's name and build index into SceneName and SceneIndex.
        /// </summary>
        private void GetScene()
        {
            SceneName = SceneManager.GetActiveScene().name;
            SceneIndex = SceneManager.GetActiveScene().buildIndex;
        }
    }
}
