/*
 * Win screen. Each enable hides the balls left in the gun, fills in the best and current score,
 * requests the Win interstitial and re-enables the buttons. In Arcade mode on a world's last level
 * it also starts a delayed coroutine. Buttons continue, replay through Loading or go home.
 * ShowStar reveals one star per earned star and plays each star's sound when its tween delay ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SolreRen;

public class MenuWin : MonoBehaviour
{
    public Button m_pBtnContinue;
    public Button m_pBtnReplay;
    public Button m_pBtnHome;
    public Text m_pTxtBestScore;
    public Text m_pTxtPlayerScore;

    public int m_nScore;
    public int m_nBestScore;
    public int m_nLevel;

    public Image m_pImgCover;

    public Image[] m_arrayImgStars;

    // Leaderboard
    public GameObject m_prefabPlayerInfoUI;
    public ScrollRect m_pScrollLevelLeaderboard;

    // Start is called before the first frame update
    void Start()
    {
        m_pBtnContinue.onClick.AddListener(() => { OnButtonClick(m_pBtnContinue); });
        m_pBtnReplay.onClick.AddListener(() => { OnButtonClick(m_pBtnReplay); });
        m_pBtnHome.onClick.AddListener(() => { OnButtonClick(m_pBtnHome); });

        AdmobManager.Instance.ShowBanner(true);
    }

    private void OnEnable()
    {
        // FindGameObjectsWithTag returns only active objects, so each ball still showing in the
        // gun is turned off.
        var arrayBullets = GameObject.FindGameObjectsWithTag("ZumaBallInGun");
        for (int i = 0; i < arrayBullets.Length; i++)
        {
            arrayBullets[i].SetActive(false);
        }

        m_pImgCover.gameObject.SetActive(true);

        // For example, a recorded 1200 and a current 1500 show "Best: 1500".
        int nBestScore = Mathf.Max(LevelManager.Instance.m_pLevel.m_nScoreRecorded, Player.Instance.m_nScore);
        m_pTxtBestScore.text = "Best: " + nBestScore.ToString();
        m_pTxtPlayerScore.text = "Score: " + Player.Instance.m_nScore.ToString();

        AdmobManager.Instance.ShowInterstitialAds(ShowAdsMenu.Win);

        // Continue turns itself off after a click, so all buttons are turned back on each time the
        // screen opens.
        m_pBtnContinue.interactable = true;
        m_pBtnReplay.interactable = true;
        m_pBtnHome.interactable = true;

        int nWorld = Player.Instance.m_nCurrentWorld;
        // m_nCurrentLevel is 0-based, so in a world with 10 levels, index 9 (9 + 1 == 10) counts
        // as the last level.
        if (Player.Instance.m_eCurrentMode == GameMode.Arcade
            && Player.Instance.m_nCurrentLevel + 1 == DataLoader.Instance.m_listWorlds[nWorld].m_listLevels.Count)
        {
            StartCoroutine(IEShowPopupCongrature());
        }
    }     

    /// <summary>
    /// Waits one second, then only writes a log line.
    /// </summary>
    IEnumerator IEShowPopupCongrature()
    {
        yield return new WaitForSeconds(1);

        Debug.Log("====================Congrature Open Next World======================");
    }

    private void OnDisable()
    {
        m_pImgCover.gameObject.SetActive(false);
    }

    void OnButtonClick(Button pButton)
    {
        AdmobManager.Instance.ShowBanner(false);

        SoundManager.Instance.PlayGameSound(GameSound.Click, 1f);

        if (pButton == m_pBtnContinue)
        {
            Debug.Log("Continue next level!");

            // Classic mode moves to the next level inside the current scene; other modes go to the
            // LevelSelect scene.
            if (Player.Instance.m_eCurrentMode == GameMode.Classic)
            {
                GamePlayManager.Instance.GotoNextLevel();
            }
            else
            {
                SceneNavigationManager.Instance.LoadScene(GameScene.LevelSelect);
            }
            
            // Disabling Continue stops a second tap from advancing twice; OnEnable turns it back
            // on.
            m_pBtnContinue.interactable = false;
        }
        else if (pButton == m_pBtnReplay)
        {
            Debug.Log("Reset game!");
            SolreRen.LoadingManager.Instance.m_eGameScene = GameScene.GamePlay;
            SceneNavigationManager.Instance.LoadScene(GameScene.Loading);
        }
        else if (pButton == m_pBtnHome)
        {
            Debug.Log("Back to home!");
            SceneNavigationManager.Instance.LoadScene(GameScene.Menu);
        }
    }

    public void ShowStar()
    {
        // Hides the first three stars first, so m_arrayImgStars needs at least three entries and
        // m_nStar may not exceed its length.
        for (int i = 0; i < 3; i++)
        {
            m_arrayImgStars[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Player.Instance.m_nStar; i++)
        {
            m_arrayImgStars[i].gameObject.SetActive(true);
            // Each star needs a DOTweenAnimation. Its delay is used so the sound plays as that
            // star's tween starts.
            float fTime = m_arrayImgStars[i].GetComponent<DOTweenAnimation>().delay;
            
            StartCoroutine( PlayStarSound(i, fTime) );
        }
    }

    IEnumerator PlayStarSound(int nIndex, float fTime)
    {
        yield return new WaitForSeconds(fTime);
        SoundManager.Instance.PlayGameSound(GameSound.Star, 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
