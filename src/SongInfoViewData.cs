/*
 * Holds the lock, play and lemon on/off sprites assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongInfoViewData : MonoBehaviour
{

	[Header("Song Info")]
	public Sprite img_status_lock;
	public Sprite img_status_play;
	public Sprite img_lemon_on;
	public Sprite img_lemon_off;

}
