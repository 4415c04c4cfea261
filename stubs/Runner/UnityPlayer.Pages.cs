/*
 * Stand-in for the Unity player, its page part: the `open <PageView type> [stage ID]` command does a
 * caller's part for pages that no button opens, UIManager.AddPage of that page, with the Stage of
 * that ID where one is given. It also gives the page prefabs the children that their files hold and
 * that the pages count on: one debris icon a debris item, one replay widget a stage, the hint page's
 * targets and the gallery's bar anchors.
 */
using System;
using System.Linq;
using UnityEngine;
using VeltaVan;

public static partial class UnityPlayer
{
    /// <summary>
    /// open &lt;PageView type&gt; [stage ID]: UIManager.AddPage of that page over the current one.
    /// </summary>
    private static void OpenPage(string arg)
    {
        string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Type view = typeof(PageViewBase).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0] && typeof(PageViewBase).IsAssignableFrom(t));
        if (view == null)
        {
            Console.WriteLine("no page: " + arg);
            return;
        }
        object[] options = parts.Length > 1 ? new object[] { Singletone<StageManager>.Instance.Stage_DataDic[int.Parse(parts[1])] } : new object[0];
        typeof(UIManager).GetMethod("AddPage").MakeGenericMethod(view, typeof(NoAnimationPageControl)).Invoke(Singletone<UIManager>.Instance, new object[] { options });
    }

    /// <summary>
    /// The children a page prefab holds as its file would, made when the prefab is first loaded.
    /// </summary>
    private static void BuildPrefab(GameObject prefab)
    {
        switch (prefab.name)
        {
            case "StageSelectPageView":
                for (int i = 0; i < GameMain.Instance.ItemDrbirs.Length; i++)
                {
                    prefab.transform.Find("DebrisGroup/EtherImage" + (i + 1));
                }
                break;
            case "SelectResetPlayStagePageView":
                foreach (SGScene scene in DataToObject<SGScene>.GetDataAllList())
                {
                    prefab.transform.Find("StageContent/" + scene.ID).gameObject.AddComponent<ResetPlayStageWidget>();
                }
                break;
            case "HintPageView":
                BuildHintPage(prefab);
                break;
            case "CGShowPageView":
                BuildCGShowPage(prefab);
                break;
        }
    }
}
