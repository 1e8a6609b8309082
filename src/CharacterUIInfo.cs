/*
 * Component holding one character's profile text fields, the same fields as the serializable
 * Character record.
 */
using UnityEngine;

public class CharacterUIInfo : MonoBehaviour {
    public string name;
    public string actorName;
    public string englishName;
    public string imageColor;
    public string schoolYear;
    public string birthday;
    public string height;
    public string favorite;
    public string description;
}
