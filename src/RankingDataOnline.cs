using UnityEngine;

/// <summary>
/// A score to post to the ranking server.
/// </summary>
[System.Serializable]
public class RankingDataOnline
{
    public string name;
    public int score;
    public int song_id;
    public int character_id;

    public WWWForm GetWWWForm()
    {
        WWWForm form = new WWWForm();
        form.AddField("name", name);
        form.AddField("score", score);
        form.AddField("song_id", song_id);
        form.AddField("character_id", character_id);
        return form;
    }
}
