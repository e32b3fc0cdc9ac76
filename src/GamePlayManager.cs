using UnityEngine;
using SolreRen;

public enum GameState
{
    Playing,
    Pause,
    WaitRevive,
    Lose,
    Win
}

/// <summary>
/// Runs a level of the game scene: it loads the level when the scene opens, shows the HUD of the mode and
/// the one menu that belongs to each state. The ball play reports a win and the chain reaching its end
/// through SetGameState(GameState.Win) and SetGameState(GameState.WaitRevive).
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    private static GamePlayManager m_instance = null;

    public static GamePlayManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    public GameState m_eGameState;

    public GameObject m_objMenuInGame;
    public GameObject m_objMenuInGameClassic;
    public GameObject m_objMenuPause;
    public GameObject m_objMenuRevive;
    public GameObject m_objMenuLose;
    public MenuWin m_pMenuWin;

    private void Awake()
    {
        m_instance = this;

        UnityRewardVideoManager.Instance.OnWatchVideoSuccess.AddListener(OnWatchVideoSuccess);
    }

    private void OnDestroy()
    {
        UnityRewardVideoManager.Instance.OnWatchVideoSuccess.RemoveListener(OnWatchVideoSuccess);
    }

    void Start()
    {
        Player pPlayer = Player.Instance;
        pPlayer.m_eCurrentMode = (GameMode)TheGameModes.s_nGameMode;

        // Classic keeps its level count and score from level to level; the other modes play the chosen
        // level from a score of 0.
        if (pPlayer.m_eCurrentMode != GameMode.Classic)
        {
            pPlayer.m_nCurrentWorld = TheGameModes.global_nIndexOfWorld;
            pPlayer.m_nCurrentLevel = TheGameModes.global_nIndexOfLevel;
            pPlayer.m_nScore = 0;
        }

        m_objMenuInGameClassic.SetActive(pPlayer.m_eCurrentMode == GameMode.Classic);
        m_objMenuInGame.SetActive(pPlayer.m_eCurrentMode != GameMode.Classic);

        LoadLevel();
        SetGameState(GameState.Playing);
    }

    void LoadLevel()
    {
        LevelManager.Instance.DestroyOldObjects();
        LevelManager.Instance.OnLoadLevel();

        // The shooter starts on the first base, keeping its own depth.
        GameObject objBase = LevelManager.Instance.m_objPlayerPos1;
        PlayerControl.Instance.m_nPosIndex = objBase.GetComponent<ThePlayerPositionControl>().m_nPosIndex;
        Vector3 vPosition = objBase.transform.position;
        vPosition.z = PlayerControl.Instance.transform.position.z;
        PlayerControl.Instance.transform.position = vPosition;
    }

    public void SetGameState(GameState eState)
    {
        m_eGameState = eState;

        m_objMenuPause.SetActive(eState == GameState.Pause);
        m_objMenuRevive.SetActive(eState == GameState.WaitRevive);
        m_objMenuLose.SetActive(eState == GameState.Lose);
        m_pMenuWin.gameObject.SetActive(eState == GameState.Win);

        if (eState == GameState.Win)
        {
            Player pPlayer = Player.Instance;
            Level pLevel = LevelManager.Instance.m_pLevel;

            pPlayer.m_nStar = LevelManager.Instance.CalStarForThisLevel(pPlayer.m_nScore, LevelManager.Instance.m_nTagetScore);
            pPlayer.m_nBestScore = Mathf.Max(pPlayer.m_nBestScore, pPlayer.m_nScore);
            pLevel.m_nScoreRecorded = Mathf.Max(pLevel.m_nScoreRecorded, pPlayer.m_nScore);
            pLevel.m_nStar = Mathf.Max(pLevel.m_nStar, pPlayer.m_nStar);

            m_pMenuWin.ShowStar();
        }
        else if (eState == GameState.Lose && SupporterControl.Instance != null)
        {
            SupporterControl.Instance.GameOverEffect();
        }
    }

    public void NotRevive()
    {
        LifeSystemManager.Instance.PopLife();
        SetGameState(GameState.Lose);
    }

    void OnWatchVideoSuccess()
    {
        if (UnityRewardVideoManager.Instance.m_eAction != WatchVideoAction.Revive)
            return;

        SetGameState(GameState.Playing);

        if (SupporterControl.Instance != null)
            SupporterControl.Instance.OnResetSupporter();
    }

    /// <summary>
    /// Classic: counts the level and loads the next one in place of the old level and its supporter.
    /// </summary>
    public void GotoNextLevel()
    {
        Player.Instance.m_nCurrentLevel++;

        if (SupporterControl.Instance != null)
            SupporterControl.Instance.DestroyOldObject();

        LoadLevel();
        SetGameState(GameState.Playing);
    }
}
