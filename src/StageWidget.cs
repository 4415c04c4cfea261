/*
 * Represents a stage entry on the selection page. RefreshState stores the stage, caches child
 * components, sets the portrait and shows either the lock mark or the challenge mark. Clicking the
 * enter button calls EnterSelectLevel. RefreshState must run first, because EnterSelectLevel reads
 * Stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageWidget : WidgetBase
{
    private DSGameButton button;

    private Image LockImage;
    private Image RoleImage;
    private Image ChallengeTarget;

    private int StageID;
    private Stage Stage;


    private void Awake()
    {
    }

    /// <summary>
    /// An UnlockUI stage closes the current window and loads its scene directly. Any other state
    /// sets the stage as current and opens the CG page on the scene layer.
    /// </summary>
    public void EnterSelectLevel()
    {
        if(Stage.StageStateType == StageStateType.UnlockUI)
        {
            //Enter Next Scene

            Singletone<UIManager>.Instance.CloseWindow();

            VeltaVan.SceenManager.Instance.LoadingScene(Stage.stage_Data.Name, false);
            return;
        }

        Singletone<StageManager>.Instance.SetCurrentStage(StageID);
        Singletone<UIManager>.Instance.GoPage<CGShowPageView, PageControlBase>(UILayer.SceneLevel);

    }

    public void RefreshState(Stage _stage)
    {
        StageID = _stage.StageID;

        Stage = _stage;

        // The listener is added only when the button is first cached, so repeated refreshes do not
        // add more click handlers.
        if (button == null)
        {
            button = transform.Find("EnterButton").GetComponent<DSGameButton>();
            button.onClick.AddListener(() => { EnterSelectLevel(); });
        }

        if (LockImage == null)
        {
            LockImage = transform.Find("LockImage").GetComponent<Image>();
        }

        if (RoleImage == null)
        {
            RoleImage = transform.Find("EnterButton/RoleImage").GetComponent<Image>();
        }

        // Requires a non-null CGShow; the stage's CG animation ID is appended to the StageRole
        // path.
        RoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageRole+_stage.CGShow.cGAnimation_Data.ID);
        
        ChallengeTarget = transform.Find("ChallengeTarget").GetComponent<Image>();

        // Both marks are cleared first, so states other than LockUI and UnlockUI show neither
        // mark.
        ChallengeTarget.enabled = false;

        LockImage.enabled = false;
       
        switch (_stage.StageStateType)
        {
           
            case StageStateType.LockUI:
                LockImage.enabled = true;
                break;
            case StageStateType.UnlockUI:
                ChallengeTarget.enabled = true;
                break;
        }
    }
}
