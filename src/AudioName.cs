/// <summary>
/// Names of audio entries; CharacterSelect is the only one.
/// </summary>
public enum AudioName { CharacterSelect }
