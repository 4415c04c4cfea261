/// <summary>
/// What a key does on the page that registered it.
/// </summary>
public enum Key_UI_UIType
{
    Back,
    BackBattle,
    BackToStart,
    BattleGoSetting,
    CGGoSetting,
    CloseAddPage,
    CloseSetting,
    ExitGame,
    SelectGoSetting
}
