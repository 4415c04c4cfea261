namespace VeltaVan
{
    /// <summary>
    /// The kind of game a level runs.
    /// </summary>
    public enum GameMode
    {
        Survival
    }
}
