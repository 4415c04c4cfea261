namespace VeltaVan
{
    /// <summary>
    /// What a refresh sent to the battle page is about: the guide, the round's turn and the orb in
    /// hand over the tiles.
    /// </summary>
    public enum UIRefreshEvent
    {
        UIBattle_GuideStart,
        UIBattle_GuideCalling,
        UIBattle_GuideCalled,
        UIBattle_HintFinish,
        UIBattle_CutBoutPlayer,
        UIBattle_CutBoutRole,
        UIBattle_CutBoutMonster,
        UIBattle_PickUpItem,
        UIBattle_PutDownItem,
        UIBattle_overItem,
        UIBattle_LeaveItem
    }
}
