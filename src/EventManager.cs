/*
 * Routes named events through a static dictionary of multicast delegates. RegisterEvent appends a
 * handler, UnRgisterEvent removes one, and SendEvent calls every handler for the name right away,
 * in subscription order, with the given arguments. Sending a name with no handlers does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventManager
{
    public static Dictionary<string, GameEvent> EventDict = new Dictionary<string, GameEvent>();

    public delegate void GameEvent(params object[] obj);

    public delegate void GameEventHandler();
    //注册事件
    public static void RegisterEvent(string eventname, GameEvent Onevent)
    {
        if (EventDict.ContainsKey(eventname))
        {
            // Registering the same handler twice makes it run twice per send.
            EventDict[eventname] += Onevent;
        }
        else
        {
            EventDict.Add(eventname, null);
            EventDict[eventname] += Onevent;
        }

    }
    // 移除事件
    public static void UnRgisterEvent(string eventname, GameEvent Onevent)
    {
        if (EventDict.ContainsKey(eventname) && EventDict[eventname] != null)
        {
            if (EventDict.ContainsKey(eventname))
            {
                EventDict[eventname] -= Onevent;
            }
        }

    }
    //传递事件
    public static void SendEvent(string eventname, params object[] obj)
    {
        if (EventDict.ContainsKey(eventname))
        {
            GameEvent action;
            EventDict.TryGetValue(eventname, out action);
            if (action != null)
            {
                action(obj);
            }

        }
    }
}
