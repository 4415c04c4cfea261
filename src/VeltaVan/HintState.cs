namespace VeltaVan
{
    /// <summary>
    /// The guide step shown.
    /// </summary>
    public enum HintState
    {
        HintNone
    }
}
