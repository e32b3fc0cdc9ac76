/*
 * Moves this object each frame toward the player's goal position, read once in Start, at m_fSpeed
 * units per second, and destroys it on arrival.
 */
using UnityEngine;

public class MoveAhead : MonoBehaviour {

    private Vector2 m_vToPosition;
    public float m_fSpeed = 3.0f;

    void Start()
    {
        if (PlayerControl.Instance != null)
        {
            m_vToPosition = PlayerControl.Instance.m_vGoalPosition.position;
        }
    }

    void Update ()
    {
        transform.position = Vector3.MoveTowards(transform.position, m_vToPosition, m_fSpeed * Time.deltaTime);

        if ((Vector2)transform.position == m_vToPosition)
        {
            Destroy(gameObject);
        }
	}
}
