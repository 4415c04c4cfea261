namespace VeltaVan
{
    /// <summary>
    /// The state of a level.
    /// </summary>
    public enum GameState
    {
        None,
        Default,
        GameStart,
        Gameing,
        GamePause,
        GameReset,
        GameFail,
        GameSucceed,
        BackMenu
    }
}
