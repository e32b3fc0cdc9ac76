using UnityEngine;

public class GameConfig : MonoBehaviour
{
    private static GameConfig m_instance = null;

    public static GameConfig Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Start()
    {
        // The first instance started becomes the shared one; a later copy destroys its own object,
        // so Instance stays null until some Start has run.
        if (m_instance == null)
            m_instance = this;

        else if (m_instance != this)
            Destroy(gameObject);
        // Runs even for a destroyed duplicate; the kept instance survives scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    /************Game Elements************/
    // Used in skill 3: Bubble Magnet
    public float m_fBallDiameter = 0.7863854f;

    /// <summary>
    /// Points per ball of each kind, e.g. three normal balls give 3 * 10 = 30.
    /// </summary>
    public int m_nNormalBallScore = 10;
    public int m_nSpecialBallScore = 20;
    public int m_nBonusScore = 10;

    // Maximum number of worlds
    public const int MAX_WORLD = 4;

    // Maxium number of level per world
    public int m_nMaxLevelOfWorld = 45;
    public int m_nMaxLevelOfWorld_Classic = 45;

    /// <summary>
    /// A percentage, so 20 means one fifth of the path length.
    /// </summary>
    public float m_fPrepareByPathLengthPercent = 20;

    /************Game Level System******/
    // Skill Survival Time
    public float m_fSkillSurvivalTime = 5f;

    // Skill Generate Time
    public float m_fSkillGenTime = 10f;
}
