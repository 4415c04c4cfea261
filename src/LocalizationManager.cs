/*
 * Loads two ID-to-text tables from tab- or space-separated files under StreamingAssets. Lookups
 * use whichever table SwitchLunguage selects from the saved language option. The Instance getter
 * creates the manager and loads both files on first use. Until SwitchLunguage runs, GetText
 * returns an empty string, because the active table starts empty.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class LocalizationManager
{
    private static LocalizationManager _instance;
    public static LocalizationManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            if (_instance.LocaliztionDic_CN.Count == 0)
            {
                _instance.Init();
            }
            return _instance;
        }
    }

    private Dictionary<int, string> LocaliztionDic = new Dictionary<int, string>();
    private Dictionary<int, string> LocaliztionDic_CN = new Dictionary<int, string>();
    private Dictionary<int, string> LocaliztionDic_EN = new Dictionary<int, string>();

    /// <summary>
    ///初始化本地化
    /// </summary>
    public void Init()
    {
        LoadText("local_Cn", LocaliztionDic_CN);
        LoadText("local_En", LocaliztionDic_EN);
    }


    /// <summary>
    /// 读
    /// </summary>
    /// <param name="name"></param>
    private void LoadText(string name,Dictionary<int, string> _localiztionDic)
    {
        string path = Application.streamingAssetsPath + "/txtDataBase/" + name + ".txt";
        string[] strs = File.ReadAllLines(path);
        // Index 0 is skipped as a header. Each later line must start with an integer key, and a
        // key repeated in one file throws on Add.
        for (int i = 1; i < strs.Length; i++)
        {

            string[] content = strs[i].Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            int key = System.Convert.ToInt32(content[0]);
            // English keeps everything after the key, with tabs turned to spaces; Chinese keeps
            // only the first token. For "5\tHello world", English stores " Hello world", leading
            // space included.
            string remove = strs[i].Remove(strs[i].IndexOf(content[0]), content[0].Length);
            remove = remove.Replace("\t", " ");

            if (content.Length > 1)
            {
                if (name=="local_En")
                {
                    _localiztionDic.Add(key, remove);

                }
                else
                {
                    _localiztionDic.Add(key, content[1]);
                }
              
            }

        }
    }
    public string GetText(int ID)
    {
        if (LocaliztionDic.ContainsKey(ID))
        {
            return LocaliztionDic[ID];
        }
        return "";
    }

    public void SwitchLunguage()
    {
        // Index 0 picks the local_Cn table and 1 the local_En table. Any other value keeps the
        // current table, and labels are refreshed either way.
        if (Singletone<OptionManager>.Instance.CurrentOption.LanguageCount == 0)
        {
            LocaliztionDic = LocaliztionDic_CN;
        }
        else if (Singletone<OptionManager>.Instance.CurrentOption.LanguageCount == 1)
        {
            LocaliztionDic = LocaliztionDic_EN;
        }
        EventManager.SendEvent(EventTypeName.Label_Event);
    }
}
