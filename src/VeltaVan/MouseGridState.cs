namespace VeltaVan
{
    /// <summary>
    /// What the orb in hand is doing.
    /// </summary>
    public enum MouseGridState
    {
        None,
        Selete,
        PutDown,
        Cancel,
        Skip
    }
}
