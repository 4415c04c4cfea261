/*
 * The game's log: every line goes to the engine's debug log.
 */
using UnityEngine;

public static class Log
{
    public static void Info(string message)
    {
        Debug.Log(message);
    }

    public static void Warning(string message)
    {
        Debug.LogWarning(message);
    }

    public static void WarningFormat(string format, params object[] args)
    {
        Debug.LogWarning(string.Format(format, args));
    }
}
