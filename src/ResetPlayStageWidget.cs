/*
 * Shows one stage entry with a portrait, a lock mark and a button that loads that stage's scene.
 * Init must run before Refresh, because Refresh uses the components Init looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using VeltaVan;

public class ResetPlayStageWidget : WidgetBase
{
    [HideInInspector]
    public DSGameButton StageDSGameButton;
    [HideInInspector]
    public int ID;
    public Stage Stage;
    private Image LockUI;
    private Image RoleImage;

    /// <summary>
    /// ID is parsed from the GameObject's name, so an object named "3" gets ID 3. A name that is
    /// not a number makes Convert.ToInt32 throw FormatException.
    /// </summary>
    public void Init()
    {
        ID = System.Convert.ToInt32(gameObject.name);
        LockUI = transform.Find("LockImage").GetComponent<Image>();
        RoleImage = transform.Find("StageDSGameButton/RoleImage").GetComponent<Image>();
        StageDSGameButton = transform.Find("StageDSGameButton").GetComponent<DSGameButton>();
    }

    public void Refresh(Stage _Stage)
    {
        this.Stage = _Stage;

        // A stage with no CGShow gets the shared special portrait. Otherwise, the CG animation ID
        // is appended to the StageHeadRole path.
        if(this.Stage.CGShow != null)
        { 
            RoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageHeadRole + this.Stage.CGShow.cGAnimation_Data.ID);
        }
        else
        {
            RoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageHeadRole_Special);
        }
        

        // The lock mark is hidden only for the Pass and AllOpen states; every other state shows
        // it.
        if (this.Stage.StageStateType == StageStateType.Pass || this.Stage.StageStateType == StageStateType.AllOpen)
        {
            LockUI.enabled = false;
        }
        else
        {
            LockUI.enabled = true;
        }

        // The second argument tells the scene loader whether the current UIManager window is a
        // HudWindow at the moment of the click.
        StageDSGameButton.AddEvent(() =>
        {
            VeltaVan.SceenManager.Instance.LoadingScene(this.Stage.stage_Data.Name, Singletone<UIManager>.Instance.m_WindowBase is HudWindow);
        });
    }
}
