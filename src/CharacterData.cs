using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding every character; its list order is the on-screen order.
/// </summary>
public class CharacterData : ScriptableObject
{
    public List<CharacterViewData> list = new List<CharacterViewData>();
}
