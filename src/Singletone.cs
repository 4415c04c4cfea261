/// <summary>
/// The shared instance of a manager, made on first use.
/// </summary>
public class Singletone<T> where T : class, new()
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new T();
            }
            return m_Instance;
        }
    }
}
