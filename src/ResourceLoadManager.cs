/*
 * Loads seven asset bundles from the streaming assets folder, one after another, in a coroutine.
 * While they load, the ShowProgeress setter drives a loading bar. Once loaded, the loader methods
 * pull prefabs, sprites, Spine skeleton data and audio clips out of the bundles by full asset
 * path. Init must run first: it queues the bundle names, and the coroutine fills the
 * name-to-bundle dictionary that every loader indexes into. The coroutine then calls the caller's
 * callback and hides the loading image half a second later. BundleRes turns one bundle's own 0–1
 * progress into the overall bar value.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ResourceLoadManager : Singletone<ResourceLoadManager>
{
    //进度条的等份值: one slice for each of the seven bundles Init queues
    public float equalValue = 1f / 7;

    private float Progress;

    /// <summary>
    /// Besides storing the value, the setter pushes it to the loading UI: the percentage is
    /// truncated, so 0.4999 shows "49%", and the slider fill takes the raw value. The UIManager
    /// instance and its loading widgets must already exist when loading starts.
    /// </summary>
    public float ShowProgeress
    {
        get { return Progress; }
        set
        {
            Progress = value;
            int progress = (int)(Progress * 100);
            Singletone<UIManager>.Instance.loadProgress.text = progress.ToString() + "%";
            Singletone<UIManager>.Instance.LoadingSlider.fillAmount = Progress;
        }
    }

    /// <summary>
    /// Filled only by LoadAssetBundle; every loader indexes it by key, so a lookup before that
    /// bundle has loaded throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, AssetBundle> DSAssetbundleDic = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Order in this list is both the load order and the order of progress slices.
    /// </summary>
    private List<BundleRes> BundleResList = new List<BundleRes>();

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Action LoadAssetCallBack)
    {
        // Spines is first, so its start offset stays at the default 0; every later entry gets its
        // offset as the previous bundle finishes.
        AddBundleRes("Spines");
        AddBundleRes("Voices");
        AddBundleRes("CgShowImage");
        AddBundleRes("Entitys");
        AddBundleRes("UI");
        AddBundleRes("Sounds");
        AddBundleRes("Sprites");
        // The coroutine is hosted by GameMain.Instance and Init returns before any bundle has
        // loaded, so the callback is the only sign that loading has finished.
        GameMain.Instance.StartCoroutine(LoadAssetBundle(LoadAssetCallBack));
    }

    private void AddBundleRes(string BundleName)
    {
        // Calling Init twice queues each name again, and the second load then throws on
        // DSAssetbundleDic.Add because the key already exists.
        BundleResList.Add(new BundleRes() { BundleName = BundleName });
    }

    /// <summary>
    /// 加载AssetBundle
    /// </summary>
    private IEnumerator LoadAssetBundle(Action LoadAssetCallBack)
    {
        Resources.UnloadUnusedAssets();
        // Each bundle is a file whose name is exactly the bundle name, directly inside the
        // streaming assets folder.
        string path = Application.streamingAssetsPath + "/";
        for (int i = 0; i < BundleResList.Count; i++)
        {
            AssetBundleCreateRequest Bundle_Request = AssetBundle.LoadFromFileAsync(path + BundleResList[i].BundleName);
            while (!Bundle_Request.isDone)
            {
                // The assignment expression yields the float, so the coroutine waits one frame per
                // poll while updating the bar. Example: with seven bundles each slice is 1/7, so
                // Voices (i = 1) starts at 0.143; at request progress 0.5 the value is 0.214, shown
                // as "21%".
                yield return ShowProgeress = BundleResList[i].ProgressCombine(Bundle_Request.progress);
            }
            // The next bundle's start offset is set only once the current one is done; the last
            // bundle has no successor to update.
            if (i < BundleResList.Count - 1)
            {
                BundleResList[i + 1].SubProgress = (i + 1) * equalValue;
            }
            // The bundle is stored even if the request produced none, so a lookup on that key then
            // fails on a null bundle instead of a missing key.
            BundleResList[i].m_AssetBundle = Bundle_Request.assetBundle;
            DSAssetbundleDic.Add(BundleResList[i].BundleName, BundleResList[i].m_AssetBundle);
        }
        // The bar is snapped to 100% whatever the last computed value was.
        ShowProgeress = 1;
        // The callback runs before the loading screen is hidden; every loader is usable from this
        // point.
        LoadAssetCallBack();
        // The half-second wait keeps "100%" on screen before the loading image is switched off.
        yield return new WaitForSeconds(0.5f);
        Singletone<UIManager>.Instance.LoadingImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 加载物体
    /// </summary>
    public GameObject ResourceLoadEntity(string Path)
    {
        // Bundled assets are keyed by their full project path, so Path is relative to the Entitys
        // folder and has no extension.
        return DSAssetbundleDic["Entitys"].LoadAsset<GameObject>("Assets/Editor/ArtWork/Resources/Entitys/" + Path + ".prefab");
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    public GameObject ResourceLoadUIPrefab(string Path, string Name)
    {
        // Path and Name are joined with no separator, so Path must end in "/", as
        // ResourcePath.UIPrefabsWidget does.
        return DSAssetbundleDic["UI"].LoadAsset<GameObject>("Assets/Editor/ArtWork/Resources/UI/Prefabs/" + Path + Name + ".prefab");
    }

    public GameObject ResourceLoadUIPrefab(string Path)
    {
        return DSAssetbundleDic["UI"].LoadAsset<GameObject>("Assets/Editor/ArtWork/Resources/UI/Prefabs/" + Path + ".prefab");
    }

    /// <summary>
    /// 加载CG图片
    /// </summary>
    public Sprite ResourceLoadCGImage(string AssetPath, string Path)
    {
        // AssetPath is used both as the bundle key and as the folder name, with "/" inserted
        // before Path.
        return DSAssetbundleDic[AssetPath].LoadAsset<Sprite>("Assets/Editor/ArtWork/Resources/" + AssetPath + "/" + Path + ".png");
    }
    /// <summary>
    /// 加载精灵
    /// </summary>
    public Sprite ResourceLoadSprite(string path, string Name)
    {
        // Same joining rule as the UI loader: path must end in "/".
        return DSAssetbundleDic["Sprites"].LoadAsset<Sprite>("Assets/Editor/ArtWork/Resources/Sprites/" + path + Name + ".png");
    }
    /// <summary>
    /// 加载精灵
    /// </summary>
    public Sprite ResourceLoadSprite(string path)
    {
        return DSAssetbundleDic["Sprites"].LoadAsset<Sprite>("Assets/Editor/ArtWork/Resources/Sprites/" + path + ".png");
    }

    public Sprite ResourceLoadImage(string path, string Name)
    {
        return DSAssetbundleDic["UI"].LoadAsset<Sprite>("Assets/Editor/ArtWork/Resources/UI/" + path + Name + ".png");
    }


    /// <summary>
    /// 加载CG动画
    /// </summary>
    public SkeletonDataAsset ResourceLoadCGAnimation(string Path, string Name)
    {
        // CGShow passes CGName + "/" and CGName + "_SkeletonData", giving
        // ".../Spines/N/N_SkeletonData.asset" for a CG named N.
        return DSAssetbundleDic["Spines"].LoadAsset<SkeletonDataAsset>("Assets/Editor/ArtWork/Resources/Spines/" + Path + Name + ".asset");
    }

    /// <summary>
    /// 加载CG背景
    /// </summary>
    public Sprite ResourceLoadCGBGImage(string Path, string Name)
    {
        // Backgrounds live in the Spines bundle next to the skeleton data, not in the Sprites
        // bundle.
        return DSAssetbundleDic["Spines"].LoadAsset<Sprite>("Assets/Editor/ArtWork/Resources/Spines/" + Path + Name + ".png");
    }

    /// <summary>
    /// 加载语音
    /// </summary>
    /// <param name="Path">语音所在文件夹名称</param>
    /// <param name="Name">语音名称</param>
    /// <returns>加载好的音频</returns>
    public AudioClip ResourceLoadVoice(string Path, string Name)
    {
        // Returns null, instead of throwing, when no bundle is loaded yet or the folder name is
        // empty.
        if (DSAssetbundleDic != null && DSAssetbundleDic.Count > 0 && Path != "")
        {
            // Voices sit in one subfolder per Path, as .mp3 assets.
            return DSAssetbundleDic["Voices"].LoadAsset<AudioClip>("Assets/Editor/ArtWork/Resources/Voices/" + Path + "/" + Name + ".mp3");
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 加载声音
    /// </summary>
    /// <param name="AssetLoadPath">声音所在Bundle名称</param>
    /// <param name="Path">声音名称</param>
    /// <returns>加载好的音频</returns>
    public AudioClip ResourceLoadSound(string AssetLoadPath, string Path)
    {
        // Here Path is the sound name and AssetLoadPath is both the bundle key and the folder; an
        // empty sound name yields null.
        if (DSAssetbundleDic != null && DSAssetbundleDic.Count > 0 && Path != "")
        {
            return DSAssetbundleDic[AssetLoadPath].LoadAsset<AudioClip>("Assets/Editor/ArtWork/Resources/" + AssetLoadPath + "/" + Path + ".mp3");
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 加载CGAudio
    /// </summary>
    public IEnumerator ResourceLoadAudioCG(Action<AudioClip> LoadCallBack , string ResourcePath,string Path, string Name = null)
    {
        // Unlike the other loaders, this one looks up by short asset name, not full path; Name
        // wins over Path when given.
        AssetBundleRequest request;
        if (Name == null)
        {
            request = DSAssetbundleDic[ResourcePath].LoadAssetAsync(Path);
        }
        else
        {
            request = DSAssetbundleDic[ResourcePath].LoadAssetAsync(Name);
        }
        // Polls once per frame, logging progress, until the async load completes.
        while (!request.isDone)
        {
            Log.Info(request.progress.ToString());
            yield return request;
        }
        if (request.isDone)
        {
            // "as" yields null when the asset is missing or is not an AudioClip, and the callback
            // is still called with that null.
            AudioClip clip = request.asset as AudioClip;
            if (LoadCallBack != null)
            {
                LoadCallBack(clip);
            }
        }
    }
}

/// <summary>
/// Load record for one bundle: its name, the loaded bundle, and where its slice starts on the bar.
/// </summary>
public class BundleRes
{
    public string BundleName;
    public AssetBundle m_AssetBundle;
    //该BundleRes的起始进度
    public float SubProgress;
    /// <summary>
    /// 将当前Bundle的加载进度合并为进度条总进度
    /// </summary>
    public float ProgressCombine(float CurrentProgress)
    {
        // Overall value = start offset + own progress × slice size; equalValue is read from the
        // singleton on every call.
        float CombineProgress = SubProgress + CurrentProgress * Singletone<ResourceLoadManager>.Instance.equalValue;
        Log.Info(CombineProgress.ToString());
        return CombineProgress;
    }
}
