/*
 * Checks the game's rule classes one at a time on bare GameObjects, without the scene flow. Each
 * test calls methods directly and advances the engine with RunFrame where an effect only lands on
 * a later frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RulesTests : GameTest
{
    /// <summary>
    /// A second event type, used only to show that a queued TapEvent reaches TapEvent listeners and
    /// no others.
    /// </summary>
    class OtherEvent : GEvent { }

    [Fact]
    public void TapIsJudgedByHowLongItHasBeenShown()
    {
        var go = new GameObject("note");
        DataTap data = go.AddComponent<DataTap>();
        data.time = 1f;
        TapSystem tap = go.AddComponent<TapSystem>();

        // With the note due at 1 second, shown times of 0.9, 0.6 and 0.2 judge Great, Nice and
        // Bad, and 1.1, past the due time, also judges Bad.
        Assert.Equal(TapPoint.Great, tap.GetTapPoint(data, 0.9f));
        Assert.Equal(TapPoint.Nice, tap.GetTapPoint(data, 0.6f));
        Assert.Equal(TapPoint.Bad, tap.GetTapPoint(data, 0.2f));
        Assert.Equal(TapPoint.Bad, tap.GetTapPoint(data, 1.1f));
    }

    [Fact]
    public void GameSetupCountsEachJudgementAndScoresIt()
    {
        GameSetup setup = new GameObject("setup").AddComponent<GameSetup>();
        foreach (TapPoint point in new[] { TapPoint.Great, TapPoint.Great, TapPoint.Nice, TapPoint.Bad, TapPoint.Miss })
            setup.AddPoint(point);

        // Great counts as perfect, Nice as good, and Bad and Miss each count once under their own
        // names.
        Assert.Equal((2, 1, 1, 1), (setup.perfect, setup.good, setup.bad, setup.miss));
        // Two Greats, a Nice, a Bad and a Miss together score 260.
        Assert.Equal(260, setup.GetScore());
    }

    [Fact]
    public void SceneControllerMovesForwardBackByNameAndAfterAds()
    {
        // Registered in this order, the scenes take indices 0 to 5, so SelectSong is 2, Main C is
        // 3 and Tutorial is 4.
        foreach (string name in new[] { "BeginScene", "SelectCharacter", "SelectSong", "Main C", "Tutorial", "AdsGame" })
            SceneManager.AddScene(name, () => new GameObject(name + " object"));
        SceneManager.LoadScene(2);
        // The load only takes effect on the next frame, which is why each scene change is followed
        // by RunFrame.
        Engine.RunFrame();
        SceneController controller = SceneController.Instance;
        Assert.Equal(2, controller.sceneID);

        // Forward from index 2 loads the next index, 3, which is Main C.
        controller.SetNextState(NextSceneState.Forward);
        controller.GoNextScene();
        Engine.RunFrame();
        Assert.Equal(("Main C", 3), (SceneManager.GetActiveScene().name, controller.sceneID));

        // Moving by name changes the scene but not sceneID: Tutorial leaves it at 3.
        controller.GoToScene("Tutorial");
        Engine.RunFrame();
        Assert.Equal(("Tutorial", 3), (SceneManager.GetActiveScene().name, controller.sceneID));

        controller.SetNextState(NextSceneState.Back);
        // With Back set, leaving the ads scene lands on SelectSong and sets sceneID back to 2.
        controller.LoadSceneAdditive("AdsGame", "SelectSong");
        Engine.RunFrame();
        Assert.Equal(("SelectSong", 2), (SceneManager.GetActiveScene().name, controller.sceneID));
        Assert.Same(controller, SceneController.Instance);
        // Apart from the first transform found, which [1..] skips, only the SelectSong object is
        // left, so the earlier scenes' objects are gone.
        Assert.Equal(new[] { "SelectSong object" }, System.Array.ConvertAll(Object.FindObjectsOfType<Transform>(), t => t.name)[1..]);

        controller.GoToScene("Main C");
        Engine.RunFrame();
        // Moving to Main C by name gives sceneID 3 again, matching its index.
        Assert.Equal(("Main C", 3), (SceneManager.GetActiveScene().name, controller.sceneID));
    }

    [Fact]
    public void ScrollSnapRectSettlesOnTheNearestPageAndTellsIt()
    {
        var scroll = new GameObject("scroll");
        ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
        // Only vertical scrolling, so pages are laid out and snapped along y.
        scrollRect.horizontal = false;
        scrollRect.content = new GameObject("content").GetComponent<RectTransform>();
        for (int i = 0; i < 3; i++)
        {
            var page = new GameObject("page" + i);
            // Three pages, each 100 high, so the snap targets are y = 0, 100 and 200.
            page.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
            page.transform.SetParent(scrollRect.content, false);
        }
        ScrollSnapRect snap = scroll.AddComponent<ScrollSnapRect>();
        var told = new List<int>();
        snap.SetOnActionEndDrag(told.Add);
        Engine.RunFrame();

        // y = 160 lies 40 from page 2 and 60 from page 1, so page 2 is nearest.
        scrollRect.content.anchoredPosition = new Vector2(0, 160);
        Assert.Equal(2, snap.GetNearestPage());
        snap.OnEndDrag(null);
        // One second of frames lets the content glide to the page and stop there.
        Frames(1);

        // The end-of-drag callback reported page 2 exactly once.
        Assert.Equal(new[] { 2 }, told);
        Assert.Equal(2, snap._currentPage);
        Assert.Equal(200, scrollRect.content.anchoredPosition.y);
    }

    [Fact]
    public void EventManagerHandsAQueuedEventToItsTypeOnTheNextFrame()
    {
        int taps = 0, others = 0;
        EventManager.Instance.AddListener<TapEvent>(e => taps++);
        EventManager.Instance.AddListener<OtherEvent>(e => others++);

        EventManager.Instance.QueueEvent(new TapEvent());
        // Queued events are not delivered straight away; the next frame hands them out.
        Assert.Equal(0, taps);
        Engine.RunFrame();

        Assert.Equal((1, 0), (taps, others));
    }

    [Fact]
    public void UserNameMustBeGivenAndHoldOnlyLettersAndDigits()
    {
        var panel = new GameObject("input");
        InputUserNameRanking input = panel.AddComponent<InputUserNameRanking>();
        // There is no scene to wire the field, so the test attaches it by hand.
        input.inputName = panel.AddComponent<InputField>();

        // A name of spaces only counts as empty.
        input.SetInputName("  ");
        Assert.True(input.IsNullOrWhiteSpace());
        // The underscore and the "!" fail the character check, while kana, digits and Latin
        // letters below pass it.
        input.SetInputName("aoi_99!");
        Assert.False(input.IsNullOrWhiteSpace());
        Assert.False(input.IsValidCharacter());
        input.SetInputName("あおい99Ren");
        Assert.True(input.IsValidCharacter());
    }

    [Fact]
    public void PoolingSystemReusesAnInactiveObject()
    {
        var prefabs = new GameObject("prefabs");
        // The prefab lives under an inactive parent.
        prefabs.SetActive(false);
        var prefab = new GameObject("Note");
        prefab.transform.SetParent(prefabs.transform);
        PoolingSystem pool = new GameObject("pool").AddComponent<PoolingSystem>();
        pool.prefabs = new[] { prefab };

        GameObject first = pool.CreateNewObjectInPool(PoolID.Note);
        // The first object is still active, so the second request builds a new one.
        GameObject second = pool.CreateNewObjectInPool(PoolID.Note);
        first.SetActive(false);

        Assert.NotSame(first, second);
        // Once deactivated, the first object is handed out again and switched back on.
        Assert.Same(first, pool.CreateNewObjectInPool(PoolID.Note));
        Assert.True(first.activeSelf);
    }

    [Fact]
    public void SongDataManagerKeepsScoresAndUnlocksAcrossAReload()
    {
        var manager = new GameObject("songs").AddComponent<SongDataManager>();
        SongDataManager.SaveSongData("song1", "Aoi", 1, 900);
        SongDataManager.SaveSongData("song1", "Ren", 0, 1200);
        SongDataManager.UnlockSong("song2");

        // Destroying the manager and adding a new one makes the new one load what was saved.
        Object.Destroy(manager.gameObject);
        Engine.RunFrame();
        new GameObject("songs").AddComponent<SongDataManager>();

        // The high score is the larger of 900 and 1200, and both scores are kept for the song.
        Assert.Equal(1200, SongDataManager.GetHighscore("song1"));
        Assert.Equal(2, SongDataManager.GetSongData("song1").songScore.Count);
        Assert.False(SongDataManager.GetSongData("song2").isLock);
        // A song with nothing saved has a high score of 0.
        Assert.Equal(0, SongDataManager.GetHighscore("song0"));
    }

    [Fact]
    public void DataHandleSavesAndLoadsXml()
    {
        DataHandle.Instance.SaveData("note.xml", new Note(2, 4.5f, 7, true));
        // Saved with the ".xml" extension, the file is loaded by name without it.
        Note loaded = DataHandle.Instance.LoadData<Note>("note");

        Assert.Equal((2, 4.5f, 7, true), (loaded.stringIndex, loaded.time, loaded.anglePart, loaded.isHold));
        // Asked twice, a missing file gives null each time.
        Assert.Null(DataHandle.Instance.LoadData<Note>("missing"));
        Assert.Null(DataHandle.Instance.LoadData<Note>("missing"));
    }
}
