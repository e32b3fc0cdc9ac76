/*
 * Shows the in-game score and level and lets the pause button switch the game between Pause and
 * Playing. Update reads the Player singleton every frame and rewrites a label only when its cached
 * value differs, so the text is not rebuilt each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SolreRen;

public class MenuInGame : MonoBehaviour
{
    public Button m_pBtnPause;
    public Text m_pTextPlayerScore;
    public Text m_pTextLevel;

    int m_nScore;
    int m_nLevel;

    // Start is called before the first frame update
    void Start()
    {
        m_pBtnPause.onClick.AddListener(() => { OnButtonClick(m_pBtnPause); });

        m_pTextLevel.text = "0";
        m_pTextPlayerScore.text = "0";

        AdmobManager.Instance.ShowBanner(false);
    }

    void OnButtonClick(Button pButton)
    {
        if (pButton == m_pBtnPause)
        {
            GameState eState = GamePlayManager.Instance.m_eGameState;
            // Any state other than Pause becomes Pause, so the button only resumes from Pause.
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
        if (m_nScore != Player.Instance.m_nScore)
        {
            m_nScore = Player.Instance.m_nScore;
            m_pTextPlayerScore.text = Player.Instance.m_nScore.ToString();
        }
        // The level is shown 1-based. The cache holds the shifted value, so index 0 shows "1" and
        // the comparison still matches.
        if (m_nLevel != Player.Instance.m_nCurrentLevel + 1)
        {
            m_nLevel = Player.Instance.m_nCurrentLevel + 1;
            m_pTextLevel.text = (Player.Instance.m_nCurrentLevel + 1).ToString();
        }

    }
}
