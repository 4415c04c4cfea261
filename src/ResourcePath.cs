/*
 * Holds shared string constants: prefab names, folder prefixes and bundle keys used to build asset
 * paths for the loaders. Folder prefixes end in "/" because the loaders join path and name with no
 * separator. CGSpine and CGSpineOrder are suffixes: a CG name plus CGSpine names its skeleton
 * data, and an animation or sound name plus CGSpineOrder names its one-shot intro.
 */
using UnityEngine;

public class ResourcePath
{
    public static string FinishGirl = "FinishGirl";

    public static string Box = "Box";

    public static string BoxGold = "BoxGold";

    public static string BoxHideGold = "BoxHideGold";

    public static string MapLand = "MapLand";

    public static string MapPitfall = "MapPitfall";

    public static string FullLand = "FullLand";

    public static string SpecialLand = "SpecialLand";

    public static string MapUnland = "MapUnland";

    public static string MapWall = "MapWall";

    public static string PlayerP = "PlayerP";

    /// <summary>
    /// The trailing slash is needed because loaders append the asset name directly.
    /// </summary>
    public static string UIPrefabs = "UIPrefabs/";

    public static string UIPrefabsWidget = "UIPrefabs/UIWidget/";

    public static string CGSTImage = "UIPrefabs/UIWidget/";

    public static string CGBGImage = "UIPrefabs/UIWidget/";

    /// <summary>
    /// Appended to a CG name to form the skeleton data asset name.
    /// </summary>
    public static string CGSpine = "_SkeletonData";

    /// <summary>
    /// Appended to a loop animation or loop sound name to form the matching play-once intro name.
    /// </summary>
    public static string CGSpineOrder = "_CGSpineOrder";

    public static string SpineBundleName = "spanimation";

    /// <summary>
    /// Matches the "CgShowImage" bundle queued in ResourceLoadManager.Init and is used as both
    /// bundle key and folder.
    /// </summary>
    public static string CGImageBundleName = "CgShowImage";

    public static string CGImage12BundleName = "CgShowImage12";

    public static string ObjectBundleName = "gameprefab";

    /// <summary>
    /// Matches the "Sounds" bundle queued at load time.
    /// </summary>
    public static string AudioBundleName = "Sounds";

    public static string SpeakBundleName = "speak";

    public static string MapImageBundleName = "mapimage";

    public static string StageSave = "cundudang_tu_";

    public static string StageRole = "Mission_Image_";

    public static string StageHeadRole = "Mission_Icon_";

    public static string StageHeadRole_Special = "Special";

    public static string Boss = "Boss";

    public static string Sprite = "Sprite";

    public static string StageLand = "StageLand";

    public static string TalkImage = "TalkImage";

  
}
