/// <summary>
/// One player's entry in the ranking server's answers.
/// </summary>
[System.Serializable]
public class RankingEntry
{
    public int id;
    public int index_number;
    public int song_id;
    public int character_id;
    public string name;
    public int score;
    public string token;
}
