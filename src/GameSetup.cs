using UnityEngine;

/// <summary>
/// Runs one play of the selected song: plays its clip, counts the judgements and the score, and
/// shows the finish panel at the end.
/// </summary>
public class GameSetup : Singleton<GameSetup>
{
    public AudioSource songAudio;
    public GameObject finishPanel;
    public bool isPlaying;

    public int perfect, good, bad, miss;
    private int score;
    private SongList songList;

    void Start()
    {
        songAudio.clip = Resources.Load<AudioClip>(DataPath.SONG_PATH + GetCurrentSong().nameOfResource);
        songAudio.Play();
        isPlaying = true;
    }

    /// <summary>
    /// The song at the list index saved by SongList.SaveSelected.
    /// </summary>
    public Song GetCurrentSong()
    {
        if (songList == null)
            songList = Resources.Load<SongList>("Datas/Songs");
        return songList.list[songList.GetSelected()];
    }

    public void AddPoint(TapPoint point)
    {
        switch (point)
        {
            case TapPoint.Great: perfect++; score += 100; break;
            case TapPoint.Nice: good++; score += 50; break;
            case TapPoint.Bad: bad++; score += 10; break;
            case TapPoint.Miss: miss++; break;
        }
    }

    public int GetScore()
    {
        return score;
    }

    public void GameOver()
    {
        isPlaying = false;
        songAudio.Stop();
        finishPanel.SetActive(true);
    }

    public void PauseGame()
    {
        isPlaying = false;
        songAudio.Pause();
        Time.timeScale = 0;
    }
}
