/// <summary>
/// Answer of post-ranking: the song's entries best first, and the entry just posted.
/// </summary>
[System.Serializable]
public class ReceiveAfterPostRankingData
{
    public Data data;

    [System.Serializable]
    public class Data
    {
        public RankingEntry[] list_ranking;
        public RankingEntry user;
    }
}
