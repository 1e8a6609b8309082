/// <summary>
/// A serializable ranking entry holding the player's name, character id, score and date, all set by
/// its constructor.
/// </summary>
[System.Serializable]
public class SongScore
{
    public string playerName;
    public int idCharacter;
    public int score;
    public string date;

    public SongScore(string playerName, int idCharacter, int score, string date)
    {
        this.playerName = playerName;
        this.idCharacter = idCharacter;
        this.score = score;
        this.date = date;
    }
}
