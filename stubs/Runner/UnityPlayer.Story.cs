/*
 * Stand-in for the Unity player, story part: the `talk <TalkEventID>` command does a caller's part
 * for TalkManager.EnterTalkState (the talk page is added over the open page, and the run prints when
 * the dialogue's end callback runs). A CG's skeleton (Spines/<CGName>/<CGName>_SkeletonData) holds
 * the animations that its CGAnimation_Data row names, each loop with its one-second intro. The
 * rune-fragment scene (SpecialGame) holds a main camera and a SpecialGame object whose DebrisParent
 * has five rune slots, each with OnClickDebris, SpriteRenderer and BoxCollider. The gallery page's
 * bar anchors put the hidden bars beside the screen.
 */
using System;
using System.IO;
using Spine;
using Spine.Unity;
using UnityEngine;
using VeltaVan;

public static partial class UnityPlayer
{
    private static void Talk(string arg)
    {
        int id = int.Parse(arg);
        Singletone<TalkManager>.Instance.EnterTalkState(id, false, () => Console.WriteLine("talk " + id + " ended"));
    }

    private static void BuildSkeleton(SkeletonDataAsset asset, SkeletonData data)
    {
        string cgName = Path.GetFileName(Path.GetDirectoryName(asset.name ?? ""));
        CGAnimation_Data row = DataToObject<CGAnimation_Data>.GetDataForMatch(p => p.CGName == cgName);
        if (row == null)
        {
            return;
        }
        foreach (string loop in new[] { row.CG2Ani_Name_CY, row.CG3Ani_Name_LT, row.CG4Ani_Name_YT, row.CG5Ani_Name_SH, row.CG6Ani_Name_ALL })
        {
            data.Animations.Add(new Spine.Animation(loop + ResourcePath.CGSpineOrder, 1f));
            data.Animations.Add(new Spine.Animation(loop, 1f));
        }
    }

    private static void BuildSpecialGame()
    {
        MainCamera().transform.position = new Vector3(0, 0, -10);
        var root = SceneObject("SpecialGame");
        root.SetActive(false);
        root.AddComponent<SpecialGame>();
        for (int i = 1; i <= 5; i++)
        {
            var slot = new GameObject("Debris" + i);
            slot.transform.SetParent(root.transform.Find("DebrisParent"), false);
            slot.AddComponent<OnClickDebris>();
            slot.AddComponent<SpriteRenderer>();
            slot.AddComponent<BoxCollider>();
        }
        root.SetActive(true);
    }

    private static void BuildCGShowPage(GameObject prefab)
    {
        prefab.transform.Find("RightPoint").localPosition = new Vector3(400, 0, 0);
        prefab.transform.Find("DownPoint").localPosition = new Vector3(0, -300, 0);
    }
}
