/*
 * Once its status is Shooted, the bullet moves along m_vDirector by m_fSpeedBullet each physics
 * step. Beyond 20 units from the world origin, it returns itself to its owner's pool and active
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheSupporterBullet : MonoBehaviour
{
    public float m_fSpeedBullet = 0.002f;
    public Vector3 m_vDirector;
    public BulletStatus eBulletStatus;

    public SupporterControl m_pSupporterControl;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        DestroyIfTooFar();

        if (eBulletStatus == BulletStatus.Shooted)
        {
            this.transform.position = this.transform.position + m_vDirector * m_fSpeedBullet;
        }
    }

    void DestroyIfTooFar()
    {
        if (Vector2.Distance(this.transform.position, Vector2.zero) > 20)
        {
            m_pSupporterControl.ReturnBulletPool(this.gameObject);
            m_pSupporterControl.m_listActiveBullets.Remove(this.gameObject);
        }
    }
}
