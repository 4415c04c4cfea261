/// <summary>
/// Per-talk-event CG progress kept in a save slot; SaveWrite fills talkevent and CGStep.
/// </summary>
public class CGInfor
{
    public int talkevent;
    public int CGStep;
    public int talkcomplete;
}
