/// <summary>
/// The side an option arrow last moved to.
/// </summary>
public enum SelectState
{
    Right
}
