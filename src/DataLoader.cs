using System.Collections.Generic;
using UnityEngine;
using SolreRen;

/// <summary>
/// The worlds and their levels, read once from Resources/Data/Levels: a line a world, holding the total
/// balls of each of its levels.
/// </summary>
public class DataLoader
{
    private static DataLoader m_instance = null;

    public static DataLoader Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new DataLoader();
                m_instance.LoadData();
            }

            return m_instance;
        }
    }

    public List<World> m_listWorlds = new List<World>();

    void LoadData()
    {
        string[] arrayLines = Resources.Load<TextAsset>("Data/Levels").text.Split('\n');

        for (int i = 0; i < GameConfig.MAX_WORLD; i++)
        {
            World pWorld = new World();
            foreach (string sTotalBall in arrayLines[i].Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries))
            {
                pWorld.m_listLevels.Add(new Level { m_nTotalBall = int.Parse(sTotalBall) });
            }
            m_listWorlds.Add(pWorld);
        }
    }
}
