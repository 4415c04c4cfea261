/// <summary>
/// Holds the string keys passed to EventManager. Label instances subscribe to Label_Event, and
/// LocalizationManager sends it after a language switch. The fields are static but not read-only,
/// so reassigning one changes the key for every later register and send.
/// </summary>
public class EventTypeName
{
    /// <summary>
    /// 页面切换事件
    /// </summary>
    public static string PageEvent = "PageEvent";
    public static string TalkPageView_Event = "TalkPageView";
    public static string CGShowPageView_Event = "CGShowPageView";
    public static string SettingPageView_Event = "SettingPageView";
    public static string SaveInfomationPageView_Event = "SaveInfomationPageView";
    public static string BattlePageView_Event = "BattlePageView";

   public static string Label_Event = "Label";
   public static string UIBattle_MouseResponseEntity = "UIBattle_MouseResponseEntity";
   public static string UIBattle_GuridHint = "UIBattle_GuridHint";
   public static string UISkipToggle = "UISkipToggle";
   public static string Escape_Event = "Escape_Event";

    public static string Tab_Event = "Tab_Event";


}
