/*
 * Clicking a base moves the player to it, keeping the player's z, or swaps balls if the player
 * already stands there; clicks are ignored while waiting for revive.
 */
using UnityEngine;


public class ThePlayerPositionControl : MonoBehaviour
{
    public int m_nPosIndex;

    private void OnMouseDown()
    {
        if (GamePlayManager.Instance.m_eGameState ==  GameState.WaitRevive)
            return;

        PlayerControl.Instance.m_bMouseTouchOnBase = true;

        if (m_nPosIndex != PlayerControl.Instance.m_nPosIndex)
        {
            Debug.Log("PLAYER CHANGED POSITION !!!");
            PlayerControl.Instance.m_nPosIndex = m_nPosIndex;

            Vector3 posNew = this.transform.position;
            posNew.z = PlayerControl.Instance.transform.position.z;
            PlayerControl.Instance.transform.position = posNew;
        }
        else
        {
            PlayerControl.Instance.SwitchBalls();
        }
    }


    private void OnMouseUp()
    {

        // Releasing the click clears the flag that was set on press.
        PlayerControl.Instance.m_bMouseTouchOnBase = false;
    }

}
