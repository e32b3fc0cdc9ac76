/*
 * Keeps a count of lives that never goes above m_nMaxLives, writes each change to UserStorage and
 * saves it, and refills lives from elapsed wall-clock time. Start loads the count and a tick
 * timestamp from storage. While below the maximum, FixedUpdate measures the time since that
 * timestamp and grants one life per full 15 minutes, then restarts the timer. Awake keeps a single
 * instance that survives scene loads.
 */
using UnityEngine;

public class LifeSystemManager : MonoBehaviour
{
    public static int m_nMaxLives = 5;
    int m_nLives;

    public int m_nHours;
    public int m_nMin;
    public int m_nSec;

    public long m_nTimeStamp;


    static LifeSystemManager m_instance;

    public int nLives
    {
        get { return m_nLives; }
        set { m_nLives = value; }
    }

    public void SetLives(int nLives)
    {
        this.nLives = nLives;
        UserStorage.Instance.m_nLives = nLives;
        UserStorage.Instance.SaveData();
    }

    /// <summary>
    /// Countdown text of what is left of the fifteen minutes. For example, 3 min 20 s elapsed gives
    /// "11:40".
    /// </summary>
    public string GetTimeAsString()
    {
        return (string.Format("{0:00}:{1:00}", 
                      (900 - m_nMin * 60 - m_nSec) / 60,
                      (900 - m_nMin * 60 - m_nSec) % 60
                )
            );
    }

    public void AddLife(int nLives)
    {
        this.nLives += nLives;
        if (this.nLives > m_nMaxLives)
        {
            this.nLives = m_nMaxLives;
        }
        UserStorage.Instance.m_nLives = this.nLives;
        UserStorage.Instance.SaveData();
    }

    public void PopLife()
    {
        // The timer only restarts when leaving a full count, because FixedUpdate does not run it
        // while lives are full; the first refill is then due 15 minutes after this pop.
        if (nLives == m_nMaxLives)
        {
            ResetTimer();
        }
        --nLives;
        // Popping at zero leaves the count at zero.
        if (nLives < 0)
        {
            nLives = 0;
        }
        UserStorage.Instance.m_nLives = nLives;
        UserStorage.Instance.SaveData();
    }

    public bool IsOutOfLives()
    {
        return (m_nLives == 0);
    }

    public bool IsGetMaxLives()
    {
        return (m_nLives == m_nMaxLives);
    }

    public static LifeSystemManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }
        else if (m_instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        m_nLives = UserStorage.Instance.m_nLives;
        m_nTimeStamp = long.Parse(UserStorage.Instance.m_sTimestamp);
    }

    void FixedUpdate()
    {
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.R))
        {
            PopLife();
        }

        if (m_nLives == m_nMaxLives)
        {
            return;
        }

        // DateTime ticks are 100 ns units, so dividing by TicksPerSecond gives whole seconds; for
        // example 3725 s splits into 1 h, 2 min and 5 s.
        long liveTicks = System.DateTime.UtcNow.Ticks - m_nTimeStamp;
        long t = liveTicks / System.TimeSpan.TicksPerSecond;

        m_nHours = (int)(t / 3600);
        m_nMin = (int)(t % 3600) / 60;
        m_nSec = (int)(t % 3600) % 60;

        int timeInMin = m_nMin + (m_nHours*60);

        // For example, 47 minutes elapsed gives 47 / 15 = 3 lives. The 2 leftover minutes are
        // dropped, because ResetTimer restarts the count from now.
        if (timeInMin/15 >= 1)
        {
            Debug.Log("Got a life");
            // Mathf.Min caps the grant here, and AddLife then clamps the total to m_nMaxLives.
            AddLife(Mathf.Min(timeInMin / 15, m_nMaxLives));
            ResetTimer();
        }
    }

    void ResetTimer()
    {
        m_nHours = 0;
        m_nMin = 0;
        m_nSec = 0;
        m_nTimeStamp = System.DateTime.UtcNow.Ticks;
        // The timestamp is saved as a tick string, which Start parses back with long.Parse, so
        // time spent while the game is closed still counts toward refills.
        UserStorage.Instance.m_sTimestamp = System.DateTime.UtcNow.Ticks.ToString();
        UserStorage.Instance.SaveData();
    }
}
