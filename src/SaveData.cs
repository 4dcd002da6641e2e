using UnityEngine;

/// <summary>
/// Save data: the level picked on the belt and each level's best time, kept in PlayerPrefs.
/// </summary>
public class SaveData : Singleton<SaveData>
{
    [HideInInspector]
    public int m_selectedLevel;

    private float[] m_progressionLevels = new float[ConfigData.NLEVELS];

    void Awake()
    {
        InitializeSingleton();
        for (int i = 0; i < ConfigData.NLEVELS; i++)
        {
            m_progressionLevels[i] = PlayerPrefs.GetFloat("level" + i, 0);
        }
    }

    public void Save()
    {
        for (int i = 0; i < ConfigData.NLEVELS; i++)
        {
            PlayerPrefs.SetFloat("level" + i, m_progressionLevels[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The level's best time in seconds, 0 while it is not done.
    /// </summary>
    public float GetProgressionLevels(int level)
    {
        return m_progressionLevels[level];
    }

    public void SetProgressionLevels(int level, float time)
    {
        m_progressionLevels[level] = time;
    }

    /// <summary>
    /// The first level not done yet, or the last level once all are done.
    /// </summary>
    public int GetLastUnlockedLevel()
    {
        for (int i = 0; i < ConfigData.NLEVELS; i++)
        {
            if (m_progressionLevels[i] == 0)
            {
                return i;
            }
        }
        return ConfigData.NLEVELS - 1;
    }

    /// <summary>
    /// 0 while the level is not done; else 3 within a third of its seconds, 2 within two thirds,
    /// and 1 beyond.
    /// </summary>
    public int GetStarLevels(int level)
    {
        float time = m_progressionLevels[level];
        float nSeconds = ConfigData.Get().m_levelsConfig[level].nSeconds;
        if (time == 0)
        {
            return 0;
        }
        if (time <= nSeconds / 3)
        {
            return 3;
        }
        return time <= nSeconds * 2 / 3 ? 2 : 1;
    }
}
