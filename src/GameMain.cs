/*
 * Starts the game from the start scene, which holds this object and the UIRoot. Awake keeps the
 * instance, loads the data tables and runs each manager's Init in the order their lookups need;
 * the stage and CG progress come from a save, so they are set up by LoadSaveAfterInit once a save
 * is chosen. The asset bundles load next, then the start animation plays and the start page opens.
 * Update drives the TimeManager, which drives the per-frame managers.
 */
using System.Linq;
using UnityEngine;
using VeltaVan;

public class GameMain : MonoBehaviour
{
    public static GameMain Instance;

    public GameObject UIRoot;

    public int PassportAmount;

    public bool IsHelper;

    public SGItem[] ItemDrbirs;

    void Awake()
    {
        // The start scene is loaded again on the way back to the menu: the first instance stays,
        // this copy goes and the start page opens again.
        if (Instance != null)
        {
            Destroy(gameObject);
            Destroy(UIRoot);
            Singletone<UIManager>.Instance.GoPage<GameStartPageView, PageControlBase>(UILayer.SceneLevel, true);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(UIRoot);

        Singletone<DataLoad>.Instance.LoadAll("SGScene", "SGMap", "SGLand", "SGItem", "SGCharacter", "SGPathline", "SGGuide", "Talk_Data", "CGAnimation_Data");
        DataToObject<SGScene>.InitData();
        DataToObject<SGMap>.InitData();
        DataToObject<SGLand>.InitData();
        DataToObject<SGItem>.InitData();
        DataToObject<SGCharacter>.InitData();
        DataToObject<SGPathline>.InitData();
        DataToObject<SGGuide>.InitData();
        DataToObject<Talk_Data>.InitData();
        DataToObject<CGAnimation_Data>.InitData();
        ItemDrbirs = DataToObject<SGItem>.GetDataListForMatch(p => p.Type == 4).ToArray();

        Singletone<UIManager>.Instance.Init(UIRoot.transform);
        Singletone<OptionManager>.Instance.Init();
        Singletone<SaveLoad>.Instance.Init();
        Singletone<TalkManager>.Instance.Init();
        Singletone<KeyUIManager>.Instance.Init();
        Singletone<HandleManager>.Instance.Init();
        Singletone<CameraManager>.Instance.Init();
        Singletone<LoadingManager>.Instance.Init();
    }

    void Start()
    {
        Singletone<ResourceLoadManager>.Instance.Init(() =>
        {
            // The CG shows take their images from the bundles, so they are made once those load.
            Singletone<CGShowManager>.Instance.Init();
            Singletone<UIManager>.Instance.AddStartEvent(delegate
            {
                Singletone<UIManager>.Instance.HideStartAni(() =>
                {
                    Singletone<UIManager>.Instance.GoPage<GameStartPageView, PageControlBase>(UILayer.SceneLevel);
                });
            });
            Singletone<UIManager>.Instance.Start_SkeletonGraphic.AnimationState.SetAnimation(0, "animation", false);
        });
    }

    void Update()
    {
        Singletone<TimeManager>.Instance.Update();
    }

    /// <summary>
    /// Sets the game up again from the save that SaveLoad has just chosen.
    /// </summary>
    public void LoadSaveAfterInit()
    {
        Singletone<StageManager>.Instance.Init();
        Singletone<CGShowManager>.Instance.InitPlayerCG();
        Singletone<TimeManager>.Instance.InitTime();
        PassportAmount = Singletone<SaveLoad>.Instance.CurrentSaveObject.PassCount;
    }
}
