/*
 * Keeps each song's unlock flag in PlayerPrefs under the song ID plus "_Purchase", for example
 * "song2_Purchase".
 */
using UnityEngine;

public class SongPurchase{

    public static void UnlockSong(string songID)
    {
        PlayerPrefs.SetInt(songID + "_Purchase", 1);
    }

    public static bool IsUnlock(string songID)
    {
        // A missing key reads as 0, so a song counts as locked until 1 is stored.
        if (PlayerPrefs.GetInt(songID + "_Purchase") != 1)
            return false;
        else
            return true;
    }

    public static void SetSong(string songID, bool isUnlock)
    {
        if (isUnlock)
        {
            PlayerPrefs.SetInt(songID + "_Purchase", 1);
        }
        else
        {
            PlayerPrefs.SetInt(songID + "_Purchase", 0);
        }
    }
}
