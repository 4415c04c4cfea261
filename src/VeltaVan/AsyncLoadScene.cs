/*
 * Loading screen that stops speech, cutscene and music audio, frees unused assets, then loads the
 * level named in SceenManager asynchronously while a fill image tracks progress. Activation is
 * held back, so the new scene appears only after the bar has visibly reached full.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace VeltaVan
{
    /// <summary>
    /// 异步加载
    /// </summary>
    public class AsyncLoadScene : MonoBehaviour
    {
        public Image loadingSlider;
        public Text loadingText;
        private float targetValue;

        private AsyncOperation _operation;

        private bool IsUpdate;

        // Use this for initialization
        void Start()
        {
            Singletone<AudioManager>.Instance.InterruptSpeakSound();
            Singletone<AudioManager>.Instance.InterruptCGSound();
            Singletone<AudioManager>.Instance.InterruptBGMSound();
            loadingSlider.fillAmount = 0f;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            StartCoroutine(AsyncLoading(SceenManager.Instance.LevelName));
        }

        private IEnumerator AsyncLoading(string LevelName)
        {
            // TempMenu loads from GameMain/Scenes and any other level from
            // GameMain/Scenes/GameScene. While activation is off, Unity halts progress at 0.9.
            _operation = SceneManager.LoadSceneAsync(AssetUtil.GetSceneAsset(LevelName, LevelName!= "TempMenu"));
            IsUpdate = true;
            _operation.allowSceneActivation = false;
            yield return _operation;
            
        }

        private float loadingSpeed = 7;

        // Update is called once per frame
        void Update()
        {
            if (!IsUpdate || _operation == null)
            {
                return;
            }

            targetValue = _operation.progress;

            // Treating 0.9 as finished means the bar can head for full only once loading is done.
            if (_operation.progress >= 0.9f)
            {
                targetValue = 1.0f;
            }

            if (targetValue != loadingSlider.fillAmount)
            {
                // Eases the bar toward the target. Example: fill 0.95, target 1 and deltaTime
                // 0.016 give 0.95 + 0.05 × 0.112 ≈ 0.956; the snap below ends the slow tail once
                // the gap is under 0.01.
                loadingSlider.fillAmount = Mathf.Lerp(loadingSlider.fillAmount, targetValue, Time.deltaTime * loadingSpeed);

                if (Mathf.Abs(loadingSlider.fillAmount - targetValue) < 0.01f)
                {
                    loadingSlider.fillAmount = targetValue;
                }
            }


            if ((int)(loadingSlider.fillAmount * 100) == 100)
            {
                _operation.allowSceneActivation = true;
            }
        }
    }
}
