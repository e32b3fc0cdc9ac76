/*
 * Loads one playable level per call to OnLoadLevel. It picks world and level indices from the game
 * mode in TheGameModes, instantiates that level's prefab from Resources under this object, and
 * collects the prefab's PathManager components, player position markers and an optional supporter.
 * It then picks the matching Level data from DataLoader. GetLevelFromResource appends to
 * m_listPaths, so DestroyOldObjects should run before a reload to drop the previous level's paths
 * and prefab instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using SolreRen;

public class LevelManager : MonoBehaviour
{
    public List<PathManager> m_listPaths = null;
    private GameObject m_objSpline;
    private GameObject m_objPlayerPosition;

    public GamePlayManager m_scriptGamePlayManager;
    public int m_nIndexOfWorld = 0;
    public int m_nIndexOfLevel = 0;

    public bool m_bIsDebugMode = true;

    /// <summary>
    /// Set by the first LevelManager to run Awake; later instances leave it unchanged.
    /// </summary>
    private static LevelManager m_instance = null;
    public static LevelManager Instance
    {
        get
        {
            return m_instance;
        }
    }
    public World m_pCurrentWorld = null;

    public Level m_pLevel = null;
    private string m_sLevelResourcePrefix = "Data/LevelPrefabs/World_";
    private string m_sLevelTestPrefix = "Data/LevelPrefabs/Test";
    private GameObject m_objLevelPrefab = null;
    private GameObject m_objInsLevelPrefab = null;

    public bool m_bHasSupporter = false;
    public GameObject m_objSupporter = null;

    public GameObject m_objSupporterContainer = null;
    public GameObject m_prefabSupporter = null;

    public GameObject m_objPlayerPos1 = null;
    public GameObject m_objPlayerPos2 = null;

    public int m_nTagetScore;

    private void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }
    }

    public void DestroyOldObjects()
    {
        m_objPlayerPos1 = null;
        m_objPlayerPos2 = null;

        // Cleared here because GetLevelFromResource only appends, so a reload would otherwise keep
        // paths from the previous level.
        m_listPaths = new List<PathManager>();

        if (m_objInsLevelPrefab != null)
        {
            Destroy(m_objInsLevelPrefab);
        }
    }

    public void OnLoadLevel()
    {
        m_objLevelPrefab = null;

        m_objSupporter = null;
        m_bHasSupporter = false;

        if(TheGameModes.s_nGameMode == 0)
        {
            // Random.Range with ints excludes the upper bound, so rand covers 45 levels in each
            // world; for example rand 100 gives world 2, level 10.
            int rand = UnityEngine.Random.Range(0, 45 * GameConfig.MAX_WORLD);
            m_nIndexOfWorld = rand / 45;
            m_nIndexOfLevel = rand % 45;

            TheGameModes.global_nIndexOfWorld = m_nIndexOfWorld;
            TheGameModes.global_nIndexOfLevel = m_nIndexOfLevel;

            m_pCurrentWorld = DataLoader.Instance.m_listWorlds[TheGameModes.global_nIndexOfWorld];

            GetLevelFromResource(m_nIndexOfWorld, m_nIndexOfLevel);
        }
        else if (TheGameModes.s_nGameMode == 1)
        {
            // Only this mode computes m_nTagetScore, from the per-ball score and the level's ball
            // count.
            m_pCurrentWorld = DataLoader.Instance.m_listWorlds[TheGameModes.global_nIndexOfWorld];
            Level curLevel = m_pCurrentWorld.m_listLevels[TheGameModes.global_nIndexOfLevel];

            int nTotalBall = curLevel.m_nTotalBall;
            m_nTagetScore = CalTagetScore(GameConfig.Instance.m_nSpecialBallScore, nTotalBall);
            Debug.Log("TAGET SCORE: " + m_nTagetScore);

            m_nIndexOfWorld = TheGameModes.global_nIndexOfWorld;
            m_nIndexOfLevel = TheGameModes.global_nIndexOfLevel;
            GetLevelFromResource(m_nIndexOfWorld, m_nIndexOfLevel);
        }
        else
        {
            // World data comes from index 0, but m_nIndexOfWorld keeps whatever value it already
            // had.
            m_pCurrentWorld = DataLoader.Instance.m_listWorlds[0];

            m_nIndexOfLevel = TheGameModes.global_nIndexOfLevel;
            GetLevelFromResource(m_nIndexOfWorld, m_nIndexOfLevel);
        }

        LoadFromXML();
    }

    /// <summary>
    /// Indices are 0-based and become 1-based folder names, so world 0, level 4 loads
    /// "Data/LevelPrefabs/World_1/Level_5"; in mode 2 the level index is used unchanged under the
    /// Test folder.
    /// </summary>
    private GameObject LoadLevelPrefab(int nWorld, int nLevel)
    {
        if (TheGameModes.s_nGameMode == 2)
        {
            return Resources.Load<GameObject>(m_sLevelTestPrefix + "/Level_" + nLevel);
        }

        return Resources.Load<GameObject>(m_sLevelResourcePrefix + (nWorld + 1) + "/Level_" + (nLevel + 1));
    }

    private void GetLevelFromResource(int nWorld, int nLevel)
    {
        GameObject prefab = LoadLevelPrefab(nWorld, nLevel);
        m_objInsLevelPrefab = Instantiate(prefab, Vector3.zero, Quaternion.identity);
        m_objInsLevelPrefab.transform.SetParent(transform);

        var trans_Path = m_objInsLevelPrefab.transform.Find("Path_1");
        GameObject tmpObj;
        PathManager pathScript;

        // "Path_2" is looked up only when "Path_1" exists; otherwise the prefab must have a
        // "Spline" child carrying both a PathManager and a CurvySpline.
        if (trans_Path)
        {
            tmpObj = trans_Path.gameObject;
            pathScript = tmpObj.GetComponent<PathManager>();
            m_listPaths.Add(pathScript);

            trans_Path = m_objInsLevelPrefab.transform.Find("Path_2");
            if (trans_Path)
            {
                tmpObj = trans_Path.gameObject;
                pathScript = tmpObj.GetComponent<PathManager>();
                m_listPaths.Add(pathScript);
            }
        }
        else
        {
            tmpObj = m_objInsLevelPrefab.transform.Find("Spline").gameObject;
            pathScript = tmpObj.GetComponent<PathManager>();
            m_listPaths.Add(pathScript);

            pathScript.m_pSpline = m_objInsLevelPrefab.transform.Find("Spline").GetComponent<FluffyUnderware.Curvy.CurvySpline>();
        }

        var trans_PlayerPosition = m_objInsLevelPrefab.transform.Find("PlayerPosition_1");
        if (trans_PlayerPosition != null)
        {
            m_objPlayerPos1 = trans_PlayerPosition.gameObject;
        }

        var trans_PlayerPosition_2 = m_objInsLevelPrefab.transform.Find("PlayerPosition_2");
        if (trans_PlayerPosition_2 != null)
        {
            m_objPlayerPos2 = trans_PlayerPosition_2.gameObject;
        }

        // The supporter marker is optional; when present, the container moves to the marker and a
        // new supporter is parented at its local origin.
        var trans_SupporterPosition = m_objInsLevelPrefab.transform.Find("SupporterPosition");
        if (trans_SupporterPosition != null)
        {
            m_bHasSupporter = true;
            m_objSupporterContainer.transform.position = trans_SupporterPosition.position;

            m_objSupporter = Instantiate(m_prefabSupporter, Vector3.zero, Quaternion.identity);
            m_objSupporter.transform.SetParent(m_objSupporterContainer.transform);
            m_objSupporter.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Reads the Level from the already loaded world list, using the global level index, or always
    /// level 0 in mode 2.
    /// </summary>
    public void LoadFromXML()
    {
        if (TheGameModes.s_nGameMode != 2)
        {
            int nCurIdxLevel = TheGameModes.global_nIndexOfLevel;
            m_pLevel = m_pCurrentWorld.m_listLevels[nCurIdxLevel];
        }
        else
        {
            int nCurIdxLevel = 0;
            m_pLevel = m_pCurrentWorld.m_listLevels[nCurIdxLevel];
        }
    }

    /// <summary>
    /// The target is one ball's score times the ball count, plus 100 balls' worth as a bonus; for
    /// example 10 points and 50 balls give 500 + 1000 = 1500.
    /// </summary>
    public int CalTagetScore(int nScoreForEachBall, int nTotalBallForThisLevel)
    {
        return (nScoreForEachBall * nTotalBallForThisLevel) + (100 * nScoreForEachBall);
    }

    /// <summary>
    /// The thresholds are fractions of the target from TheEffectConfig. Any score that matches no
    /// band, including one at or below the 1-star fraction, still returns 1.
    /// </summary>
    public int CalStarForThisLevel(int nScore, int nTaget)
    {
        int result = 1;

        if(nScore <= nTaget * TheEffectConfig.M_FPERCENT_GET_2_STAR && nScore > nTaget * TheEffectConfig.M_FPERCENT_GET_1_STAR)
        {
            result = 1;
        }
        else if(nScore <= nTaget * TheEffectConfig.M_FPERCENT_GET_3_STAR && nScore > nTaget * TheEffectConfig.M_FPERCENT_GET_2_STAR)
        {
            result = 2;
        }
        else if(nScore > nTaget * TheEffectConfig.M_FPERCENT_GET_3_STAR)
        {
            result = 3;
        }

        return result;
    }

    private void OnGUI()
    {
        if (Debug.isDebugBuild && m_bIsDebugMode)
        {
            Vector3 posLabel = new Vector3(50, 20);
            // Flips y so the label sits near the bottom of the screen; the rect is drawn 30 pixels
            // above that point.
            posLabel.y = Screen.height - posLabel.y;

            // Shows the 0-based world and level indices.
            var strLabel = (new StringBuilder()).Append("World: " + m_nIndexOfWorld + ", " + m_nIndexOfLevel);
            GUIStyle style = new GUIStyle();
            style.fontSize = 20;
            GUI.Label(new Rect(posLabel.x + 10, posLabel.y - 30, 100, 20), strLabel.ToString(), style);
        }
    }
}
