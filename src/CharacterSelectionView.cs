/*
 * Holds the scene references for the character-selection screen and offers setters that push
 * sprites, colours and animation states into them. Both selection controllers drive the preview
 * and the select button through these methods and fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionView : MonoBehaviour {
    [Header("GameObject")]
    public GameObject itemPrefab;
    public GameObject container;

    [Header("Preview")]
    public Image imgCharPreview;
    public Animator animCharPreview;
    public Animator animInfoPreview;
    public Image imgBgPreview1;
    public Image imgBgPreview2;
    public Image imgInfoPreview;

    [Header("Button")]
    public Button btnSelected;
    public Sprite sprBuy;
    public Sprite sprUnlock;
    public Animator animBtnSelected;
    public Button btnBack;

    [Header("LOCK")]
    public GameObject lockScreen;
	
	public void SetCharacterPreview(Sprite sprite)
    {
        imgCharPreview.sprite = sprite; // set the character

        // Restarts the Selecting state on every call, so each change of preview replays it.
        animCharPreview.Play("Selecting");


    }

    public void CharacterSelected()
    {
        animCharPreview.Play("Selected");
    }

    public void InfoSelected()
    {
        animInfoPreview.Play("Selected");
    }

    public void SetInfoPreview(Sprite sprite)
    {
        imgInfoPreview.sprite = sprite; // set the info

    }

    public void SetSpriteButtonSelect(Sprite sprite)
    {
        // The button's Image is looked up on each call rather than cached.
        btnSelected.GetComponent<Image>().sprite = sprite;
    }

    public void SetColorBGPreview(Color color)
    {
        imgBgPreview1.color = color;
        imgBgPreview2.color = color;
    }
}
