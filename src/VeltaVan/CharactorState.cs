namespace VeltaVan
{
    /// <summary>
    /// What a character does next, as the tile it moves onto decides.
    /// </summary>
    public enum CharactorState
    {
        None,
        Walk,
        Walk2,
        Turn,
        Jump,
        Resist,
        Debris,
        EnemyShutDown,
        Finish,
        ShutdownProccess,
        SucceedProccess,
        TurnProccess
    }
}
