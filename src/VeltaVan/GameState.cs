namespace VeltaVan
{
    /// <summary>
    /// The state of a level.
    /// </summary>
    public enum GameState
    {
        Default,
        // GameStart clears the state with None: like Default, it leaves the rounds running.
        None = Default,
        GameStart,
        Gameing,
        GamePause,
        GameReset,
        GameFail,
        GameSucceed,
        BackMenu
    }
}
