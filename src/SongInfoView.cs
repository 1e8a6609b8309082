/*
 * Fills a song info panel with the name, singer, level and high score, and sets every level
 * indicator row to the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongInfoView : MonoBehaviour
{
	public SongInfoViewData songInfoViewData;
	public Text txtSongName;
	public Text txtSinger;
	public Text txtLevel;
	public Text txtHightscore;
	public LevelView[] levelView;

    void Start()
    {

    }
	public void Setlevel(int index){
		txtLevel.text = "☆" + index.ToString();

		for(int i =0;i < levelView.Length;i++)
		{
			// Each row shows full alpha for its first index elements and 0.4 for the rest.
			levelView[i].Setlevel(index, 1f, 0.4f);
		}
	}

	public void SetSongName(string name){
		txtSongName.text = name;
	}
	public void SetSinger(string singer){
		txtSinger.text = "歌唱 : "+singer;
	}
	public void SetHighscore(string score){
		// The score arrives as text, and exactly "0" shows NEW SCORE instead.
		if(score =="0")
			txtHightscore.text = "NEW SCORE";
		else
			txtHightscore.text = score;
	}
}
