/*
 * Holds the purchase ID string constant SONG2_IDPURCHASE.
 */
using UnityEngine;

public class NameString
{
    public const string SONG2_IDPURCHASE = "song2";
}
