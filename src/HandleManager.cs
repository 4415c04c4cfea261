/*
 * Keeps the on-screen buttons registered for keyboard control and turns the space bar into pointer
 * presses on them. Each HandleGameController call first lets KeyUIManager handle keys, then checks
 * the space bar. Buttons must call AddHandle and RemoveHandle themselves. Nothing fires while
 * OptionManager reports that options are being edited.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandleManager : Singletone<HandleManager>
{

    private List<DSBaseButton> GameButton = new List<DSBaseButton>();
    public void Init()
    {

    }
    public void AddHandle(DSBaseButton button)
    {
        GameButton.Add(button);
    }
    public void RemoveHandle(DSBaseButton button)
    {
        GameButton.Remove(button);
    }

    public void HandleGameController()
    {
        Singletone<KeyUIManager>.Instance.KeyControllerUI();
        ButtonController();
    }

    private void ButtonController()
    {
        if (Singletone<OptionManager>.Instance.IsOpting == false)
        {
            for (int i = 0; i < GameButton.Count; i++)
            {
                // The key state is read inside the loop, so one space press reaches every listed
                // button whose page is active. All three button types get a press, but only
                // LangClickDSButton gets the matching release.
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    if (GameButton[i].IsActivityPage())
                    {
                        if (GameButton[i] is AddFightDSButton)
                        {
                            (GameButton[i] as AddFightDSButton).OnPointerDown(null);
                        }
                        if (GameButton[i] is LangClickDSButton)
                        {

                            (GameButton[i] as LangClickDSButton).OnPointerDown(null);
                        }
                        if ((GameButton[i] is FightDSButton))
                        {
                            (GameButton[i] as FightDSButton).OnPointerDown(null);
                        }

                    }
                }
                else if (Input.GetKeyUp(KeyCode.Space))
                {
                    if (GameButton[i] is LangClickDSButton && GameButton[i].IsActivityPage())
                    {
                        (GameButton[i] as LangClickDSButton).OnPointerUp(null);
                    }
                }


            }
        }
   
    }
}
