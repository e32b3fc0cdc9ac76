/*
 * Revive offer. The cover image is visible only while this menu is enabled. Watch requests a
 * rewarded video and No calls GamePlayManager.NotRevive.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SolreRen;

public class MenuRevive : MonoBehaviour
{
    public Button m_pBtnWatch;
    public Button m_pBtnNo;
    public Image m_pImgCover;

    // Start is called before the first frame update
    void Start()
    {
        m_pBtnWatch.onClick.AddListener(() => { OnButtonClick(m_pBtnWatch); });
        m_pBtnNo.onClick.AddListener(() => { OnButtonClick(m_pBtnNo); });
    }

    private void OnEnable()
    {
        m_pImgCover.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        m_pImgCover.gameObject.SetActive(false);
    }

    void OnButtonClick(Button pButton)
    {
        if (pButton == m_pBtnWatch)
        {
            // This only asks for a video tagged with the Revive action; nothing in this class
            // revives the player.
            SolreRen.UnityRewardVideoManager.Instance.ShowRewardedAd(WatchVideoAction.Revive);
        }
        else if (pButton == m_pBtnNo)
        {
            GamePlayManager.Instance.NotRevive();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
