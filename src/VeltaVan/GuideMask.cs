/*
 * The dark overlay of the hint page. OnInit finds the GuideHighlightMask beside it and hides the
 * overlay; Play shows it with its hole over the given target; Close hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VeltaVan
{
    public class GuideMask : MonoBehaviour
    {
        private GuideHighlightMask m_HighlightMask;

        public void OnInit()
        {
            m_HighlightMask = GetComponent<GuideHighlightMask>();
            if (m_HighlightMask == null)
            {
                m_HighlightMask = gameObject.AddComponent<GuideHighlightMask>();
            }
            gameObject.SetActive(false);
        }

        public void Play(RectTransform target)
        {
            gameObject.SetActive(true);
            m_HighlightMask.arrow = target;
            m_HighlightMask.DoUpdate();
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
