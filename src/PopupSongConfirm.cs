/*
 * Holds the song confirmation popup's buttons and text fields, with setters that write the song
 * name, the singer line and the level into them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSongConfirm : MonoBehaviour
{
    public SongFade songFade;
    [Header("Button")]
    public Button btnOk;
    public Button btnCancel;
    public Button btnRanking;

    [Header("Info")]
    public Text txtSongName;
    public Text txtSinger;
    public Text txtLevel;
    public LevelView levelView;

    public void Setlevel(int index)
    {
        levelView.Setlevel(index, 1f, 0.4f);
    }

    public void SetSongName(string name)
    {
        txtSongName.text = name;
    }

    public void SetSinger(string singer)
    {
        // The singer is shown after a fixed label prefix.
        txtSinger.text = "歌唱 : " + singer;
    }
}
