namespace VeltaVan
{
    /// <summary>
    /// Something that runs in steps, as a game mode runs its rounds.
    /// </summary>
    public interface IProcess
    {
    }
}
