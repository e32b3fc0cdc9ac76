using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Arcade level select: shows the one-based level number, moves to the next level and plays it.
/// </summary>
public class MenuLevelSelect : MonoBehaviour
{
    public Text m_pTxtLevel;
    public Button m_pBtnNext;
    public Button m_pBtnPlay;

    void Start()
    {
        m_pBtnNext.onClick.AddListener(() => { OnButtonClick(m_pBtnNext); });
        m_pBtnPlay.onClick.AddListener(() => { OnButtonClick(m_pBtnPlay); });

        m_pTxtLevel.text = TheGameModes.GetRealLevel().ToString();
    }

    void OnButtonClick(Button pButton)
    {
        SoundManager.Instance.PlayGameSound(GameSound.Click, 1f);

        if (pButton == m_pBtnNext)
        {
            TheGameModes.SetNextLevel();
            m_pTxtLevel.text = TheGameModes.GetRealLevel().ToString();
        }
        else if (pButton == m_pBtnPlay)
        {
            MenuMain.PlayGame();
        }
    }
}
