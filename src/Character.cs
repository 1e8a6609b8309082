/*
 * Serializable record of one character's profile text fields, shaped to be filled from JSON
 * through JsonHelper.ListFromJson.
 */
using UnityEngine;

[System.Serializable]
public class Character {
    public string name;
    public string englishName;
    public string actorName;
    public string imageColor;
    public string schoolYear;
    public string birthday;
    public string height;
    public string favorite;
    public string description;

}
