/*
 * Builds the stage select page: one widget per Normal stage goes into a horizontal strip, and the
 * strip is sized from the grid cell and scrolled so the latest unlocked stage is in view. Init
 * caches child references and the debris item table. Each refresh event re-picks the debris icons
 * from the saved debris IDs. The left and right buttons tween the strip by a fixed step, and their
 * listeners are removed again on close.
 */
using DG.Tweening;
using VeltaVan;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageSelectPageView : PageViewBase
{

    public Transform StageTrans;

    private GridLayoutGroup m_GridLayout;

    /// <summary>
    ///  左按鈕
    /// </summary>
    DSGameButton LeftDSGameButton;

    /// <summary>
    /// 右按鈕
    /// </summary>
    DSGameButton RightDSGameButton;

    /// <summary>
    /// 回首頁的按鈕
    /// </summary>
    DSGameButton BackGameButton;

    //完整碎片圖片
    Image[] m_DebirsIamges;

    Transform m_DebirsGrouptran;

    SGItem[] m_ItemDebris;

    List<int> m_DebirsIDList; 

    /// <summary>
    /// For each child of DebrisGroup, checks whether the item at the same index in m_ItemDebris has
    /// its ID in the saved list; an empty list shows every icon locked. Example: if the list holds
    /// m_ItemDebris[2].ID, index 2 gets the full EtherImage3 sprite.
    /// </summary>
    protected override void OnRefreshUI(params object[] option)
    {
            base.OnRefreshUI(option);

        m_DebirsIDList = Singletone<SaveLoad>.Instance.DebrisIDList;

        for (int i=0; i < m_DebirsGrouptran.childCount;i++)
        {
            bool isOpen = false;

            if (m_DebirsIDList.Count>0)
            {
                isOpen= m_DebirsIDList.Contains(m_ItemDebris[i].ID);
            }

            SetDebirsIamge(i,isOpen);
        }
    }
     
    /// <summary>
    /// m_DebirsIamges is sized by the item table but filled by child index, so DebrisGroup's
    /// children and ItemDrbirs are matched by position.
    /// </summary>
    public override void Init(params object[] option)
    {
        base.Init(option);

        LeftDSGameButton = transform.Find("LeftDSGameButton").GetComponent<DSGameButton>();

        RightDSGameButton = transform.Find("RightDSGameButton").GetComponent<DSGameButton>();

        BackGameButton = transform.Find("BackGameButton").GetComponent<DSGameButton>();

        m_GridLayout = transform.Find("Content/SelectPoint").GetComponent<GridLayoutGroup>();

        m_DebirsGrouptran = transform.Find("DebrisGroup");

        m_ItemDebris = GameMain.Instance.ItemDrbirs;

        m_DebirsIamges = new Image[m_ItemDebris.Length];

        for (int i = 0; i < m_DebirsGrouptran.childCount; i++)
        {
            m_DebirsIamges[i] =m_DebirsGrouptran.GetChild(i).GetComponent<Image>();

        }
    }

    /// <summary>
    /// 設置碎片圖片
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetDebirsIamge(int index,bool isOpen)
    {
        string pitcure = string.Empty;

        switch (index)
        {
            default:
                break;
            case 0:
                pitcure = isOpen ? "EtherImage1" : "EtherImage1-1";
                break;
            case 1:
                pitcure = isOpen ? "EtherImage2" : "EtherImage2-1";
                break;
            case 2:
                pitcure = isOpen ? "EtherImage3" : "EtherImage3-1";
                break;
            case 3:
                pitcure = isOpen ? "EtherImage4" : "EtherImage4-1";
                break;
            case 4:
                pitcure = isOpen ? "EtherImage5" : "EtherImage5-1";
                break;
        }


        m_DebirsIamges[index].sprite=Singletone<ResourceLoadManager>.Instance.ResourceLoadImage("Common/",pitcure == string.Empty ? "EtherImage1-1": pitcure);
    }

    public override void OpenPage()
    {
        PlayBGM("BGM_MainMenu");

        base.OpenPage();

        LoadStageUI();
    }

    /// <summary>
    /// 加載關卡的panl
    /// </summary>
    private void LoadStageUI()
    {
        RectTransform StrectTransform = StageTrans.GetComponent<RectTransform>();

        float SizeX = 0;

        int StageProgress=-1;


        // Reads keys 1 through Count, so the stage dictionary must be keyed contiguously from 1.
        // StageProgress starts at -1 and rises once per unlocked Normal stage, ending as the index
        // of the last unlocked one.
        for (int i = 1; i <= Singletone<StageManager>.Instance.Stage_DataDic.Count; i++)
        {
            if ( Singletone<StageManager>.Instance.Stage_DataDic[i].StageAttribute
                == StageAttribute.Normal)
            {
                //實例化UI
                StageWidget stageWidget = Singletone<UIManager>.Instance.LoadDynamicWidget(this,"StageUI",StageTrans).GetComponent<StageWidget>();

                //UI進度設置              
                if (Singletone<StageManager>.Instance.Stage_DataDic[i].StageStateType!=StageStateType.LOCK)
                {
                    StageProgress++;
                }

                //UI更新設置
                stageWidget.RefreshState(Singletone<StageManager>.Instance.Stage_DataDic[i]);
                // 大小等於 單個子物件和 + 本身
                SizeX += m_GridLayout.cellSize.x + m_GridLayout.spacing.x;
            }
        }

        StrectTransform.sizeDelta = new Vector2(SizeX + 23, 694);//weird numbers make the selection align middle of screen

        // If progress reaches the last CG index, the scroll target is reset: to the current
        // stage's ID minus 4 when a CG stage is set, otherwise to the first cell.
        if (StageProgress >= Singletone<CGShowManager>.Instance.cGShows.Count - 1)
        {
            if (Singletone<StageManager>.Instance.CG_Stage != null)

                StageProgress = Singletone<StageManager>.Instance.CureentStage.StageID - 4;

            else StageProgress = 0;
        }  

        // Example: with cell width 300, spacing 20 and StageProgress 2, point is 640, so the strip
        // is anchored at x -640 and the third stage sits where the first would. With no stage
        // unlocked, StageProgress -1 shifts the strip one cell right.
        float point = StageProgress * ( m_GridLayout.cellSize.x + m_GridLayout.spacing.x);

        StrectTransform.anchoredPosition = new Vector2( - point,StrectTransform.anchoredPosition.y);//point god damn stage index number

        // Each arrow tweens the strip 1619 units from its current position over 0.5 s. ClosePage
        // clears these listeners, so they do not stack on the next open.
        LeftDSGameButton.onClick.AddListener(()=> {
            StrectTransform.DOAnchorPos(new Vector2(StrectTransform.anchoredPosition.x +  1619, StrectTransform.anchoredPosition.y), 0.5f);
        });

        RightDSGameButton.onClick.AddListener(() => {
            StrectTransform.DOAnchorPos(new Vector2(StrectTransform.anchoredPosition.x -  1619, StrectTransform.anchoredPosition.y), 0.5f);
        });

        BackGameButton.AddEvent(()=> {
            //回首頁       
            VeltaVan.SceenManager.Instance.LoadMenuScene();
        });
    }

    public override void ClosePage()
    {
        base.ClosePage();

        LeftDSGameButton.onClick.RemoveAllListeners();

        RightDSGameButton.onClick.RemoveAllListeners();
    }

    protected override void SetKeyUI()
    {
        base.SetKeyUI();

        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        keyUIEvent.key_UI_UIType = Key_UI_UIType.SelectGoSetting;

        keyUIEventList.Add(keyUIEvent);
    }
}
