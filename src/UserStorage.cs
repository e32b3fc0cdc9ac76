using UnityEngine;

/// <summary>
/// The player's saved lives, coins and life timestamp (UTC ticks as a string), kept in PlayerPrefs and
/// loaded when first asked for. A first run has full lives, no coins and the time of now.
/// </summary>
public class UserStorage
{
    private static UserStorage m_instance = null;

    public static UserStorage Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UserStorage();
                m_instance.LoadData();
            }

            return m_instance;
        }
    }

    public int m_nLives;
    public int m_nCoins;
    public string m_sTimestamp;

    void LoadData()
    {
        m_nLives = PlayerPrefs.GetInt("Lives", LifeSystemManager.m_nMaxLives);
        m_nCoins = PlayerPrefs.GetInt("Coins", 0);
        m_sTimestamp = PlayerPrefs.GetString("Timestamp", System.DateTime.UtcNow.Ticks.ToString());
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("Lives", m_nLives);
        PlayerPrefs.SetInt("Coins", m_nCoins);
        PlayerPrefs.SetString("Timestamp", m_sTimestamp);
        PlayerPrefs.Save();
    }
}
