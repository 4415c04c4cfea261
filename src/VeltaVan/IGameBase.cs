namespace VeltaVan
{
    /// <summary>
    /// A game mode: GameBase and the modes built on it.
    /// </summary>
    public interface IGameBase
    {
    }
}
