/// <summary>
/// The UI windows, one per layer under the UIRoot.
/// </summary>
public enum UILayer
{
    SceneLevel,
    GameLevel,
    HudLevel,
    TalkLevel,
    SystemLevel,
    MessageLevel,
    TempLevel
}
