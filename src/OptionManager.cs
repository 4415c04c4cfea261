/*
 * Owns the live GameOption and applies it to the screen and the localisation tables. Init builds
 * the defaults, loads saved values, applies windowed or fullscreen mode at the current size and
 * activates the saved language. After that, the Switch methods only change indices. Resolution and
 * Language apply them, and PlayerGameOptionSave stores them. IsOpting, set by StartOptionProgress
 * and cleared by EndOptionHandle, blocks HandleManager's space-bar presses.
 */
using UnityEngine;

public class OptionManager : Singletone<OptionManager>
{

    public GameOption CurrentOption;

    public bool IsOpting;

    public void Init()
    {
        CurrentOption = new GameOption();
        CurrentOption.LoadOptionInfor();
        // IsWindow 0 means fullscreen. The window size stays as it is until Resolution is called.
        Screen.SetResolution(Screen.width, Screen.height, CurrentOption.IsWindow == 0);
        LocalizationManager.Instance.SwitchLunguage();
    }

    public void SwitchResolution(int index)
    {
        CurrentOption.SwitchResolution(index);
    }

    public string GetResolution()
    {
        return CurrentResolution().Name;
    }

    public int GetLanguagKey()
    {
        return CurrentOption.LanguageList[CurrentOption.LanguageCount];
    }

    /// <summary>
    /// The chosen size. An out-of-range saved index, for example from a display with fewer sizes,
    /// falls back to the first entry.
    /// </summary>
    private GameResolution CurrentResolution()
    {
        if (CurrentOption.ResulutionCount >= CurrentOption.ResolutionList.Count)
        {
            CurrentOption.ResulutionCount = 0;
        }
        return CurrentOption.ResolutionList[CurrentOption.ResulutionCount];
    }

    public string Resolution()
    {
        GameResolution resolution = CurrentResolution();
        Screen.SetResolution(resolution.width, resolution.Heigh, CurrentOption.IsWindow == 0);
        return resolution.Name;
    }

    public void FixWindow(int IsWindow)
    {
        CurrentOption.IsWindow = IsWindow;
        Screen.SetResolution(Screen.width, Screen.height, IsWindow == 0);
    }

    public void SwitchLanguage(int index)
    {
        CurrentOption.SwitchLanguage(index);
    }

    public void Language()
    {
        LocalizationManager.Instance.SwitchLunguage();
    }


    public void PlayerGameOptionSave()
    {
        PlayerPrefs.SetFloat("BGMVolume", CurrentOption.BGMVolume);
        PlayerPrefs.SetFloat("SoundPoint", CurrentOption.SoundPoint);
        PlayerPrefs.SetFloat("SpeakPoint", CurrentOption.SpeakPoint);
        PlayerPrefs.SetInt("IsWindow", CurrentOption.IsWindow);
        PlayerPrefs.SetInt("LanguageCount", CurrentOption.LanguageCount);
        PlayerPrefs.SetInt("ResulutionCount", CurrentOption.ResulutionCount);
        PlayerPrefs.Save();
    }

    public void StartOptionProgress()
    {
        IsOpting = true;
    }
    public void EndOptionHandle()
    {
        IsOpting = false;
    }

}
