namespace VeltaVan
{
    /// <summary>
    /// Facing; the values are the data tables' direction codes 1 to 4.
    /// </summary>
    public enum DirState
    {
        None,
        Up,
        Down,
        Left,
        Right
    }
}
