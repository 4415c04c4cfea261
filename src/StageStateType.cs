/// <summary>
/// How far a stage is open; states only move forward, and a stage is enterable from UnlockUI on.
/// </summary>
public enum StageStateType
{
    LOCK,
    LockUI,
    UnlockUI,
    AllOpen,
    Pass
}
