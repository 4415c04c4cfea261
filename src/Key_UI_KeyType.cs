/// <summary>
/// The keys that KeyUIManager turns into page events.
/// </summary>
public enum Key_UI_KeyType
{
    Escap,
    Tab
}
