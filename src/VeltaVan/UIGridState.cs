namespace VeltaVan
{
    /// <summary>
    /// The pointer state of an orb slot.
    /// </summary>
    public enum UIGridState
    {
        NoneItem,
        MouseEnter,
        MouseExit,
        MouseCilck,
        MouseCilckEnd
    }
}
