using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene references that SongSelection writes into and exposes simple sprite setters.
/// </summary>
public class SongSelectionView : MonoBehaviour {

    [Header("GameObject")]
    public GameObject itemPrefab;
    public GameObject container;

    [Header("Preview")]
    public Image imgBgPreview;

    [Header("Button Select")]
    public Button btnSelected;
    public Animator animBtnSelected;
    public Button btnBack;

    [Header("Panel Info")]
    public Image img_thumb_status;

    [Header("LOCK")]
    public GameObject img_lock_scene;

    /// <summary>
    /// Set Background Preview
    /// </summary>
    /// <param name="sprite"></param>
    public void SetBackgroundPreview(Sprite sprite)
    {
        imgBgPreview.sprite = sprite;
    }

    /// <summary>
    /// Set sprite for button select
    /// </summary>
    /// <param name="sprite"></param>
    public void SetSpriteButtonSelect(Sprite sprite)
    {
        btnSelected.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Set thumb status
    /// </summary>
    /// <param name="sprite"></param>
    public void SetSpriteThumbStatus(Sprite sprite)
    {
        img_thumb_status.sprite = sprite;
    }

    /// <summary>
    /// Set thumb score
    /// </summary>
    /// <param name="sprite"></param>
    public void SetSpriteScore(Sprite sprite)
    {
        img_thumb_status.sprite = sprite;
    }
}
