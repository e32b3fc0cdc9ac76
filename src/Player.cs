/// <summary>
/// Matches TheGameModes.s_nGameMode 0 and 1.
/// </summary>
public enum GameMode
{
    Classic,
    Arcade
}

/// <summary>
/// The player's progress, kept through scene loads. Classic levels count from 1.
/// </summary>
public class Player
{
    private static Player m_instance = null;

    public static Player Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new Player();

            return m_instance;
        }
    }

    public int m_nScore;
    public int m_nBestScore;
    public int m_nCurrentLevel = 1;
    public int m_nCurrentWorld;
    public GameMode m_eCurrentMode;
    public int m_nStar;

    public void ResetForClassic()
    {
        m_nScore = 0;
        m_nCurrentLevel = 1;
    }
}
