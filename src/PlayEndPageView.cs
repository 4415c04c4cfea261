/*
 * Result screen. It shows a win or lose image from a bool argument and plays a sound on a win.
 * After one second it either opens the CG gallery and records the pass, or reloads the level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayEndPageView : PageViewBase
{
    public Image WinView;

    public Image LoseView;

    bool IsWin;
    public override void Init(params object[] option)
    {
        base.Init(option);
    }


    public override void OpenPage()
    {
        base.OpenPage();
        // Both images are looked up in OpenPage, so OnRefreshUI must run after OpenPage.
        WinView = transform.Find("Win").GetComponent<Image>();
        LoseView = transform.Find("Lose").GetComponent<Image>();
    }

    protected override void OnRefreshUI(params object[] option)
    {
       
        // Both are hidden first so exactly one image is visible after this refresh.
        WinView.enabled = false;
        LoseView.enabled = false;
        base.OnRefreshUI(option);
        // option[0] must be a boxed bool; an empty option throws an index exception.
        IsWin = (bool)option[0];
        if (IsWin)

        {
            WinView.enabled = true;
            Singletone<AudioManager>.Instance.PlaySound("mudidi");
            // A win also tells BattlePageView that its hint is finished.
            EventManager.SendEvent("BattlePageView",VeltaVan.UIRefreshEvent.UIBattle_HintFinish);
        }
        else
        {
            LoseView.enabled = true;
        }
        StartCoroutine(DaleyShow());
    }


    IEnumerator DaleyShow()
    {
        // The one-second wait lets the result image and sound show before moving on.
        yield return new WaitForSeconds(1f);
        if (IsWin)
        {
            if (Singletone<StageManager>.Instance.CureentStage.StageStateType==StageStateType.Pass)
            {
                // Either stage state opens CGShowPageView on the TalkLevel layer.
                Singletone<UIManager>.Instance.GoPage<CGShowPageView, PageControlBase>(UILayer.TalkLevel,true);
            }
            else
            {
                Singletone<UIManager>.Instance.GoPage<CGShowPageView, PageControlBase>(UILayer.TalkLevel,true);
            }
            // The pass count, stage state and autosave are updated after the gallery is requested,
            // in that order, so the autosave already sees the stage as Pass.
            GameMain.Instance.PassportAmount++;
            Singletone<StageManager>.Instance.CureentStage.ChageStageState(StageStateType.Pass);
            Singletone<SaveWrite>.Instance.AutoSave();
        }
        else
        {

            // On a loss, the Loading scene reloads the current LevelName.
            VeltaVan.SceenManager.Instance.LoadScene("Loading", VeltaVan.SceenManager.Instance.LevelName, false);
        }

    }
}
