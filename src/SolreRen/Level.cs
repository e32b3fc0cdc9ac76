namespace SolreRen
{
    [System.Serializable]
    public class Level
    {
        public int m_nTotalBall;

        // The best score and stars reached on this level.
        public int m_nScoreRecorded;
        public int m_nStar;
    }
}
