/*
 * State and visuals of one item in the character picker. The controllers fill its fields right
 * after instantiation, then switch its lock and selection looks through Lock, UnLock, Selected and
 * UnSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterUISelection : MonoBehaviour{
    public int charID;
    public Button btnClick;
    public Image avatar;
    public Color colorFavorite;
    public bool isLock;

    [Header("Avatar button")]
    public Sprite avatarOn;
    public Sprite avatarOff;

    [Space()]
    public GameObject lockGO;
    public GameObject content;

    [Header("Outline")]
    public GameObject outlineSelected;
    public Animator anim;

    void Start()
    {
        // Done in Start so that it picks up the colorFavorite the controller assigns right after
        // Instantiate.
        outlineSelected.GetComponent<Image>().color = colorFavorite;
    }

    public void Lock()
    {
        // Locked avatars get a light grey tint; UnLock restores full white.
        avatar.color = new Color32(200,200,200,255);
        lockGO.SetActive(true);
    }

    public void UnLock()
    {
        avatar.color = new Color32(255, 255, 255, 255);
        lockGO.SetActive(false);
    }

    public void Selected() 
    {
        avatar.sprite = avatarOn;
        outlineSelected.SetActive(true);
        anim.SetBool("Normal", false);
    }

    public void UnSelect()
    {
        avatar.sprite = avatarOff;
        outlineSelected.SetActive(false);
        anim.SetBool("Normal", true);
    }
}
