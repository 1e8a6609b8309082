/*
 * String constants naming the game's scenes, passed to SceneController; for example, the character
 * selection screens use SCENE_SONG_SELECTION.
 */
using UnityEngine;

public class SceneName
{
    public const string SCENE_START = "BeginScene";
    public const string SCENE_CHARACTER_SELECTION = "SelectCharacter";
    public const string SCENE_SONG_SELECTION = "SelectSong";
    public const string SCENE_MAIN_PLAY = "Main C";
    public const string TUTORIAL = "Tutorial";
}
