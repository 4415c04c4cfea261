/*
 * Stand-in for the Unity player, its page part: the `open <PageView type> [stage ID]` command does a
 * caller's part for pages that no button opens, UIManager.AddPage of that page, with the Stage of
 * that ID where one is given.
 */
using System;
using System.Linq;

public static partial class UnityPlayer
{
    private static void OpenPage(string arg)
    {
        string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Type view = typeof(PageViewBase).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0] && typeof(PageViewBase).IsAssignableFrom(t));
        if (view == null)
        {
            Console.WriteLine("no page: " + arg);
            return;
        }
        object[] options = parts.Length > 1 ? new object[] { Singletone<StageManager>.Instance.Stage_DataDic[int.Parse(parts[1])] } : new object[0];
        typeof(UIManager).GetMethod("AddPage").MakeGenericMethod(view, typeof(NoAnimationPageControl)).Invoke(Singletone<UIManager>.Instance, new object[] { options });
    }
}
