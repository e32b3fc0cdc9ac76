/*
 * Classic-mode game bar that shows best score, score and level, with a pause button that switches
 * between Pause and Playing. Update polls the Player singleton and rewrites each label only when
 * its cached public field differs. Unlike MenuInGame, the level is shown as the raw
 * m_nCurrentLevel with no +1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuInGameClassic : MonoBehaviour
{
    public Button m_pBtnPause;
    public Text m_pTextPlayerBestScore;
    public Text m_pTextPlayerScore;
    public Text m_pTextLevel;

    public int m_nScore;
    public int m_nBestScore;
    public int m_nLevel;


    // Start is called before the first frame update
    void Start()
    {
        m_pBtnPause.onClick.AddListener(() => { OnButtonClick(m_pBtnPause); });

        // The best-score label starts empty. The cache also starts at 0, so a best score of 0
        // never triggers an update and the label stays blank.
        m_pTextPlayerBestScore.text = string.Empty;
        m_pTextLevel.text = "0";
        m_pTextPlayerScore.text = "0";
    }

    private void OnEnable()
    {
    }

    void OnButtonClick(Button pButton)
    {
        if (pButton == m_pBtnPause)
        {
            GameState eState = GamePlayManager.Instance.m_eGameState;
            // Any state other than Pause becomes Pause.
            if (eState == GameState.Pause)
            {
                eState = GameState.Playing;
            }
            else
            {
                eState = GameState.Pause;
            }

            GamePlayManager.Instance.SetGameState(eState);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_nBestScore != Player.Instance.m_nBestScore)
        {
            m_nBestScore = Player.Instance.m_nBestScore;
            m_pTextPlayerBestScore.text = Player.Instance.m_nBestScore.ToString();
        }
        if (m_nScore != Player.Instance.m_nScore)
        {
            m_nScore = Player.Instance.m_nScore;
            m_pTextPlayerScore.text = Player.Instance.m_nScore.ToString();
        }
        // The level is shown without a +1, so index 0 shows "0".
        if (m_nLevel != Player.Instance.m_nCurrentLevel)
        {
            m_nLevel = Player.Instance.m_nCurrentLevel;
            m_pTextLevel.text = Player.Instance.m_nCurrentLevel.ToString();
        }

    }
}
