/// <summary>
/// Popup that offers a hidden stage or the current stage for one Stage passed on refresh. Init
/// finds three buttons by path. Each OnRefreshUI reads option[0] as the Stage, so an empty option
/// throws. It binds the two choice buttons to EnterHideStage and EnterCureentStage with that Stage
/// captured in their closures, and the close button to UIManager.ClosePage.
/// </summary>
public class SelectHideStagePageView : PageViewBase
{
    /// <summary>
    /// 选择隐藏关卡
    /// </summary>
   private DSGameButton HideStageBtn;

    /// <summary>
    /// 选取当前关卡
    /// </summary>
    private DSGameButton CureentStageBtn;

    /// <summary>
    /// 关闭页面
    /// </summary>
    private DSGameButton CloseBtn;

    public override void Init(params object[] option)
    {
        base.Init(option);
        HideStageBtn = transform.Find("HideStageBtn").GetComponent<DSGameButton>();
        CureentStageBtn = transform.Find("CureentStageBtn").GetComponent<DSGameButton>();
        CloseBtn = transform.Find("CloseBtn").GetComponent<DSGameButton>();

    }

    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        Stage SelectStage = (Stage)option[0];

        HideStageBtn.AddEvent(() => {
            EnterHideStage(SelectStage);
        });

        CureentStageBtn.AddEvent(() => {
            EnterCureentStage(SelectStage);
        });

        CloseBtn.AddEvent(() => {
            Singletone<UIManager>.Instance.ClosePage(null);
        });

    }

    /// <summary>
    /// 进入当前关卡
    /// </summary>
    private void EnterCureentStage(Stage stage)
    {
        Singletone<UIManager>.Instance.CloseWindow();
        VeltaVan.SceenManager.Instance.LoadingScene(stage.stage_Data.Name, false);
    }
    /// <summary>
    /// 进入隐藏关
    /// </summary>
    private void EnterHideStage(Stage stage)
    {
        EnterCureentStage(stage.BackStage);
    }

}
