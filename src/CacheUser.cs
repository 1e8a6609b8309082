using UnityEngine;

/// <summary>
/// The player's token for the ranking server: a new GUID made once per install, kept in PlayerPrefs.
/// </summary>
public class CacheUser
{
    public static string token
    {
        get
        {
            string saved = PlayerPrefs.GetString("USER_TOKEN", string.Empty);
            if (saved == string.Empty)
            {
                saved = System.Guid.NewGuid().ToString();
                PlayerPrefs.SetString("USER_TOKEN", saved);
            }
            return saved;
        }
    }
}
