using Billing;
using UnityEngine;

/// <summary>
/// Buys a locked song from the store. A paid song is unlocked for good: its lock key is written and
/// the song picker shows it unlocked.
/// </summary>
public class InAppPurchase : MonoBehaviour
{
    public SongSelection songSelection;

    public void BuyProductID(string productId)
    {
        if (!Store.Buy(productId))
        {
            Debug.Log("Purchase failed: " + productId);
            return;
        }

        for (int i = 0; i < songSelection.songData.list.Count; i++)
        {
            if (songSelection.songData.list[i].IDPurchase == productId)
            {
                PlayerPrefs.SetInt(SongPref.isLock + songSelection.songData.list[i].ID, 0);
                songSelection.UnlockSong(i);
            }
        }
    }
}
