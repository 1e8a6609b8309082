/*
 * One song entry in the selection list. Lock tints the avatar grey and shows the lock icon, UnLock
 * restores a white tint and the play icon, and both keep isLock in step. The icon sprites are
 * hidden in the inspector and are assigned by SongSelection when it creates the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongUISelection : MonoBehaviour
{
    public int ID;
    public Button btnClick;
    public Image avatar;
    public Color colorFavorite;

    public int level;

    public bool isLock;

    [Header("Avatar button")]
    public Sprite avatarOn;
    public Sprite avatarOff;

    [Header("Icon Thumb")]
    public Image icon_thumb;

    [HideInInspector]
    public Sprite icon_thumb_play;
    [HideInInspector]
    public Sprite icon_thumb_lock;

    void Start()
    {
    }

    /// <summary>
    /// Sprite song
    /// </summary>
    /// <param name="sprite"></param>
    public void SetThumb(Sprite sprite)
    {
        avatar.sprite = sprite;
    }

    /// <summary>
    /// Lock song
    /// </summary>
    public void Lock()
    {
        // A value of 170 of 255 on each colour channel darkens the thumbnail to about two thirds
        // brightness.
        avatar.color = new Color32(170, 170, 170, 255);
        icon_thumb.sprite = icon_thumb_lock;
        isLock = true;
    }

    /// <summary>
    /// UnLock song
    /// </summary>
    public void UnLock()
    {
        avatar.color = new Color32(255, 255, 255, 255);
        icon_thumb.sprite = icon_thumb_play;
        isLock = false;
    }
}
