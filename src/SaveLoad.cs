/*
 * Keeps every progress slot read from the .sav JSON files in SaveObjectDic, keyed by each object's
 * SaveID. It also keeps a working copy in m_SaveObject, which the progress properties read and
 * write. GetAllSaveFile fills the dictionary. SelectLoad or UISelectLoad then copies one slot into
 * the working object and runs the loading screen, which reinitialises the game before stage select
 * opens. Slot 0 is the automatic slot: a new game starts from it, and it cannot be deleted.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class SaveLoad : Singletone<SaveLoad>
{
    public Dictionary<int, SaveObject> SaveObjectDic = new Dictionary<int, SaveObject>();
  
    private SaveObject m_SaveObject;
    public SaveObject CurrentSaveObject { get { return m_SaveObject; } }

    public int DebrisCount
    {
        get { return m_SaveObject.DebrisCount; }
        set { m_SaveObject.DebrisCount = value; }
    }

    public List<int> DebrisIDList { get { return m_SaveObject.DebrisID; } set { m_SaveObject.DebrisID = value; } }


    public int ISSpecial
    {
        get { return m_SaveObject.ISSpecial; }
        set { m_SaveObject.ISSpecial = value; }
    }

    public int[] HintFinish
    {
        get { return m_SaveObject.HintFinish; }
        set { m_SaveObject.HintFinish = value; }
    }

    public void Init()
    {
        GetAllSaveFile();
    }

    //获取所有存档（游戏内的存档格式为.sav）
    public void GetAllSaveFile()
    {
        //获取存档路径下所有文件信息
        string dataPath = Application.persistentDataPath + "/SaveData";
        // A missing folder is treated as a first run, so achievement state and every PlayerPrefs
        // key, display settings included, are wiped before the folder is created.
        if (!Directory.Exists(dataPath))
        {
            //清除中英文结局图标系统
            Singletone<AchivementManager>.Instance.CleanAchivement();

            PlayerPrefs.DeleteAll();
            Directory.CreateDirectory(dataPath);
        }
        DirectoryInfo direction = new DirectoryInfo(dataPath);
        FileInfo[] files = direction.GetFiles("*", SearchOption.AllDirectories);

        for (int i = 0; i < files.Length; i++)
        {
            string file = files[i].FullName;
            if (Path.GetExtension(file) == ".sav")
            {
                LoadTxtFile(file);

            }
        }
    }


    //读取Txt文件中的Json数据
    private void LoadTxtFile(string fileNamePath)
    {
        FileInfo t = new FileInfo(fileNamePath);
        FileStream aFile = t.OpenRead();
        byte[] fileBytes = new byte[t.Length];
        aFile.Seek(0, SeekOrigin.Begin);

        aFile.Read(fileBytes, 0, (int)t.Length);
        aFile.Close();

        SaveObject data = JsonMapper.ToObject<SaveObject>(Encoding.Default.GetString(fileBytes));
        // A later file with the same SaveID replaces the earlier entry, so only the last file
        // enumerated survives.
        if (SaveObjectDic.ContainsKey(data.SaveID))
        {
            SaveObjectDic[data.SaveID] = data;
        }
        else
        {
            SaveObjectDic.Add(data.SaveID, data);
        }
    }

    //初始化进入游戏加载数据
    public void EnterNewGameHandleSave()
    { 
        // When no slots are on record, a fresh object from Init is stored under key 0. Its own
        // SaveID becomes 0 only when SaveWrite saves it.
        if (SaveObjectDic.Count <= 0)
        {
            SaveObject saveObject = new SaveObject();
            saveObject.Init();
            m_SaveObject = saveObject;
            SaveObjectDic.Add(0, saveObject);
        }
        else
        {
            // Otherwise slot 0 is assumed present. If only other slots were read, this indexer
            // throws KeyNotFoundException.
            m_SaveObject = SaveObjectDic[0];//临时改存档机制 0号为自动存档
        }
        SelectLoad(0);
    }

    //如果有旧存档，先读档在继续游戏
    public void LoadGameProgress()
    {
        // The folder is reread only when a slot 0 or slot 1 file exists; files for other slots
        // alone do not trigger it.
        if (Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save1.sav") || Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save0.sav"))
        {
            GetAllSaveFile();
        }
    }

    public void DeleteData(int SaveID, System.Action DeletCompeletCall = null)
    {
        // Slot 0 cannot be deleted: the request only shows a single-button message.
        if (SaveID == 0)
        {
            Singletone<UIManager>.Instance.OpenMessage(MessageBoxType.Single, 0, 0);

        }
        else
        {
            Singletone<UIManager>.Instance.OpenMessage(MessageBoxType.Double, 0, 19005, () =>
            {
                // The entry leaves the dictionary once the player confirms, but the callback runs
                // only if the file was also found and deleted.
                SaveObjectDic.Remove(SaveID);
                string saveFilesPath = Application.persistentDataPath + "/SaveData/" + "Save" + SaveID + ".sav";
                if (File.Exists(saveFilesPath))
                {
                    Log.Info("此文件已经存在，就地删除！");
                    FileInfo t = new FileInfo(saveFilesPath);
                    t.Delete();
                    if (DeletCompeletCall != null)
                    {
                        DeletCompeletCall();
                    }
                }

            }, null);
        }


    }

    public bool IsHaveData(string file)
    {
        FileInfo t = new FileInfo(Application.persistentDataPath + "/" + file);
        return t.Exists;
    }

    public void UISelectLoad(int SaveID)
    {
        if (SaveObjectDic.ContainsKey(SaveID))
        {
            // A JSON round trip gives the working object its own copy, so play leaves the stored
            // slot unchanged until SaveWrite writes it back.
            m_SaveObject = JsonMapper.ToObject<SaveObject>(JsonMapper.ToJson(SaveObjectDic[SaveID]));

            // The current page closes first. During loading the game is reinitialised from the
            // copy, then stage select opens, and an autosave creates the slot-0 file if it is
            // missing.
            Singletone<UIManager>.Instance.ClosePage(() =>
            {
                Singletone<LoadingManager>.Instance.OpenLoading(() =>
                {
                    GameMain.Instance.LoadSaveAfterInit();
                }, () =>
                {

                    Singletone<UIManager>.Instance.GoPage<StageSelectPageView, PageControlBase>(UILayer.GameLevel);
                    if (!Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save0.sav"))
                    {
                        Singletone<SaveWrite>.Instance.AutoSave();
                    }
                });
            });
        }
    }

    public void SelectLoad(int SaveID)
    {
        if (SaveObjectDic.ContainsKey(SaveID))
        {
            m_SaveObject = JsonMapper.ToObject<SaveObject>(JsonMapper.ToJson(SaveObjectDic[SaveID]));

            // Same load as UISelectLoad, but no page is closed first and stage select opens on
            // another layer. An unknown SaveID does nothing.
            Singletone<LoadingManager>.Instance.OpenLoading(() =>
            {   
                GameMain.Instance.LoadSaveAfterInit();
            }, () =>
            {
                Singletone<UIManager>.Instance.GoPage<StageSelectPageView, PageControlBase>(UILayer.TalkLevel);
            });

        }
    }
}
