/*
 * Represents one save slot. It labels the slot and enables either the save button or the load
 * button; both buttons broadcast the slot ID through two events when clicked. The child components
 * are found in Awake, so ShowUI and Hide depend on it having run. LoadGame and SaveGame pass a
 * slot ID straight to the load and save singletons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveFileUIWidget : WidgetBase
{
    private DSSelectGameButton LoadBtn;
    private DSSelectGameButton SaveBtn;
    private Label SaveText;
    [HideInInspector]
    public int ID;
    private SaveObject SaveObject;

    private void Awake()
    {
        SaveText = transform.Find("Text").GetComponent<Label>();
        LoadBtn = transform.Find("LoadBtn").GetComponent<DSSelectGameButton>();
        SaveBtn = transform.Find("SaveBtn").GetComponent<DSSelectGameButton>();
    }



    /// <summary>
    /// Disables both buttons first, then enables one of them. isSave picks the save button.
    /// Otherwise the load button is enabled whether or not the slot exists in SaveObjectDic. For a
    /// stored slot it sends SaveInfomationPageView_Event before SettingPageView_Event; for an empty
    /// slot the order is reversed.
    /// </summary>
    public void ShowUI(bool isSave, int SaveID)
    {
        LoadBtn.enabled = false;
        SaveBtn.enabled = false;

        ID = SaveID;

        // For example, SaveID 2 shows "Save_2".
        SaveText.LabelText = "Save_" + SaveID;
        if (isSave)
        {
            SaveBtn.enabled = true;

            SaveBtn.AddEvent(() =>
            {
                EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event,SaveID);
                EventManager.SendEvent(EventTypeName.SettingPageView_Event, SaveID);
            });
        }
        else
        {
            if (Singletone<SaveLoad>.Instance.SaveObjectDic.ContainsKey(SaveID))
            {
                LoadBtn.enabled = true;
                LoadBtn.AddEvent(() =>
                {
                    EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event, SaveID);
                    EventManager.SendEvent(EventTypeName.SettingPageView_Event, SaveID);
                    return;
                });
            }
            else
            {
                LoadBtn.enabled = true;
                LoadBtn.AddEvent(() =>
                {
                    EventManager.SendEvent(EventTypeName.SettingPageView_Event, SaveID);
                    EventManager.SendEvent(EventTypeName.SaveInfomationPageView_Event, SaveID);
                    return;
                });

            }
        }

    }

    public void LoadGame(int SaveID)
    {
        Singletone<SaveLoad>.Instance.UISelectLoad(SaveID);
    }

    public void SaveGame(int SaveID)
    {
        //UIChoiceSave
        Singletone<SaveWrite>.Instance.UIChoiceSave(SaveID);

    }

    /// <summary>
    /// Turns off the click images of both buttons but leaves the buttons' enabled state as it is.
    /// </summary>
    public void Hide()
    {
        LoadBtn.ClickImage.enabled = false;
        SaveBtn.ClickImage.enabled = false;
    }
}
