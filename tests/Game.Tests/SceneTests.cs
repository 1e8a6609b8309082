/*
 * Plays the game's journeys through its scenes with typed commands. They go from the title through
 * character and song selection to the tutorial, a paid unlock and a full play ending on the finish
 * panel. The tests check scene names, shown texts and saved scores.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs, played through the example's scenes with its typed commands.</summary>
public class SceneTests : SceneTest
{
    [Fact]
    public void TitleStartReachesCharacterSelectionAfterTheSound()
    {
        Run("click btn_start");
        // The first click starts the sound but leaves the scene unchanged until it ends.
        Assert.Equal(SceneName.SCENE_START, Scene);
        // A second click meanwhile hits the lockScene cover instead of the button.
        Assert.Equal("lockScene covers the screen", Run("click btn_start"));
        Run("wait 1.5");
        Assert.Equal(SceneName.SCENE_CHARACTER_SELECTION, Scene);
    }

    [Fact]
    public void OnlyAnUnlockedCharacterLeadsToSongSelection()
    {
        // Character 2 is locked, so choosing it leaves the scene unchanged and the button shows
        // the lock image.
        Run("click btn_start", "wait 1.5", "click btn_character 2", "click btnSelected", "wait 2");
        Assert.Equal(SceneName.SCENE_CHARACTER_SELECTION, Scene);
        Assert.Contains("btnSelected: button, image spr_unlock", Commands.Show());

        Run("click btn_character 1", "click btnSelected", "wait 2");
        Assert.Equal(SceneName.SCENE_SONG_SELECTION, Scene);
    }

    [Fact]
    public void SongPagesShowEachSongAndConfirmGoesToTheTutorialFirstThenToPlay()
    {
        // Song 1 is given a best score of 4321 beforehand. Song 0 has none, so its page shows NEW
        // SCORE.
        PlayerPrefs.SetInt(SongPref.score + 1, 4321);
        ToSongSelection();
        string first = Commands.Show();
        foreach (string shown in new[] { "\"Morning Light\"", "\"歌唱 : Aoi\"", "\"☆2\"", "txtHightscore: \"NEW SCORE\"" })
            Assert.Contains(shown, first);
        // A drag of 180 snaps to the second page, which shows song 1.
        string second = Run("drag scrollSnapRect 0 180", "wait 1", "show");
        foreach (string shown in new[] { "\"Night Run\"", "\"歌唱 : Ren\"", "\"☆4\"", "txtHightscore: \"4321\"" })
            Assert.Contains(shown, second);

        Run("click btnSelected");
        Assert.Contains("popupSongConfirm: panel", Commands.Show());
        // The first confirm leads to the tutorial and stores the chosen song, 1.
        Run("click btnOk", "wait 1");
        Assert.Equal(SceneName.TUTORIAL, Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedSong"));

        SceneManager.LoadScene(SceneName.SCENE_SONG_SELECTION);
        // After the tutorial has been through once, the same confirm goes straight to play.
        Run("wait 0.5", "click btnSelected", "click btnOk", "wait 1");
        Assert.Equal(SceneName.SCENE_MAIN_PLAY, Scene);
    }

    [Fact]
    public void LockedSongStaysLockedUnpaidAndStaysUnlockedOncePaid()
    {
        ToSongSelection();
        // A drag of 400 reaches a locked song. While the store answers unpaid, clicking opens no
        // confirm popup.
        Run("drag scrollSnapRect 0 400", "wait 1", "click btnSelected");
        string unpaid = Commands.Show();
        Assert.Contains("btnSelected: button, image btn_lock", unpaid);
        Assert.DoesNotContain("popupSongConfirm", unpaid);

        // Once the store answers paid, the same click unlocks the song and the button turns to
        // play.
        Billing.Store.AnswerPaidInTests(true);
        Run("click btnSelected");
        Assert.Contains("btnSelected: button, image btn_play", Commands.Show());
        // After a reload the song is still unlocked and now opens the confirm popup.
        SceneManager.LoadScene(SceneName.SCENE_SONG_SELECTION);
        Run("wait 1", "click btnSelected");
        Assert.Contains("\"Star Gate\"", Commands.Show());
        Assert.Contains("popupSongConfirm: panel", Commands.Show());
    }

    [Fact]
    public void PlayJudgesTapsShowsTheCountsAndKeepsANewBestScore()
    {
        // Song 0 starts with a best of 50, so the play below must beat it.
        PlayerPrefs.SetInt(SongPref.score + 0, 50);
        ToSongSelection();
        // FirstGame is set so that the confirm skips the tutorial and goes to play.
        PlayerPrefs.SetInt("FirstGame", 1);
        Run("network off", "click btnSelected", "click btnOk", "wait 1");
        Assert.Equal(SceneName.SCENE_MAIN_PLAY, Scene);

        Run("wait 1.8");
        TapShownNote();
        // The one note tapped is judged perfect, which scores 100.
        Assert.Equal((1, 100), (GameSetup.Instance.perfect, GameSetup.Instance.GetScore()));
        // The other 12 notes pass untapped and count as misses. 100 beats the stored 50, so the
        // panel marks a new best and saves it.
        string finish = Run("wait 14", "show");
        foreach (string shown in new[] { "finishPanel: panel", "perfectText: \"1\"", "missText: \"12\"", "scoreText: \"100\"", "newhighScore: panel" })
            Assert.Contains(shown, finish);
        Assert.Equal(100, PlayerPrefs.GetInt(SongPref.score + 0));

        Run("click btnOk", "wait 1");
        Assert.Equal(SceneName.SCENE_SONG_SELECTION, Scene);
        // Back on song selection, the page shows the new best.
        Assert.Contains("txtHightscore: \"100\"", Commands.Show());
    }

    [Fact]
    public void TutorialWaitsForEachTapThenGoesBackToTheTitle()
    {
        // The info button leads, after the wait, into the tutorial.
        Run("click btn_info", "wait 9.5");
        Assert.Equal(SceneName.TUTORIAL, Scene);
        Assert.Contains("pointIcon", Commands.Show());
        // Each of the three notes waits with exactly one collider shown and no next button until
        // it is tapped.
        for (int note = 0; note < 3; note++)
        {
            string waiting = Run("wait 3", "show");
            Assert.DoesNotContain("nextbutton", waiting);
            Assert.Single(Regex.Matches(waiting, "collider at"));
            TapShownNote();
            Run("wait 4");
        }
        // After the last note, the next button returns to the title.
        Run("click nextbutton", "wait 0.5");
        Assert.Equal(SceneName.SCENE_START, Scene);
    }
}
