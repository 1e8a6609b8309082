/// <summary>
/// Answer of list-ranking: the song's best 20, and the asking player's entry (null when none).
/// </summary>
[System.Serializable]
public class ReceiveRankingData
{
    public Data data;

    [System.Serializable]
    public class Data
    {
        public RankingEntry[] top20;
        public RankingEntry user_ranking;
    }
}
