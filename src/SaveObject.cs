/*
 * Holds one progress slot as public fields that LitJson maps to and from a .sav file; SaveWrite
 * refreshes the stage, CG, time and pass data from the running game before writing. Init resets
 * the id, progress, special flag and play time and stamps the current time, while the lists keep
 * whatever they already hold.
 */
using System;
using System.Collections.Generic;

public class SaveObject  
{
    public int SaveID;                                      //存档名称
    public DateTime SaveDate = new DateTime();              //存档时间
    public int AllSecond;                                   //到目前为止的总时长
    public string GameTime;                                 //游戏时间

    public int PassStageID;                                 //已经通过的关卡ID
    public int PassCount;                                   //通过时经过的回合
    public int ISSpecial = 0;
    ///////////////////////////////////////
    public int DebrisCount;
    public int WaterCount;
    public int FireCount;
    public int SoilCount;
    public int WindCount;
    public int AllCount;
    //解锁的CG
    public List<int> UnlockCG = new List<int>();
    public List<CGInfor> cGInforList = new List<CGInfor>();

    public List<SaveStage> SaveStageInforList = new List<SaveStage>();
    //创建隐藏关卡解锁List
    public List<int> PassHideIDList = new List<int>();
    //存放年碎片
    public List<int> DebrisID = new List<int>();
    //解决方案提示完成情况
    public int[] HintFinish = new int[14];


    //初始化存档情况
    public void Init()
    {
        SaveID = 1;
        PassStageID = 0;
        PassCount = 0;
        ISSpecial = 0;
        AllSecond = 0;
        SaveDate = DateTime.Now;
    }

}
