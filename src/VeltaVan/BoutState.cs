namespace VeltaVan
{
    /// <summary>
    /// The phases of a round, in the order they run.
    /// </summary>
    public enum BoutState
    {
        None,
        PlayerControll,
        HeroAction,
        HeroActionFinish,
        MonsterAction,
        MonsterActionFinish,
        MachineAction,
        MachineActionFinish,
        Animation,
        JudgeBoutOver
    }
}
