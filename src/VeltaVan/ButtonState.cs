namespace VeltaVan
{
    /// <summary>
    /// The look of a DSToggle.
    /// </summary>
    public enum ButtonState
    {
        Normal,
        Pressed,
        Select,
        Disabled
    }
}
