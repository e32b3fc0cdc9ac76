/*
 * Keeps the current world and level as static indices and turns them into a one-based overall
 * level number.
 */
using UnityEngine;

public class TheGameModes : MonoBehaviour
{
    public static int s_nGameMode = 0;
    public static int global_nIndexOfWorld;
    public static int global_nIndexOfLevel;

    public static string m_sSelectedProductID;

    public static int m_nCurrentMaxReachLevel = 0;

    public static int GetRealLevel()
    {
        // With world 1, level 2 and ten levels per world, this gives 1 × 10 + 2 + 1 = 13.
        return global_nIndexOfWorld * GameConfig.Instance.m_nMaxLevelOfWorld + global_nIndexOfLevel + 1;
    }

    public static void SetNextLevel()
    {
        global_nIndexOfLevel++;

        // Moves to the next world when the index reaches m_nMaxLevelOfWorld, which has no level.
        if (global_nIndexOfLevel >= GameConfig.Instance.m_nMaxLevelOfWorld)
        {
            global_nIndexOfWorld++;
            global_nIndexOfLevel = 0;
        }
    }
}
