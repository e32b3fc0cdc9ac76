/*
 * Persistent top bar that shows lives and coins and opens the buy popups. Only the first instance
 * survives; it registers for reward-video success and pays 5 coins for a GetCoin video. Update
 * polls UserStorage and LifeSystemManager each frame. When no lives are left it shows the refill
 * countdown instead of the count. HideUI and ShowUI rewind or play the panel's tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SolreRen;

public class SocialItemBarManager : MonoBehaviour
{
    public Image m_pImgLife;
    public Image m_pImgCoin;

    public Text m_pTxtLives;
    int m_nLives;

    public Text m_pTxtCoins;
    int m_nCoins;

    public Button m_pBtnBuyCoins;
    public Button m_pBtnBuyLife;

    public GameObject m_objPanelItems;

    public GameObject m_objPopupBuyLife;
    public GameObject m_objPopupBuyCoins;
    public GameObject m_objPopupGetCoin;

    private static SocialItemBarManager m_instance = null;
    public static SocialItemBarManager Instance
    {
        get
        {
            // If no instance exists yet, reading Instance creates a new GameObject with this
            // component.
            if (m_instance == null)
            {
                GameObject container = new GameObject();
                container.name = "SoundManager";
                container.AddComponent<SocialItemBarManager>();
                m_instance = container.GetComponent<SocialItemBarManager>();
            }

            return m_instance;
        }
    }

    Canvas m_pCanvas;

    private void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }
        else
        {
            // A later copy stops here, so that it does not pay a GetCoin video a second time.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        // The Canvas is fetched here so Start can give it Camera.main when no world camera is
        // assigned.
        m_pCanvas = GetComponent<Canvas>();

        // Only the surviving instance reaches this line, so the listener is added once.
        UnityRewardVideoManager.Instance.OnWatchVideoSuccess.AddListener(OnWatchVideoSuccess);
    }

    void OnWatchVideoSuccess()
    {
        // The callback runs for every successful video, but only the GetCoin action pays coins.
        if (UnityRewardVideoManager.Instance.m_eAction == WatchVideoAction.GetCoin)
        {
            UserStorage.Instance.m_nCoins += 5;
            UserStorage.Instance.SaveData();

            m_objPopupGetCoin.SetActive(true);
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        if (m_pCanvas.worldCamera == null)
            m_pCanvas.worldCamera = Camera.main;

        m_pBtnBuyCoins.onClick.AddListener(() => { OnButtonClick(m_pBtnBuyCoins); });
        m_pBtnBuyLife.onClick.AddListener(() => { OnButtonClick(m_pBtnBuyLife); });

        // Seeding the caches from storage lets Update redraw only on later changes.
        m_nLives = UserStorage.Instance.m_nLives;
        m_nCoins = UserStorage.Instance.m_nCoins;

        m_pTxtCoins.text = m_nCoins.ToString();
        m_pTxtLives.text = m_nLives.ToString();
    }

    void OnButtonClick(Button pButton)
    {
        SoundManager.Instance.PlayGameSound(GameSound.Click, 1f);

        if (pButton == m_pBtnBuyCoins)
        {
            ShowBuyCoinsPopup();
        }
        else if (pButton == m_pBtnBuyLife)
        {
            ShowBuyLifePopup();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Any exception in this frame's refresh is swallowed, so the bar simply skips updating
        // that frame.
        try
        {
            if (m_nCoins != UserStorage.Instance.m_nCoins)
            {
                m_nCoins = UserStorage.Instance.m_nCoins;
                m_pTxtCoins.text = m_nCoins.ToString();
            }

            if (LifeSystemManager.Instance.IsOutOfLives())
            {
                // Shows the "mm:ss" time left to the next life in place of the count.
                m_pTxtLives.text = LifeSystemManager.Instance.GetTimeAsString();
                // Cached as 0, so the count is shown again once any life comes back.
                m_nLives = UserStorage.Instance.m_nLives;
            }
            else
            {
                if (m_nLives != UserStorage.Instance.m_nLives)
                {
                    // The buy-life button is off at max lives; this is only checked again when the
                    // count changes.
                    m_pBtnBuyLife.interactable = !LifeSystemManager.Instance.IsGetMaxLives();
                    m_nLives = UserStorage.Instance.m_nLives;
                    m_pTxtLives.text = m_nLives.ToString();
                }
            }
        }
        catch
        {

        }
    }

    public void HideUI()
    {
        // DORewind puts the panel tween back to its start pose; ShowUI plays it forward again.
        m_objPanelItems.GetComponent<DOTweenAnimation>().DORewind();
    }

    public void ShowUI()
    {
        m_objPanelItems.GetComponent<DOTweenAnimation>().DOPlay();
    }

    // Buy lives
    public void ShowBuyLifePopup()
    {
        m_objPopupBuyLife.SetActive(true);
    }

    // Buy Coins
    public void ShowBuyCoinsPopup()
    {
        m_objPopupBuyCoins.SetActive(true);
    }

}
