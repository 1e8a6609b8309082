/*
 * Holds the folder prefix string for song resources, SONG_PATH.
 */
using UnityEngine;
public class DataPath {
    public const string SONG_PATH = "Song/";
}
