/*
 * Level-select entry. OnInit(SGScene) finds the background, button and lock image by child path,
 * wires the button to GotoLevel and remembers the scene. GotoLevel does nothing while the lock
 * flag is set; otherwise it opens the Loading scene and passes this scene's name as the level to
 * load next. The lock flag starts false, so a stage can be entered until SetLock(true) succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VeltaVan
{
    /// <summary>
    /// 关卡类
    /// </summary>
    public class SGUIStage : WidgetBase
    {
        private Image m_Background;
        private DSGameButton m_LevelButton;
        private Image m_LockImage;
        private bool m_Lock;
        private VeltaVan.SGScene m_Scene;

        public VeltaVan.SGScene Scene { get { return m_Scene; } }
        public void OnInit(VeltaVan.SGScene sgScene)
        {
            m_Background = transform.Find("Background").GetComponent<Image>();
            m_LevelButton = transform.Find("Content/LevelButton").GetComponent<DSGameButton>();
            m_LockImage = transform.Find("Content/LockImage").GetComponent<Image>();
            m_LevelButton.AddEvent(GotoLevel);
            m_Scene = sgScene;
        }
        
        /// <summary>
        /// Only wires the click again; the scene and the child references must already come from
        /// the other overload.
        /// </summary>
        public void OnInit()
        {
            m_LevelButton.AddEvent(GotoLevel);
        }

        public void SetLock(bool value)
        {
            // Without a lock image the flag is left unchanged as well, so the stage cannot be
            // locked.
            if (m_LockImage == null)
            {
                Log.Warning("current " + nameof(SGUIStage) + " LockImage is null Refenerce");
                return;
            }
            m_LockImage.enabled = value;
            m_Lock = value;   
        }

        public void SetBackground(string name)
        {
            if (m_Background == null)
            {
                Log.Warning("current " + nameof(SGUIStage) + " Background is null Refenerce");
                return;
            }
            Sprite sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGBGImage("UI/UISprites/Menu/",name);
            // If the sprite cannot be loaded, the current background stays.
            if (sprite != null)
            {
                m_Background.sprite = sprite;
            }
        }

        /// <summary>
        /// 关卡开锁
        /// </summary>
        public void LevelUnLock()
        {
            SetLock(false);
        }

        /// <summary>
        /// 进入关卡
        /// </summary>
        public void GotoLevel()
        {
            if (m_Lock)
            {
                return;
            }

            Log.Info("进入关卡");

            // With alias false this resolves to GameMain/Scenes/Loading, and the loading screen
            // then reads the stored level name back.
            SceenManager.Instance.LoadScene("Loading", m_Scene.Name,false);
        }
    }
}
