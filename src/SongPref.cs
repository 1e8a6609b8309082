/*
 * String key prefixes for per-song score and lock values.
 */
using UnityEngine;

public class SongPref
{
    public const string score = "SCORE_SONG_ID_";
    public const string isLock = "LOCK_SONG_ID_";
}
