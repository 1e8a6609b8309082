/// <summary>
/// Kinds of audio entry: Sound, Music or Song.
/// </summary>
public enum AudioType { Sound, Music, Song }
