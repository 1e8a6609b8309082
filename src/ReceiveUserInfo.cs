/// <summary>
/// Answer of user/info: the asking player's name and score for the song.
/// </summary>
[System.Serializable]
public class ReceiveUserInfo
{
    public RankingEntry data;
}
