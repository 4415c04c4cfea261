/// <summary>
/// A message box with one button or with OK and cancel.
/// </summary>
public enum MessageBoxType
{
    Single,
    Double
}
