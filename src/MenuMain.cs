using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu: Classic plays at once, Arcade opens the level select.
/// </summary>
public class MenuMain : MonoBehaviour
{
    public Button m_pBtnClassic;
    public Button m_pBtnArcade;

    void Start()
    {
        m_pBtnClassic.onClick.AddListener(() => { OnButtonClick(m_pBtnClassic); });
        m_pBtnArcade.onClick.AddListener(() => { OnButtonClick(m_pBtnArcade); });
    }

    void OnButtonClick(Button pButton)
    {
        SoundManager.Instance.PlayGameSound(GameSound.Click, 1f);

        if (pButton == m_pBtnClassic)
        {
            TheGameModes.s_nGameMode = 0;
            Player.Instance.ResetForClassic();
            PlayGame();
        }
        else if (pButton == m_pBtnArcade)
        {
            TheGameModes.s_nGameMode = 1;
            SceneNavigationManager.Instance.LoadScene(GameScene.LevelSelect);
        }
    }

    /// <summary>
    /// Opens the game scene through the Loading scene; with no lives left it opens the buy-life popup instead.
    /// </summary>
    public static void PlayGame()
    {
        if (LifeSystemManager.Instance.IsOutOfLives())
        {
            SocialItemBarManager.Instance.ShowBuyLifePopup();
            return;
        }

        SolreRen.LoadingManager.Instance.m_eGameScene = GameScene.GamePlay;
        SceneNavigationManager.Instance.LoadScene(GameScene.Loading);
    }
}
