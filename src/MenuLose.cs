/*
 * Lose screen. Start shows the banner ad, and every enable shows the cover image and requests the
 * Lose interstitial. Each button hides the banner first, then either replays through the Loading
 * scene or goes back to Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SolreRen;

public class MenuLose : MonoBehaviour
{
    public Button m_pBtnReplay;
    public Button m_pBtnHome;
    public Image m_pImgCover;

    // Start is called before the first frame update
    void Start()
    {
        m_pBtnReplay.onClick.AddListener(() => { OnButtonClick(m_pBtnReplay); });
        m_pBtnHome.onClick.AddListener(() => { OnButtonClick(m_pBtnHome); });

        AdmobManager.Instance.ShowBanner(true);
    }

    private void OnEnable()
    {
        m_pImgCover.gameObject.SetActive(true);

        AdmobManager.Instance.ShowInterstitialAds(ShowAdsMenu.Lose);
    }

    private void OnDisable()
    {
        m_pImgCover.gameObject.SetActive(false);
    }

    void OnButtonClick(Button pButton)
    {
        AdmobManager.Instance.ShowBanner(false);

        if (pButton == m_pBtnReplay)
        {
            // Replay needs a life. When none are left the player goes to Menu instead, and no
            // click sound plays.
            if (LifeSystemManager.Instance.IsOutOfLives())
            {
                Debug.Log("Back to home out of lives!");
                SceneNavigationManager.Instance.LoadScene(GameScene.Menu);
                return;
            }

            SoundManager.Instance.PlayGameSound(GameSound.Click, 1f);
            Debug.Log("Reset game!");
            // The target scene is stored on LoadingManager before the Loading scene is loaded, so
            // it is already set when that scene starts.
            SolreRen.LoadingManager.Instance.m_eGameScene = GameScene.GamePlay;
            SceneNavigationManager.Instance.LoadScene(GameScene.Loading);
        }
        else if (pButton == m_pBtnHome)
        {
            SoundManager.Instance.PlayGameSound(GameSound.Click, 1f);
            Debug.Log("Back to home!");
            SceneNavigationManager.Instance.LoadScene(GameScene.Menu);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
