/// <summary>
/// A stage in the strip, or a hidden one (HideLevel 1).
/// </summary>
public enum StageAttribute
{
    Normal,
    Hide
}
