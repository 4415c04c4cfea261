/*
 * Keeps a running play clock seeded from the save, and runs a per-frame Update that also pumps the
 * talk, input and audio managers. Update then fires at most one due delayed action. Delays are
 * stored by string ID: AddDely ignores duplicate IDs and non-positive times, and StopDaly cancels
 * by ID. Update must be called every frame by its owner for the clock and delays to advance.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
public class TimeManager : Singletone<TimeManager>
{
    /// <summary>
    /// One pending delay per ID; an entry is removed after its action runs or when it is cancelled.
    /// </summary>
    public Dictionary<string, UpdateDaleyEvent> GameDelyDic = new Dictionary<string, UpdateDaleyEvent>();

    private bool IsInit;

    private float DTime;

    private int hour;
    private int minute;
    private int second;

    /// <summary>
    /// Set while AddDely or StopDaly is editing the dictionary; LoopCheckAction skips its check
    /// whenever it is set.
    /// </summary>
    private bool TimeOutDelay;

    public void InitTime()
    {
        IsInit = true;
        // Seeds the float clock from the save's stored seconds; the clock does not advance until
        // this runs.
        DTime = Singletone<SaveLoad>.Instance.CurrentSaveObject.AllSecond;
    }

    public string GetUIGameTime()
    {

        // Hours are not wrapped; "D2" pads only to two digits, so 125 hours shows "125:MM:SS".
        return string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second);
    }

    public int GetAllSecond()
    {
        // Whole seconds only, since the fraction of DTime was dropped when the parts were
        // computed.
        return hour * 3600 + minute * 60 + second;
    }

    public void Update()
    {
        if (IsInit)
        {
            // Unscaled time keeps the clock running when timeScale is 0. Example: DTime 3725.8
            // gives hour 1, minute (125.8 / 60) = 2, second 5, shown as "01:02:05".
            DTime += Time.unscaledDeltaTime;
            hour = (int)(DTime / 3600);
            minute = (int)((DTime - hour * 3600) / 60);
            second = (int)(DTime - hour * 3600 - minute * 60);
        }

        // Talk updates run only while a window is open and a talk is in progress.
        if (Singletone<UIManager>.Instance != null && Singletone<UIManager>.Instance.m_WindowBase != null && Singletone<TalkManager>.Instance != null && Singletone<TalkManager>.Instance.IsRunTalking)
        {
            Singletone<TalkManager>.Instance.Update();
        }
        Singletone<HandleManager>.Instance.HandleGameController();
        Singletone<AudioManager>.Instance.Update();

        LoopCheckAction();
    }

    private void LoopCheckAction()
    {
        if (GameDelyDic.Count > 0 && !TimeOutDelay)
        {
            string id = "";
            // Takes the first due entry in enumeration order and stops there, so removal happens
            // after the loop instead of while enumerating. Only one action fires per frame.
            foreach (var Item in GameDelyDic)
            {
                if (Time.time >= Item.Value.EndTime)
                {
                    // The action runs before its entry is removed, so an AddDely with the same ID
                    // from inside the action is ignored.
                    Item.Value.ExcuteAction();
                    id = Item.Key;
                    break;
                }
            }

            if (GameDelyDic.ContainsKey(id))
            {
                GameDelyDic.Remove(id);
            }
        }
    }

    public void StopDaly(string ID)
    {
        TimeOutDelay = true;
        // Null or empty IDs are ignored; an unknown ID is a no-op.
        if (ID != null && ID != "" && GameDelyDic.ContainsKey(ID))
        {
            GameDelyDic.Remove(ID);
        }
        TimeOutDelay = false;
    }

    public void AddDely(string ID, Action DelyAction, float DelyTime)
    {
        TimeOutDelay = true;
        // An existing entry under the same ID is kept as is, not restarted.
        if (DelyTime > 0 && !GameDelyDic.ContainsKey(ID))
        {
            UpdateDaleyEvent Ude = new UpdateDaleyEvent();
            Ude.ID = ID;
            Ude.ExcuteAction = DelyAction;
            Ude.DelayTime = DelyTime;
            Ude.StartTime = Time.time;
            // Delays use scaled Time.time, unlike the play clock, so they stop advancing while
            // timeScale is 0.
            Ude.EndTime = Time.time + DelyTime;
            GameDelyDic.Add(ID, Ude);
        }
        TimeOutDelay = false;
    }

    /// <summary>
    /// Every anonymous delay shares the "temp" key, so only one can be pending; another added
    /// before it fires is dropped.
    /// </summary>
    public void AddDely(Action DelyAction, float DelyTime)
    {
        TimeOutDelay = true;
        if (DelyTime > 0 && !GameDelyDic.ContainsKey("temp"))
        {
            UpdateDaleyEvent Ude = new UpdateDaleyEvent();
            Ude.ID = "temp";
            Ude.ExcuteAction = DelyAction;
            Ude.DelayTime = DelyTime;
            Ude.StartTime = Time.time;
            Ude.EndTime = Time.time + DelyTime;
            GameDelyDic.Add("temp", Ude);
        }
        TimeOutDelay = false;
    }
}

/// <summary>
/// One scheduled delay; only EndTime and ExcuteAction are read when checking and firing.
/// </summary>
public class UpdateDaleyEvent
{
    public string ID;
    public Action ExcuteAction;
    public float DelayTime;
    public float StartTime;
    public float EndTime;
}
