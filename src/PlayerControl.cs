using UnityEngine;

/// <summary>
/// The shooter: it stands on the base m_nPosIndex and holds the ball in the gun and the next one.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    static PlayerControl m_instance;

    public static PlayerControl Instance
    {
        get
        {
            return m_instance;
        }
    }

    public Transform m_vGoalPosition;
    public int m_nPosIndex;
    public bool m_bMouseTouchOnBase;

    public GameObject m_objBallInGun;
    public GameObject m_objNextBall;

    private void Awake()
    {
        m_instance = this;
    }

    public void SwitchBalls()
    {
        Vector3 vPosition = m_objBallInGun.transform.position;
        m_objBallInGun.transform.position = m_objNextBall.transform.position;
        m_objNextBall.transform.position = vPosition;

        GameObject objBall = m_objBallInGun;
        m_objBallInGun = m_objNextBall;
        m_objNextBall = objBall;
    }
}
