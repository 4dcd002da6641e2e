using UnityEngine;

/// <summary>
/// Singleton base.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    /// <summary>
    /// Returns the instance, finding an active one while none is recorded or the recorded one is
    /// destroyed.
    /// </summary>
    public static T Get()
    {
        if (m_instance == null)
        {
            m_instance = FindObjectOfType<T>();
        }
        return m_instance;
    }

    /// <summary>
    /// Records this instance and keeps its object across scene loads.
    /// </summary>
    protected void InitializeSingleton()
    {
        m_instance = this as T;
        DontDestroyOnLoad(gameObject);
    }
}
