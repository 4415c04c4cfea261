/*
 * Walks a guide mask through a fixed list of target rectangles one at a time. Init wires each
 * target's Button to OnClickButton and resets the index, and each refresh or click plays the mask
 * on the next target. With three targets, the refresh shows target 0, two clicks show 1 and 2, and
 * the third click closes the mask.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VeltaVan
{ 
    /// <summary>
    /// 教学系统 界面
    /// </summary>
    public class HintPageView : PageViewBase
    {

        //遮罩
        [SerializeField]
        private  GuideMask m_GuideMask;
        //目标说明 
        [SerializeField]
        private  RectTransform[] m_Targets;
        [SerializeField]
        private Button[] m_Buttons;
        [SerializeField]
        private int m_Index;
        //界面初始化
        public override void Init(params object[] option)
        {
            //遮罩初始化
            m_GuideMask.OnInit();
            m_Buttons = new Button[m_Targets.Length];
            foreach (var target in m_Targets)
            {
                target.GetComponent<Button>();
            }
            for (int i = 0; i < m_Targets.Length; i++)
            {
              
                // Each target must carry a Button; otherwise the AddListener call below throws
                // NullReferenceException.
                this.m_Buttons[i] = m_Targets[i].GetComponent<Button>();
                m_Buttons[i].onClick.AddListener(OnClickButton);
            }

            m_Index = 0;
        }
        protected override void OnRefreshUI(params object[] option)
        {
            if (m_Index >= m_Targets.Length)
            {
                m_GuideMask.Close();
                return;

            }
          
            m_GuideMask.Play(m_Targets[m_Index++]);
        }

        public void OnClickButton()
        {
            if (m_Index >= m_Targets.Length)
            {
                m_GuideMask.Close();
                 return;
                     
            }
            
            m_GuideMask.Play(m_Targets[m_Index++]);
        }
    }
}
