/*
 * Copies the running game's progress into SaveLoad's working save object, then writes it as JSON
 * to SaveData/Save{ID}.sav under the persistent data path. AutoSave targets slot 0. UIChoiceSave
 * writes the chosen slot and then steps the UI back. The same working object is changed in place,
 * so its SaveID becomes the slot just written.
 */
using LitJson;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class SaveWrite : Singletone<SaveWrite>
{

    public void AutoSave()
    {
        Save(0);
    }


    public void UIChoiceSave(int SaveUIID)
    {
        Save(SaveUIID);
        Singletone<UIManager>.Instance.Back();
    }

    //存储游戏进度所有关卡信息
    private void Save(int SaveID)
    {
        string dataPath = Application.persistentDataPath + "/SaveData";
        if (Directory.Exists(dataPath))
        {
            Console.WriteLine("此文件夹已经存在，无需创建！");
        }
        else//创建文件及目录  
        {
            Directory.CreateDirectory(dataPath);
            Console.WriteLine(dataPath + " 创建成功!");
        }

        // Creating the FileInfo does not touch the disk; CreateText later creates or truncates the
        // file.
        FileInfo t = new FileInfo(dataPath + "/Save" + SaveID + ".sav");
        SaveObject saveObject = Singletone<SaveLoad>.Instance.CurrentSaveObject;
        //saveObject存储全部进度的数值管理

        //存档ID
        saveObject.SaveID = SaveID;
        //关卡信息

        if (saveObject.PassStageID < Singletone<StageManager>.Instance.CureentStage.StageID && Singletone<StageManager>.Instance.CureentStage.StageStateType == StageStateType.Pass)
        {
            saveObject.PassStageID = Singletone<StageManager>.Instance.CureentStage.StageID;
        }
        else if (saveObject.PassStageID < Singletone<StageManager>.Instance.CureentStage.StageID)
        {
            saveObject.PassStageID = Singletone<StageManager>.Instance.CureentStage.StageID - 1 <= 0 ? 1 : Singletone<StageManager>.Instance.CureentStage.StageID - 1;
        }

        // Stage states are rebuilt from scratch on each save. The loop reads Stage_DataDic keys 1
        // through its Count, so the stage IDs must run from 1 without gaps.
        saveObject.SaveStageInforList.Clear();

        for (int i = 1; i <= Singletone<StageManager>.Instance.Stage_DataDic.Count; i++)
        {
            SaveStage t_SaveStage = new SaveStage();
            t_SaveStage.StageID = i;
            t_SaveStage.StageAttribute = (int)Singletone<StageManager>.Instance.Stage_DataDic[i].StageAttribute;
            t_SaveStage.StageState = (int)Singletone<StageManager>.Instance.Stage_DataDic[i].StageStateType;
            saveObject.SaveStageInforList.Add(t_SaveStage);
        }


        //解锁隐藏关卡

        if (Singletone<StageManager>.Instance.CureentStage.stage_Data.HideLevel == 1 && !saveObject.PassHideIDList.Contains(Singletone<StageManager>.Instance.CureentStage.StageID))
        {
            saveObject.PassHideIDList.Add(Singletone<StageManager>.Instance.CureentStage.StageID);
        }
        //当前CG进行解锁同步
        for (int i = 0; i < Singletone<CGShowManager>.Instance.cGShows.Count; i++)
        {
            // CG entries are matched by talk event ID. Existing entries get their step updated,
            // new ones are appended, and entries for events no longer listed are kept.
            CGInfor cGInfor = saveObject.cGInforList.Find(p => p.talkevent == Singletone<CGShowManager>.Instance.cGShows[i].talkEventID);
            if (cGInfor == null)
            {
                cGInfor = new CGInfor();
                cGInfor.talkevent = Singletone<CGShowManager>.Instance.cGShows[i].talkEventID;
                saveObject.cGInforList.Add(cGInfor);
            }
            cGInfor.CGStep = (int)Singletone<CGShowManager>.Instance.cGShows[i].m_cGState;
        }

        saveObject.PassCount = GameMain.Instance.PassportAmount;

        saveObject.AllSecond = Singletone<TimeManager>.Instance.GetAllSecond();
        saveObject.GameTime = Singletone<TimeManager>.Instance.GetUIGameTime();
        saveObject.SaveDate = DateTime.Now;

        StreamWriter sw = t.CreateText();

        // The file holds one line of plain JSON, which LoadTxtFile parses back.
        sw.WriteLine(JsonMapper.ToJson(saveObject));
        sw.Close();
        sw.Dispose();

    }


    private static string Encrypt(string str)
    {
        DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
        byte[] key = Encoding.Unicode.GetBytes("KEYS");  //密钥
        byte[] data = Encoding.Unicode.GetBytes(str);
        MemoryStream MStream = new MemoryStream();
        CryptoStream CStream = new CryptoStream(MStream, descsp.CreateEncryptor(key, key), CryptoStreamMode.Write);
        CStream.Write(data, 0, data.Length);
        CStream.FlushFinalBlock();
        return Convert.ToBase64String(MStream.ToArray());
    }
    public static string Decrypt(string str)
    {
        DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
        byte[] key = Encoding.Unicode.GetBytes("KEYS");  //密钥
        byte[] data = Convert.FromBase64String(str);
        MemoryStream MStream = new MemoryStream();
        CryptoStream CStream = new CryptoStream(MStream, descsp.CreateDecryptor(key, key), CryptoStreamMode.Write);
        CStream.Write(data, 0, data.Length);
        CStream.FlushFinalBlock();
        return Encoding.Unicode.GetString(MStream.ToArray());
    }

}
