/*
 * Runs a supporter turret that turns toward the lead ball of the first path and fires a limited
 * number of pooled bullets at it when that ball is in range. Awake registers the singleton and
 * fills the pool, Update keeps one bullet loaded and turns the turret, and OnShoot releases that
 * bullet and clears m_objBulletInFrog so the next Update loads another. m_bIsAllowShoot gates
 * firing: it stays false until OnReadySupporter has waited three seconds, and after each shot
 * until OnDelayTimeToShoot finishes. Fired bullets hand themselves back through ReturnBulletPool
 * and remove themselves from m_listActiveBullets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SupporterControl : MonoBehaviour
{
    private GamePlayManager m_scriptGamePlayManager;

    public GameObject m_objBulletPrefabs;
    /// <summary>
    /// Bullet currently held by the turret and ready to fire, or null right after a shot until
    /// Update loads the next one.
    /// </summary>
    private GameObject m_objBulletInFrog;
    public Transform m_pShootPosition;
    /// <summary>
    /// Turns true only when one of the two delay coroutines finishes; OnShoot and OnResetSupporter
    /// set it false.
    /// </summary>
    private bool m_bIsAllowShoot;
    /// <summary>
    /// Shots left this round, starting at M_INUM_OF_BULLET_SUPPORT and dropping by one per shot.
    /// </summary>
    private int m_iNumberBullet;
    public GameObject m_prefTextMeshNumBullet;
    public Animator m_animAnimator;


    static SupporterControl m_instance;

    public static SupporterControl Instance
    {
        get
        {
            return m_instance;
        }
    }

    public Transform m_tranUnitTran;
    public Transform m_tranCircle;

    private float m_fUnitDistance;

    public GameObject m_prefEffectExplosion;

    //OBJECT POOL
    public List<GameObject> m_listBulletPool;
    /// <summary>
    /// Holds every bullet taken from the pool, including the loaded one, until it is returned.
    /// </summary>
    public List<GameObject> m_listActiveBullets;
    private void Awake()
    {
        // Only the first instance is registered, so a later instance is not registered until
        // DestroyOldObject clears the field.
        if(m_instance == null)
            m_instance = this;

        m_scriptGamePlayManager = GameObject.Find("Game").GetComponent<GamePlayManager>();
        m_listBulletPool = new List<GameObject>();

        // Six bullets are created up front, and GetBulletFromPool adds more one at a time when the
        // pool runs dry.
        InitBulletPool(6);
    }

    
    public void InitBulletPool(int nCount)
    {
        Debug.LogWarning("Force Init Bullets: " + nCount);
        for(int i = 0; i < nCount; ++i)
        {
            // Each pooled bullet is created inactive, rotated 90 degrees about z and placed at
            // this object's local origin.
            GameObject objBullet = Instantiate(m_objBulletPrefabs, Vector3.zero, Quaternion.Euler(new Vector3(0,0,90)));
            objBullet.transform.SetParent(this.transform, false);
            objBullet.transform.localPosition = Vector3.zero;
            objBullet.SetActive(false);

            m_listBulletPool.Add(objBullet);
        }
    }

    /// <summary>
    /// The pool is first-in first-out: bullets are taken from the front here and appended at the
    /// back by ReturnBulletPool.
    /// </summary>
    public GameObject GetBulletFromPool()
    {
        if(m_listBulletPool.Count == 0)
        {
            InitBulletPool(1);
        }

        GameObject newBullet = m_listBulletPool[0];

        m_listBulletPool.RemoveAt(0);

        return newBullet;
    }

    public void ReturnBulletPool(GameObject objBullet)
    {
        // The one-argument SetParent keeps the bullet's current world position.
        objBullet.transform.SetParent(this.transform);
        objBullet.SetActive(false);
        
        m_listBulletPool.Add(objBullet);
    }


    void Start()
    {
        m_fUnitDistance = Vector2.Distance(this.transform.position, m_tranUnitTran.position);
        // The circle's scale is the range divided by the distance to m_tranUnitTran; with a range
        // of 4 and a distance of 2, the scale is 2 on x and y.
        m_tranCircle.localScale = new Vector3(TheEffectConfig.M_FDISTANCE_OF_SUPORTER / m_fUnitDistance, TheEffectConfig.M_FDISTANCE_OF_SUPORTER / m_fUnitDistance, 0);

        m_iNumberBullet = TheEffectConfig.M_INUM_OF_BULLET_SUPPORT;

        StartCoroutine(OnReadySupporter());
    }

    public void DestroyOldObject()
    {
        // Clearing the singleton lets the Awake of the next SupporterControl register itself.
        m_instance = null;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Refills the shots, shows the turret, the loaded bullet and the range circle again, and
    /// starts the three-second ready delay again.
    /// </summary>
    public void OnResetSupporter()
    {
        m_bIsAllowShoot = false;
        m_iNumberBullet = TheEffectConfig.M_INUM_OF_BULLET_SUPPORT;

        if(m_animAnimator != null)
        {
            m_animAnimator.gameObject.SetActive(true);
        }
        
        if(m_objBulletInFrog != null)
        {
            m_objBulletInFrog.gameObject.SetActive(true);
        }
        

        m_tranCircle.gameObject.GetComponent<SpriteRenderer>().enabled = true;

        StartCoroutine(OnReadySupporter());
    }

    IEnumerator OnReadySupporter()
    {
        yield return new WaitForSeconds(3);
        this.transform.Find("sub-frong").GetComponent<Animator>().SetBool("isReadyStatus", true);
        m_bIsAllowShoot = true;
    }

    void Update()
    {
        // Loads a fresh bullet whenever none is held, which after a shot is the next frame.
        if(m_objBulletInFrog == null)
        {
            GameObject newBullet = GetBulletFromPool();
            newBullet.SetActive(true);
            newBullet.GetComponent<TheSupporterBullet>().m_pSupporterControl = this;
            m_listActiveBullets.Add(newBullet);

            m_objBulletInFrog = newBullet;
        }

        if (LevelManager.Instance.m_listPaths[0].m_listBalls.Count > 0)
        {
            Vector2 v2ColorBallPos = LevelManager.Instance.m_listPaths[0].m_listBalls[0].transform.position;
            
            // Vector2.Angle gives 0 to 180 with no sign, so a ball below the turret is mapped to
            // 360 minus that angle; a ball straight below gives 90, then 270.
            float fAngle = Vector2.Angle(v2ColorBallPos - (Vector2)this.transform.position, Vector2.right);
            if (v2ColorBallPos.y - this.transform.position.y < 0)
            {
                fAngle = 360 - fAngle;
            }

            // When the turn increases the angle, the target is lifted above the current z;
            // otherwise it is dropped below it, by adding or subtracting 360.
            if (CalcShortestRotDirection(transform.eulerAngles.z, fAngle))
            {
                //CCW
                if (fAngle < this.transform.eulerAngles.z)
                {
                    fAngle = fAngle + 360;
                }
            }
            else
            {
                //CW
                if (fAngle > this.transform.eulerAngles.z)
                {
                    fAngle = fAngle - 360;
                }
            }

            Vector3 newTarget = new Vector3(0, 0, fAngle);

            // Turns by at most 1000 degrees per second toward the target.
            this.transform.rotation = Quaternion.RotateTowards(
                this.transform.rotation,
                Quaternion.Euler(newTarget),
                Time.deltaTime * 1000
            );
        }
    }


    IEnumerator OnDelayTimeToShoot()
    {
        m_bIsAllowShoot = false;
        yield return new WaitForSeconds(TheEffectConfig.M_FTIME_DELAY_SHOOT_SUPPORT);
        m_bIsAllowShoot = true;
    }

    void OnBornBulletFrong()
    {
        m_objBulletInFrog = Instantiate(m_objBulletPrefabs, Vector3.zero, Quaternion.Euler(new Vector3(0, 0, 90)));
        m_objBulletInFrog.transform.SetParent(this.transform, false);
        m_objBulletInFrog.transform.localPosition = Vector3.zero;
    }

    public void OnShoot()
    {
        // Does nothing with no loaded bullet, no shots left or no balls on the first path.
        if (m_objBulletInFrog == null || m_iNumberBullet <= 0 || LevelManager.Instance.m_listPaths[0].m_listBalls.Count == 0)
            return;

        ///Check distance from frog to test ball.
        float fDistanceFrogMe = Vector2.Distance(this.transform.position, LevelManager.Instance.m_listPaths[0].m_listBalls[0].transform.position);
        
        // Fires only when allowed, when the lead ball is within the same range the circle shows,
        // and when the path is in none of the four listed effects.
        if (m_bIsAllowShoot && fDistanceFrogMe <= TheEffectConfig.M_FDISTANCE_OF_SUPORTER 
            && LevelManager.Instance.m_listPaths[0].m_eGameEffect != GameEffect.PrepareBall
                && LevelManager.Instance.m_listPaths[0].m_eGameEffect != GameEffect.RollBack
            && LevelManager.Instance.m_listPaths[0].m_eGameEffect != GameEffect.WaitRevive
                && LevelManager.Instance.m_listPaths[0].m_eGameEffect != GameEffect.RollBackRevive
        )
        {
            m_bIsAllowShoot = false;

            // Direction runs from the turret centre through the muzzle, so it follows the turret's
            // current rotation.
            Vector3 vDirectorBullet = (m_pShootPosition.position - this.transform.position).normalized;

            m_objBulletInFrog.GetComponent<TheSupporterBullet>().m_vDirector = vDirectorBullet;
            m_objBulletInFrog.GetComponent<TheSupporterBullet>().eBulletStatus = BulletStatus.Shooted;

            // Unparenting lets the bullet fly on its own.
            m_objBulletInFrog.transform.SetParent(null);
            m_objBulletInFrog = null;

            m_iNumberBullet -= 1;

            // After the last shot no delay coroutine runs, so shooting stays off until
            // OnResetSupporter.
            if (m_iNumberBullet <= 0)
            {
                this.transform.Find("sub-frong").GetComponent<Animator>().SetBool("isReadyStatus", false);
                m_tranCircle.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                StartCoroutine(OnDelayTimeToShoot());
            }

        }

    }

    /// <summary>
    /// Returns a signed number of degrees: positive means reaching to by increasing the angle,
    /// negative by decreasing it. Negative inputs are lifted once by 360. From 350 to 10 gives CW
    /// 20 and CCW 340, so it returns 20. From 10 to 350 gives CW 340 and CCW 20, so it returns -20.
    /// A tie returns the positive value.
    /// </summary>
    float CalcShortestRot(float from, float to)
    {
        // Normalize values between 0 and 360
        if (from < 0)
        {
            from += 360;
        }
        if (to < 0)
        {
            to += 360;
        }
        if (from == to || (from == 0 && to == 360) || (from == 360 && to == 0))
        {
            return 0;
        }

        float CW = 360 - from + to;
        float CCW = from - to;

        if (from < to)
        {
            if (to > 0)
            {
                CW = to - from;
                CCW = 360 - to + from;
            }
            else
            {
                CW = 360 - to + from;
                CCW = to - from;
            }
        }

        if (CW > CCW)
        {
            return CCW * -1;
        }
        else
        {
            return CW;
        }


    }

    /// <summary>
    /// True when the shortest turn increases the angle, including no turn at all.
    /// </summary>
    bool CalcShortestRotDirection(float from, float to)
    {
        if (CalcShortestRot(from, to) >= 0)
        {
            return true;
        }

        return false;
    }

    public void GameOverEffect()
    {
        m_animAnimator.gameObject.SetActive(false);
        m_objBulletInFrog.gameObject.SetActive(false);

        GameObject objEff = Instantiate(m_prefEffectExplosion, Vector3.zero, Quaternion.identity);
        objEff.transform.SetParent(this.transform);
        objEff.transform.localPosition = Vector3.zero;

        // Iterates backwards so RemoveAt does not skip entries while every active bullet but the
        // loaded one goes back to the pool.
        for(int i = m_listActiveBullets.Count - 1; i >=0; --i)
        {
            // The loaded bullet stays listed and only hidden, so OnResetSupporter can show it
            // again.
            if (m_listActiveBullets[i] == m_objBulletInFrog)
                continue;
            ReturnBulletPool(m_listActiveBullets[i]);
            m_listActiveBullets.RemoveAt(i);
        }

       
    }
}
