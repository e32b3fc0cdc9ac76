using UnityEngine;
using System.Collections.Generic;

namespace SolreRen
{
    // Game System Controller
    [System.Serializable]
    public class World
    {
        /***********World**********/
        // Total star for all levels in the world
        public int m_nTotolStar;

        // Set the world is unlocked or not
        public bool m_bIsUnlocked;

        // Contains all levels info of the world
        public List<Level> m_listLevels;
        /**************************/

        public World()
        {
            // m_nTotolStar is not kept in step with the levels here; CalculateCurrentStars
            // recounts them.
            m_nTotolStar = 0;
            m_bIsUnlocked = false;
            m_listLevels = new List<Level>();
        }

        public int TotalStar
        {
            get
            {
                // Each level can give at most three stars, e.g. 45 levels give 135.
                return m_listLevels.Count * 3;
            }
        }

        /// <summary>
        /// Sums the stars earned so far, 0 for a world with no levels; unlike TotalStar this is the
        /// earned count, not the maximum.
        /// </summary>
        public int CalculateCurrentStars()
        {
            int nStars = 0;
            for(int i = 0; i < m_listLevels.Count; i++)
                nStars += m_listLevels[i].m_nStar;
            return nStars;
        }
    }
}
