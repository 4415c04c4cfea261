/*
 * Stand-in for the Unity player, level part: the level scenes (GameMain/Scenes/GameScene/<SGScene
 * Name>) hold a main camera and a GameRoot whose serialized SceneID is that row's ID, with the
 * Background and Content/MapBed children and the origin and map parents that the SurvivalGame
 * places the map under. The hint page's prefab holds its guide mask and targets. `show` tells each
 * map cell's grid position, and a path may name a cell with it (Land@1,0).
 */
using System.Reflection;
using UnityEngine;
using VeltaVan;

public static partial class UnityPlayer
{
    private static SGScene LevelRow(string scene)
    {
        return DataToObject<SGScene>.databaseDic.ContainsKey("SGScene")
            ? DataToObject<SGScene>.GetDataForMatch(row => AssetUtil.GetSceneAsset(row.Name) == scene) : null;
    }

    private static void BuildLevel(SGScene row)
    {
        MainCamera().transform.position = new Vector3(0, 0, -10);
        var root = SceneObject("GameRoot");
        root.SetActive(false);
        var game = root.AddComponent<GameRoot>();
        // The origin and map parents are the blank children filled in for the fields of those names.
        root.transform.Find("m_MapParent").SetParent(root.transform.Find("m_OriginParent"), false);
        SetField(game, "SceneID", row.ID);
        root.SetActive(true);
    }

    /// <summary>
    /// The hint page's prefab holds three targets, each a button (its guide mask is the child filled in for m_GuideMask).
    /// </summary>
    private static void BuildHintPage(GameObject prefab)
    {
        var targets = new RectTransform[3];
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i] = (RectTransform)prefab.transform.Find("Target" + (i + 1));
            targets[i].localPosition = new Vector3(-300 + 300 * i, 0, 0);
            targets[i].GetComponent<UnityEngine.UI.Button>();
        }
        SetField(prefab.GetComponent<HintPageView>(), "m_Targets", targets);
    }

    private static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The map cell of the running level that the object is, or null.
    /// </summary>
    private static LandBase CellOf(Transform transform)
    {
        return GameRoot.Instance != null && GameRoot.Instance.map != null
            ? GameRoot.Instance.map.MapList.Find(l => l.EntityTransform == transform) : null;
    }

    private static string GridOf(Transform transform)
    {
        LandBase land = CellOf(transform);
        return land == null ? "" : " [grid: " + land.XPoint + "," + land.YPoint + "]";
    }

    /// <summary>
    /// A map cell is also found as its name with "@x,y", such as Land@1,0.
    /// </summary>
    private static string CellTag(Transform transform)
    {
        LandBase land = CellOf(transform);
        return land == null ? "" : "@" + land.XPoint + "," + land.YPoint;
    }
}
