namespace VeltaVan
{
    /// <summary>
    /// The phases of a round; SurvivalGame.TransitionBoutState runs the matching phase.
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
