/*
 * Keeps one best score per PlayerPrefs key; a key never saved reads as 0, and SaveScore writes
 * only when the new score is strictly greater.
 */
using UnityEngine;

public class HighScore
{
    /// <summary>
    /// Get the points.
    /// </summary>
    /// <returns>The score.</returns>
    /// <param name="name">Name.</param>
    public static int GetScore(string name)
    {
        return PlayerPrefs.GetInt(name);
    }

    public static void SaveScore(string name, int newScore)
    {
        int oldScore = PlayerPrefs.GetInt(name);

        if (newScore > oldScore)
        {
            PlayerPrefs.SetInt(name, newScore);
        }
    }
}
