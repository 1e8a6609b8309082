/*
 * Fills one ranking row with an avatar, name, score and rank, and shows the rank either as
 * numbered text or as an icon image, never both.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIRankSelection : MonoBehaviour
{
	public Image img_avatar;
	public Image img_icon_rank;
	public Text txt_rank;
	public Text txt_name;
	public Text txt_score;

	public void SetAvatar(Sprite sprite){
		img_avatar.sprite = sprite;
	}

	public void SetName(string name){
		txt_name.text = name;
	}

	public void SetScore(int score){
		txt_score.text = score +string.Empty;
	}

	/// <summary>
	/// Writes the rank as text such as "3." and hides the icon, the mirror image of SetIcon.
	/// </summary>
	public void SetRank(int rank){
		txt_rank.text = rank + ".";
		if(!txt_rank.gameObject.activeSelf)
			txt_rank.gameObject.SetActive(true);
		if(img_icon_rank.gameObject.activeSelf)
			img_icon_rank.gameObject.SetActive(false);
	}

	public void SetIcon(Sprite sprite){
		img_icon_rank.sprite = sprite;
		if(txt_rank.gameObject.activeSelf)
			txt_rank.gameObject.SetActive(false);
		if(!img_icon_rank.gameObject.activeSelf)
			img_icon_rank.gameObject.SetActive(true);
	}

	/// <summary>
	/// Turns on the Image on the row's own object to mark it.
	/// </summary>
	public void Highlight(){
		GetComponent<Image>().enabled = true;
	}
}
