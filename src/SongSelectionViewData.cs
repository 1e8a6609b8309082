/*
 * Sprites that SongSelection picks for the select button and list item icons, by lock state.
 */
using UnityEngine;

public class SongSelectionViewData : MonoBehaviour
{

    [Header("Button Select")]
    public Sprite btn_lock;
    public Sprite btn_play;

    [Header("Icon lock thumb")]
    public Sprite icon_thumb_play;
    public Sprite icon_thumb_lock;
}
