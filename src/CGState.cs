/// <summary>
/// The CG steps of a stage in the order they unlock; the saved CGStep is this value.
/// </summary>
public enum CGState
{
    CGJT,
    CGCY,
    CGLT,
    CGYT,
    ALLAnimaiton,
    TalkFinish = ALLAnimaiton
}
