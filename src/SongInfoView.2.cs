using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text fields for the selected song's details.
/// </summary>
public class SongInfoView : MonoBehaviour {

    [Header("Text")]
    public Text txtSongName;
    public Text txtSinger;
    public Text txtlevel;
    public Text txtHighscore;

    /// <summary>
    /// Set name of song
    /// </summary>
    /// <param name="name"></param>
    public void SetSongName(string name)
    {
        txtSongName.text = name;
    }

    /// <summary>
    /// Set singer
    /// </summary>
    /// <param name="name"></param>
    public void SetSinger(string name)
    {
        txtSinger.text = name;
    }

    /// <summary>
    /// Set level
    /// </summary>
    /// <param name="level"></param>
    public void Setlevel(int level)
    {
        // Shown as a star followed by the level, e.g. ☆3.
        txtlevel.text = "☆" + level.ToString();
    }

    /// <summary>
    /// Set highscore
    /// </summary>
    /// <param name="highscore"></param>
    public void SetHighscore(string highscore)
    {
        txtHighscore.text = highscore;
    }

}
