/*
 * Holds the display and sound settings. The constructor sets defaults, LoadOptionInfor overrides
 * them from PlayerPrefs, and OptionManager writes them back. Language and resolution are stored as
 * indices into LanguageList and ResolutionList. The Cut methods step those indices left or right,
 * clamp them to the list ends and return the entry to display.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameOption
{

    public float BGMVolume;
    public float SoundPoint;
    public float SpeakPoint;

    public int LanguageCount;
    public List<int> LanguageList = new List<int>();
    public List<GameResolution> ResolutionList = new List<GameResolution>();

    public List<GameLanguage> GameLanguageList = new List<GameLanguage>();
    public int ResulutionCount;
    public SelectState LanguageSelectState = SelectState.Right;
    public SelectState ResulutionSelectState;
    public int IsWindow;

    public GameOption()
    {
        BGMVolume = 0.3f;
        SoundPoint = 0.5f;
        SpeakPoint = 0.5f;

        // These are localisation text IDs for the two language choices, so LanguageCount 0 or 1
        // also picks the table in LocalizationManager.SwitchLunguage.
        LanguageList.Add(16000);
        LanguageList.Add(16001);
        InitResolution();
        // If the display offers none of the listed sizes, the current monitor resolution becomes
        // the only choice, so the list is never empty.
        if (ResolutionList.Count <= 0)
        {
            GameResolution resolution = new GameResolution();
            resolution.Heigh = Screen.currentResolution.height;
            resolution.width = Screen.currentResolution.width;
            resolution.Name = resolution.width + "X" + resolution.Heigh;
            ResolutionList.Add(resolution);
        }



        LanguageCount = 0;
        ResulutionCount = 0;

    }


    //加载游戏存档
    public void LoadOptionInfor()
    {
        BGMVolume = PlayerPrefs.GetFloat("BGMVolume", BGMVolume);
        SoundPoint = PlayerPrefs.GetFloat("SoundPoint", SoundPoint);
        SpeakPoint = PlayerPrefs.GetFloat("SpeakPoint", SpeakPoint);

        LanguageCount = PlayerPrefs.GetInt("LanguageCount", LanguageCount);
        ResulutionCount = PlayerPrefs.GetInt("ResulutionCount", ResulutionCount);
        // IsWindow has no explicit default, so a missing key reads as 0, which OptionManager
        // treats as fullscreen.
        IsWindow = PlayerPrefs.GetInt("IsWindow");
    }

    //切换语言
    public void SwitchLanguage(int index)
    {
        // Neither setter checks range, so an index past the list end throws later when the list is
        // read.
        LanguageCount = index;
    }

    //切换分辨率
    public void SwitchResolution(int index)
    {
        ResulutionCount = index;
    }

    void InitResolution()
    {


        Resolution[] resolutions = Screen.resolutions;
        // Scans from the end of Screen.resolutions and keeps only 2560x1440, 1920x1080, 1600x900
        // and 1280x720. Each size is added once by name, even when several refresh rates repeat
        // it.
        for (int i = resolutions.Length - 1; i >= 0; i--)
        {
            if ((resolutions[i].width == 2560 && resolutions[i].height == 1440) ||
                (resolutions[i].width == 1920 && resolutions[i].height == 1080) ||
                (resolutions[i].width == 1600 && resolutions[i].height == 900) ||
                (resolutions[i].width == 1280 && resolutions[i].height == 720))
            {
                GameResolution gameResolution = new GameResolution();
                gameResolution.Heigh = resolutions[i].height;
                gameResolution.width = resolutions[i].width;
                gameResolution.Name = gameResolution.width + "X" + gameResolution.Heigh;
                GameResolution Resolutions = ResolutionList.Find(p => p.Name == gameResolution.Name);
                if (Resolutions == null)
                {
                    ResolutionList.Add(gameResolution);
                }

            }
        }
    }

    /// <summary>
    /// 计算切换语言
    /// </summary>
    /// <param name="isLeft"></param>
    /// <returns></returns>
    public int CutLanguagOption(bool isLeft)
    {
        if (isLeft)
        {
            LanguageCount--;
            if (LanguageCount < 0)
            {
                LanguageCount = 0;
            }
        }
        else
        {
            LanguageCount++;
            if (LanguageCount >= LanguageList.Count)
            {
                LanguageCount = LanguageList.Count - 1;
            }
        }
        return LanguageList[LanguageCount];
    }

    /// <summary>
    /// 计算切换分辨率
    /// </summary>
    /// <param name="isLeft"></param>
    /// <returns></returns>
    public string CutScreenOption(bool isLeft)
    {
        if (isLeft)
        {
            ResulutionCount--;
            // For example, with three resolutions, index 2 stepped right becomes 3 and is clamped
            // back to 2; stepping left from 0 stays at 0.
            if (ResulutionCount <= 0)
            {
                ResulutionCount = 0;
            }
        }
        else
        {
            ResulutionCount++;
            if (ResulutionCount >= ResolutionList.Count)
            {
                ResulutionCount = ResolutionList.Count - 1;
            }
        }
        return ResolutionList[ResulutionCount].Name;
    }



}
