using System;
using UnityEngine;

[System.Serializable]
public class Song
{
    public int ID;
    public string IDPurchase;
    public string nameOfSong;
    public string singer;
    public int level;
    public string desc;

    public string nameOfResource;

    public string namePreviewOfResource;

    /// <summary>
    /// Thumb of song
    /// </summary>
    public Sprite sprThumb;

    public Sprite sprBgPlay;

    /// <summary>
    /// Background of select song
    /// </summary>
    public Sprite sprBgPreview;

    /// <summary>
    /// Design file
    /// </summary>
    public TextAsset design;

    /// <summary>
    /// Initial lock state used when PlayerPrefs has no entry for this song.
    /// </summary>
    public bool isLock;
}
