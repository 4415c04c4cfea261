/*
 * Stand-in for the Unity player, menus part: the commands that do a player's part that the pointer
 * and key commands cannot (dragging a slider, holding a key down), and printing the engine
 * stand-in's screen.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static partial class UnityPlayer
{
    /// <summary>
    /// slide &lt;path&gt; &lt;value&gt;: drags the slider at the path to the value, as the player's drag sets it.
    /// </summary>
    private static void Slide(string arg)
    {
        int space = arg.LastIndexOf(' ');
        GameObject target = space > 0 ? Find(arg.Substring(0, space)) : null;
        if (target == null || target.GetComponent<Slider>() == null)
        {
            Console.WriteLine("no slider: " + arg);
            return;
        }
        target.GetComponent<Slider>().value = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// hold &lt;KeyCode&gt; &lt;frames&gt;: the key is held down for that many frames, then let go.
    /// </summary>
    private static void HoldKey(string arg)
    {
        string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var key = (KeyCode)Enum.Parse(typeof(KeyCode), parts[0], true);
        Input.Hold(key, true);
        Frames(int.Parse(parts[1]));
        Input.Hold(key, false);
    }

    /// <summary>
    /// screen: prints the window size and mode.
    /// </summary>
    private static void PrintScreen(string arg)
    {
        Console.WriteLine("screen: " + Screen.width + "X" + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed"));
    }
}
