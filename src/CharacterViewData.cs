/*
 * A serializable record of a character's sprites, favourite colour and locked flag.
 */
using UnityEngine;

[System.Serializable]
public class CharacterViewData
{
    public Sprite previewChar;
    public Sprite previewInfo;
    public Sprite avatarOn;
    public Sprite avatarOff;
    public Sprite result;
    public Sprite avatarRank;
    public Color colorFavorite;
    public bool isLock;
}
