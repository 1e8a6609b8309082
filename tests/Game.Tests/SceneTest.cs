/*
 * Base for tests that play the scene flow. Each test starts at the title scene with both
 * selections reset, drives the game with text commands, and reads the results back from the show
 * listing.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Starts the example's scenes at the title; the jobs are played with its typed commands.</summary>
public abstract class SceneTest : GameTest
{
    protected SceneTest()
    {
        // These selections are static, so without the reset one test's choice would carry over
        // into the next.
        CharacterSelectionScrollView.currentSelected = 0;
        SongSelection.currentSelected = 0;
        Scenes.Register();
        SceneManager.LoadScene(SceneName.SCENE_START);
        // A zero-length wait lets the loaded title scene start before the first command.
        Commands.Wait(0);
    }

    protected static string Run(params string[] lines)
    {
        string output = "";
        // Only the output of the last command is returned.
        foreach (string line in lines)
            output = Commands.Run(line);
        return output;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Taps the first note collider that `show` lists.</summary>
    protected static void TapShownNote()
    {
        Match note = Regex.Match(Commands.Show(), @"collider at \((\S+), (\S+)\)");
        // On failure, the message carries the whole listing.
        Assert.True(note.Success, Commands.Show());
        Run("tap " + note.Groups[1].Value + " " + note.Groups[2].Value);
    }

    protected static void ToSongSelection()
    {
        // Character 1 is picked because character 2 stays locked, as SceneTests shows.
        Run("click btn_start", "wait 1.5", "click btn_character 1", "click btnSelected", "wait 2");
        Assert.Equal(SceneName.SCENE_SONG_SELECTION, Scene);
    }
}
