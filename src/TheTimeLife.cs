using UnityEngine;

public class TheTimeLife : MonoBehaviour
{
    public float m_fTimeLife = 0.2f;

    // Update is called once per frame
    void Update()
    {
        // The object is destroyed in the first frame where the remaining time reaches zero or
        // below.
        m_fTimeLife -= Time.deltaTime;

        if(m_fTimeLife <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
