/*
 * Save-slot browser. OpenPage asks SaveLoad to load progress, wires the buttons and builds one
 * SaveFileUI widget per save whose ID is not 0. A save ID passed to OnRefreshUI becomes
 * CurrentUISaveID and fills the details pane from SaveLoad.SaveObjectDic. Load and Delete act on
 * that stored ID: Load after a confirmation box, Delete followed by rebuilding the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveInfomationPageView : PageViewBase
{

    /// <summary>
    /// 当前存档文件的父物体
    /// </summary>
    Transform SaveObjTran;

    /// <summary>
    /// 读取当前选择的存档的按钮
    /// </summary>
    DSGameButton LoadBtn;
    /// <summary>
    /// 删除当前选择的存档的按钮
    /// </summary>
    DSGameButton DeletSaveBtn;
    /// <summary>
    /// 当前在UI界面上选择读取的存档文件
    /// </summary>
    int CurrentUISaveID;


    /// <summary>
    /// 默认存档按钮
    /// </summary>
    DSSelectGameButton LoadAutoSaveBtn;

    /// <summary>
    /// 关闭页面按钮
    /// </summary>
    DSGameButton CloseBtn;

    /// <summary>
    /// The GameTime, SaveTime and PassStage labels below are filled by RefreshSaveAndLoadBtn and
    /// reset to zeros first.
    /// </summary>
    Label GameTimeValue;

    Label SaveTimeDayValue;

    Label SaveTimeSecondValue;

    /// <summary>
    /// 通关的关卡
    /// </summary>
    Label PassStageValue;

    /// <summary>
    /// Assigned only when the selected save exists, so it otherwise keeps the previous sprite.
    /// </summary>
    Image SavePassStageImage;
    public override void Init(params object[] option)
    {
        base.Init(option);
        SaveObjTran = transform.Find("SaveObjTran");

        LoadAutoSaveBtn = transform.Find("LoadBtn").GetComponent<DSSelectGameButton>();
        CloseBtn = transform.Find("CloseBtn").GetComponent<DSGameButton>();


        //展示区域
        GameTimeValue = transform.Find("RightBottom/SaveInfo/GameTimeValue").GetComponent<Label>();
        SaveTimeDayValue = transform.Find("RightBottom/SaveInfo/SaveTimeDayValue").GetComponent<Label>();
        SaveTimeSecondValue = transform.Find("RightBottom/SaveInfo/SaveTimeSecondValue").GetComponent<Label>();
        PassStageValue = transform.Find("RightBottom/SaveInfo/PassStageValue").GetComponent<Label>();
        LoadBtn = transform.Find("RightBottom/LoadBtn").GetComponent<DSGameButton>();
        DeletSaveBtn = transform.Find("RightBottom/DeletSaveBtn").GetComponent<DSGameButton>();
        SavePassStageImage = transform.Find("SaveImage").GetComponent<Image>();
    }


    public override void OpenPage()
    {
        base.OpenPage();
        // Called before ShowSaveOrLoad, which builds the list from SaveObjectDic.
        Singletone<SaveLoad>.Instance.LoadGameProgress();

        CloseBtn.AddEvent(() => { Singletone<UIManager>.Instance.ClosePage(null); });
        ShowSaveOrLoad();
    }

    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        //被选中的存档文件的ID
        if (option.Length!=0)
        {
            // option[0] must be a boxed int; with no arguments the previous selection stays and
            // the pane is just redrawn.
            CurrentUISaveID = (int)option[0];
        }
        //刷新显示存档信息的预制对象信息
        RefreshSaveAndLoadBtn();
    }

    /// <summary>
    /// 展示存档
    /// </summary>
    void LoadSaveFile()
    {
        //释放UIWidget
        UIWidgetPoolManager.Instance.ReleaseWidget(this);
        // If widgets remain after the release, the list is not rebuilt, which keeps duplicates
        // from being added.
        if (widgetControlList.Count > 0)
        {
            return;
        }
        else
        {
            //加载UIWidget
            foreach (var saveObj in Singletone<SaveLoad>.Instance.SaveObjectDic)
            {
                // Save ID 0 is reached through LoadAutoSaveBtn, which sends 0, so it gets no entry
                // in the list.
                if (saveObj.Value.SaveID == 0)
                {
                    continue;
                }
                // Each entry is created under SaveObjTran and shown with its save's ID and false
                // as the first argument.
                GameObject widgetBase = Singletone<UIManager>.Instance.LoadDynamicWidget(this, "SaveFileUI", SaveObjTran);
                widgetBase.GetComponent<SaveFileUIWidget>().ShowUI(false, saveObj.Value.SaveID);
            }
        }


    }


    void ShowSaveOrLoad()
    {
        // LoadAutoSaveBtn's ClickImage is switched on whenever the page opens.
        LoadAutoSaveBtn.ClickImage.enabled = true;
        LoadAutoSaveBtn.AddEvent(() =>
        {

            // Sends 0 as the save ID with this page's event name.
            EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event,0);

        });

        DeletSaveBtn.AddEvent(() => {
            // Deletes whatever CurrentUISaveID holds at click time, then rebuilds the list inside
            // the completion callback. CurrentUISaveID itself is not changed here.
            Singletone<SaveLoad>.Instance.DeleteData(CurrentUISaveID,()=> {
                //读取数据
                LoadSaveFile();

            });

        });

        LoadBtn.AddEvent(() => {
            // UISelectLoad runs only when the confirmation is accepted, using the selected ID at
            // that moment.
            Singletone<UIManager>.Instance.OpenMessage(MessageBoxType.Double, 0, 19006,
            () =>
            {
                Singletone<SaveLoad>.Instance.UISelectLoad(CurrentUISaveID);

            }, null);
        });

        // The list is built only after all handlers are wired.
        LoadSaveFile();
    }


    /// <summary>
    /// 刷新展示区域
    /// </summary>
    void RefreshSaveAndLoadBtn()
    {
        // Zeros are written first so an ID missing from SaveObjectDic shows "0", "00/00/00",
        // "0:0:0" and "0".
        Log.Info("存读当前存档文件" + CurrentUISaveID);
        //默认值
        GameTimeValue.LabelText = "0";
        SaveTimeDayValue.LabelText = "00/00/00";
        SaveTimeSecondValue.LabelText = string.Format("{0}:{1}:{2}", 0, 0, 0);
        PassStageValue.LabelText = "0";
        //根据当前存档文件信息显示存档信息
        if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(CurrentUISaveID))
        {
            //根据存档文件ID找到需要设置UI的存档数据
            SaveObject tarSaveObject = Singletone<SaveLoad>.Instance.SaveObjectDic[CurrentUISaveID];
            //显示游戏时长
            GameTimeValue.LabelText = tarSaveObject.GameTime.ToString();
            //显示游戏时间
            SaveTimeDayValue.LabelText = tarSaveObject.SaveDate.ToShortDateString();
            // Parts are not zero-padded, so a save at 9:05:03 shows as "9:5:3".
            SaveTimeSecondValue.LabelText = string.Format("{0}:{1}:{2}", tarSaveObject.SaveDate.Hour, tarSaveObject.SaveDate.Minute, tarSaveObject.SaveDate.Second);
            //通关信息
            PassStageValue.LabelText = tarSaveObject.PassStageID.ToString();
            // The thumbnail comes from the CG image bundle, at ResourcePath.StageSave plus the
            // name StageManager returns for the save's PassStageID.
            SavePassStageImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName,ResourcePath.StageSave+Singletone<StageManager>.Instance.GetPassStageSaveImageForStart(tarSaveObject.PassStageID));


        }

    }

    protected override void SetKeyUI()
    {
        base.SetKeyUI();
        KeyUIEvent keyUIEvent = new KeyUIEvent();
        keyUIEvent.key_UI_KeyType = Key_UI_KeyType.Escap;
        // Escape closes this added page.
        keyUIEvent.key_UI_UIType = Key_UI_UIType.CloseAddPage;
        keyUIEventList.Add(keyUIEvent);

    }
}
