/*
 * Builds one Stage per scene data row, links neighbouring stages by ID, and tracks both the
 * furthest stage reached and the stage whose CG is shown. Init reads the CG show list and the
 * current save object, so both must be loaded first. Data rows become stages, then saved states
 * and attributes overwrite them, and the highest unlocked ID becomes the current stage. During
 * play, UpdateStageForGame opens the current stage fully and moves on to the next ID.
 * SetUnLockHideStage clears the hidden attribute on every stage at once.
 */
using VeltaVan;
using System.Collections.Generic;

public class Stage
{
    public int StageID;
    public int TalkEventID;
    public int TalkEventID2;
    public SGScene stage_Data;
    public CGShow CGShow;
    public Stage BackStage;
    /// <summary>
    /// Init sets this to the stage with ID one lower, and BackStage to the stage with ID one
    /// higher. The first stage has no ForwardStage and the last has no BackStage.
    /// </summary>
    public Stage ForwardStage;//当前关卡的前进关卡

    public bool IsHaveGold;
    public int GoldID;
    public StageStateType StageStateType;
    public StageAttribute StageAttribute = StageAttribute.Normal;

    public bool IsHideWithUI{
        get{
            if(StageAttribute==StageAttribute.Hide){
                return true;
            }else{
                return false;
            }
        }
    }

    public void InitIsGold()
    {

    }

    /// <summary>
    /// The state only moves to a later enum value. A request for an equal or earlier state is
    /// ignored, so a stage that is further along is never set back here.
    /// </summary>
    public void ChageStageState(StageStateType stageStateType) {
        if (StageStateType >= stageStateType) return;
        StageStateType = stageStateType;
    }

    public void ChangeStageAttribute(StageAttribute _stageAttribute){
        this.StageAttribute=_stageAttribute;
    }
   
}

public class StageManager : Singletone<StageManager>
{
    public Stage CG_Stage{get{
        return CGstage;
    }
    set{
        CGstage=value;
        currentStage=value;
    }}//从开始游戏到现在达到的最大关卡
    public Stage CureentStage{
        get
        {
            return currentStage;
        }
        set
        {
            currentStage=value;
        }
    }//从开始游戏到现在达到的最大关卡
    private Stage CGstage;
    private Stage currentStage;

    public Dictionary<int, Stage> Stage_DataDic = new Dictionary<int, Stage>();

    public void SetCGStage(){//设置CG关卡为平时游戏所在关卡
        CG_Stage=CureentStage;
    }

    public void SetCurrentStage(int SceneID){
        CureentStage=Stage_DataDic[SceneID];
    }

    public void SetUnLockHideStage(){
        if(Stage_DataDic!=null&&Stage_DataDic.Count>0){
            foreach (var item in Stage_DataDic)
            {
                if(item.Value.StageAttribute==StageAttribute.Hide){
                    item.Value.StageAttribute=StageAttribute.Normal;
                }
            }
        }
    }

    public void Init() {
        Stage_DataDic.Clear();
        currentStage = new Stage();
        List<SGScene> stageList = DataToObject<SGScene>.GetDataAllList();
        for (int i = 0; i < stageList.Count; i++)
        {
            Stage stage = new Stage();
            stage.StageID = stageList[i].ID;
            stage.TalkEventID = stageList[i].TalkEventID;
            stage.TalkEventID2 = stageList[i].TalkEventID2;
            stage.CGShow = Singletone<CGShowManager>.Instance.cGShows.Find(p => p.talkEventID == stage.TalkEventID);
            stage.stage_Data = stageList[i];
            // The first row is unlocked at start. The hidden flag is checked only for later rows,
            // so the first stage can never start hidden.
            if (i == 0)
            {
                stage.ChageStageState(StageStateType.UnlockUI);
            }
            else if(stageList[i].HideLevel==1)
            {
                stage.ChangeStageAttribute(StageAttribute.Hide);
            }
            if (i > 0)
            {
                // Linking needs consecutive IDs in list order: row i looks up ID StageID-1, which
                // must already be in the table or this throws.
                stage.ForwardStage = Stage_DataDic[(stage.StageID - 1)];
                stage.ForwardStage.BackStage = stage;
            }
            Stage_DataDic.Add(stageList[i].ID, stage);
        }
        UpdateStageForSaveInit();
    }

    public string GetPassStageSaveImageForStart(int ID)
    {
        SGScene tempStage = DataToObject<SGScene>.GetDataForID(ID);
        // Finds the CG animation row that shares this scene's talk event and uses its ID as the
        // image name; without one, the fixed special head image path is returned.
        CGAnimation_Data data= DataToObject<CGAnimation_Data>.GetDataForMatch(p => p.TalkEventID == tempStage.TalkEventID);
        if(data!=null)
        {
            return data.ID.ToString();
        }
        else
        {
            return ResourcePath.StageHeadRole_Special;
        }
    }
    public Dictionary<int, Stage> GetAllStage()
    {
        return this.Stage_DataDic;
    }

    public void UpdateStageForSaveInit()
    {
        for (int i = 0; i < Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList.Count; i++)
        {
            // Saved values are assigned directly rather than through ChageStageState, so a saved
            // state may be lower than the one Init set.
            Stage_DataDic[Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageID].StageStateType = (StageStateType)Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageState;
            Stage_DataDic[Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageID].StageAttribute = (StageAttribute)Singletone<SaveLoad>.Instance.CurrentSaveObject.SaveStageInforList[i].StageAttribute;
        }

        // Assumes IDs run from 1 to Count. Scanning in ID order, the last stage at UnlockUI or
        // later wins: with stages 1 to 3 unlocked and stage 4 locked, stage 3 becomes current.
        for (int i = 1; i <= Stage_DataDic.Count; i++)
        {
            if (Stage_DataDic[i].StageStateType >= StageStateType.UnlockUI)
            {
                CureentStage = Stage_DataDic[i];
            }
        }
    }

    public void UpdateStageForGame()
    {
        currentStage.ChageStageState(StageStateType.AllOpen);
        // Advances only when ID+1 exists. With 10 stages and current stage 4, stage 5 is unlocked
        // and becomes current; at stage 10 the current stage only gets AllOpen.
        if (Stage_DataDic.Count >= (currentStage.StageID + 1))
        {
            Stage stage = Stage_DataDic[currentStage.StageID + 1];
            stage.ChageStageState(StageStateType.UnlockUI);
            CureentStage = stage;
        }
    }

    /// <summary>
    /// 获取进化到的关卡
    /// </summary>
    public Stage GetForwardStage(Stage _stage)
    {
        // Stage 1 has no lower ID, so it is returned unchanged.
        if (_stage.StageID > 1)
        {
            return Singletone<StageManager>.Instance.Stage_DataDic[_stage.StageID-1];
        }
        return _stage;
    }
    public Stage GetBackStage(Stage _stage)
    {
        if (_stage.StageID < Singletone<StageManager>.Instance.Stage_DataDic.Count)
        {
            return Singletone<StageManager>.Instance.Stage_DataDic[_stage.StageID + 1];
        }
        return _stage;
    }

    public void EnterStage() {
        Singletone<AudioManager>.Instance.PlaySound("shuaxin");
    }

    public void SetMaxCG_Stage(){//设置最高关卡
        // Keeps the last fully opened stage with a CG show, in ID order. It is assigned through
        // CG_Stage, so the current stage moves to it as well.
        for (int i = 1; i <= Stage_DataDic.Count; i++)
        {
            if(Stage_DataDic[i].StageStateType>=StageStateType.AllOpen&&Stage_DataDic[i].CGShow!=null){
                CG_Stage=Stage_DataDic[i];
            }
        }
    }

    public bool HIdeStageIsPassed(){
        // True when the CG stage has a following stage. CGstage must already be set or this
        // throws.
        if(Singletone<StageManager>.Instance.CGstage.BackStage!=null){
            return true;
        }else{
            return false;
        }
    }
}
