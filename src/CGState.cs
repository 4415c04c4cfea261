/// <summary>
/// The CG steps of a stage in the order they unlock; the saved CGStep is this value. The steps end
/// at ALLAnimaiton, which also opens the CGYT segment (the gallery's YT and GC buttons unlock
/// together), so CGYT comes after it and is only replayed, never stepped to.
/// </summary>
public enum CGState
{
    CGJT,
    CGCY,
    CGLT,
    ALLAnimaiton,
    CGYT,
    TalkFinish = ALLAnimaiton
}
