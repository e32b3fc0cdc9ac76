/*
 * Pause screen. On enable it requests the Pause interstitial and shows the cover and the
 * cross-promotion icons; OnDisable hides both. Every button plays a click sound. Resume sets the
 * state to Playing, Replay reloads through the Loading scene, and Home goes to Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SolreRen;

public class MenuPause : MonoBehaviour
{
    public Button m_pBtnResume;
    public Button m_pBtnReplay;
    public Button m_pBtnHome;
    public Image m_pImgCover;

    // Start is called before the first frame update
    void Start()
    {
        m_pBtnResume.onClick.AddListener(() => { OnButtonClick(m_pBtnResume); });
        m_pBtnReplay.onClick.AddListener(() => { OnButtonClick(m_pBtnReplay); });
        m_pBtnHome.onClick.AddListener(() => { OnButtonClick(m_pBtnHome); });
    }

    private void OnEnable()
    {
        AdmobManager.Instance.ShowInterstitialAds(ShowAdsMenu.Pause);

        m_pImgCover.gameObject.SetActive(true);

        CrossPromotionManager.Instance.ShowIconButtons(true);
    }

    private void OnDisable()
    {
        CrossPromotionManager.Instance.ShowIconButtons(false);

        m_pImgCover.gameObject.SetActive(false);
    }

    void OnButtonClick(Button pButton)
    {
        SoundManager.Instance.PlayGameSound(GameSound.Click, 1f);

        if (pButton == m_pBtnResume)
        {
            Debug.Log("Resume game!");
            // Only the game state changes here; closing this menu is left to GamePlayManager.
            GamePlayManager.Instance.SetGameState(GameState.Playing);
        }
        else if (pButton == m_pBtnReplay)
        {
            Debug.Log("Reset game!");
            SolreRen.LoadingManager.Instance.m_eGameScene = GameScene.GamePlay;
            SceneNavigationManager.Instance.LoadScene(GameScene.Loading);

            // For Replay and Home the icons are also hidden right after the scene load call.
            SolreRen.CrossPromotionManager.Instance.ShowIconButtons(false);
        }
        else if (pButton == m_pBtnHome)
        {
            Debug.Log("Back to home!");

            // Only Classic mode resets player progress before leaving; other modes keep it.
            if (Player.Instance.m_eCurrentMode == GameMode.Classic)
            {
                Player.Instance.ResetForClassic();
            }

            SceneNavigationManager.Instance.LoadScene(GameScene.Menu);

            SolreRen.CrossPromotionManager.Instance.ShowIconButtons(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
