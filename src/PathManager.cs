using System.Collections.Generic;
using UnityEngine;

public enum GameEffect
{
    Normal,
    PrepareBall,
    RollBack,
    WaitRevive,
    RollBackRevive
}

/// <summary>
/// One path of a level: its balls, first ball first, and the effect it is in.
/// </summary>
public class PathManager : MonoBehaviour
{
    public List<GameObject> m_listBalls = new List<GameObject>();
    public GameEffect m_eGameEffect;
    public FluffyUnderware.Curvy.CurvySpline m_pSpline;
}
