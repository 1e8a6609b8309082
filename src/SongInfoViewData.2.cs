using UnityEngine;

/// <summary>
/// Status sprites for the info panel, chosen from lock state.
/// </summary>
public class SongInfoViewData : MonoBehaviour {

    [Header("Status Info")]
    public Sprite img_status_play;
    public Sprite img_status_lock;
}
