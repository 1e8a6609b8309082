/*
 * Drives the song selection screen. Start first loads per-song lock flags and high scores into
 * lists indexed like songData.list, then builds one list item per song, hooks the scroll snap's
 * end-of-drag to UpdatePreview and wires the buttons. The static currentSelected carries the
 * chosen index across scene loads and sets scrollSnapRect's starting page in Awake. Leaving the
 * screen goes through songFade: the lock overlay is shown, the song audio fades, and the callback
 * changes scene and unloads the songs.
 */
using System.Collections.Generic;
using UnityEngine;

public class SongSelection : MonoBehaviour
{
    public SongList songData;
    public CharacterData characterData;
    public SongFade songFade;

    [Header("Selection View")]
    public SongSelectionView view;
    public SongSelectionViewData viewData;

    [Header("Info View")]
    public SongInfoView viewInfo;
    public SongInfoViewData viewInfoData;

    [Space]
    public ScrollSnapRect scrollSnapRect;

    [Header("Popup")]
    public PopupSongConfirm popupSongConfirm;

    [Header("Ranking")]
    public PopupRanking popupRanking;

    [Space]
    public Message notification;

    [Space]
    public InAppPurchase inAppPurchase;

    [Space]
    public GameObject loading;

    /// <summary>
    /// lstSUIS, lstHighScore and lstSongIsLock run parallel to songData.list: entry i belongs to
    /// song i.
    /// </summary>
    private List<Song> lstSong = new List<Song>();
    private List<SongUISelection> lstSUIS = new List<SongUISelection>();
    private List<int> lstHighScore = new List<int>();
    public List<bool> lstSongIsLock = new List<bool>();

    public static int currentSelected = 0;

    private void Awake()
    {
        scrollSnapRect.startingPage = currentSelected;
    }

    private void Start()
    {
        // Order matters: item creation and UpdatePreview index into the lock and score lists, so
        // those must be filled first.
        LoadStatusLockSong();
        LoadHighscore();
        AddSongSelection(songData);
        scrollSnapRect.SetOnActionEndDrag(UpdatePreview);
        UpdatePreview(currentSelected);

        view.btnBack.onClick.AddListener(() =>
        {
            LockScene();
            songFade.FadeAudioOut(songFade.currentSongAudio, 0.4f, OnBack);
        });

        popupSongConfirm.btnOk.onClick.AddListener(() =>
        {
            LockScene();
            songFade.FadeAudioOut(songFade.currentSongAudio, 0.7f, GoToSceneMainPlay);
        });

        popupSongConfirm.btnCancel.onClick.AddListener(() =>
        {
            popupSongConfirm.gameObject.SetActive(false);
        });

        popupSongConfirm.btnRanking.onClick.AddListener(() =>
        {
            // With no connection only a notification is shown; otherwise the loading overlay stays
            // up until the ranking popup calls HandleAfterGet.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                notification.Show("エラー", "インターネット の 接続なし!");
            }
            else
            {
                loading.SetActive(true);
                popupRanking.CreateRankingOnline(songData.list[currentSelected].ID, HandleAfterGet);
            }
        });

        popupRanking.btnExit.onClick.AddListener(() =>
        {
            popupRanking.Disable();
        });

        view.btnSelected.onClick.AddListener(() =>
        {
            CheckToGoToPlay();
        });
    }

    /// <summary>
    /// Load lock status of every song
    /// </summary>
    private void LoadStatusLockSong()
    {
        for (int i = 0; i < songData.list.Count; i++)
        {
            // A stored value wins. With no stored key, the asset's isLock is the default, so an
            // asset-locked song with no pref reads 1 and stays locked. Any nonzero value means
            // locked.
            bool isLock = PlayerPrefs.GetInt(SongPref.isLock + songData.list[i].ID, songData.list[i].isLock ? 1 : 0) != 0;
            lstSongIsLock.Add(isLock);
        }
    }

    private void HandleAfterGet()
    {
        loading.SetActive(false);
    }

    /// <summary>
    /// Load highscore of every song
    /// </summary>
    private void LoadHighscore()
    {
        for (int i = 0; i < songData.list.Count; i++)
        {
            int score = PlayerPrefs.GetInt(SongPref.score + songData.list[i].ID, 0);
            lstHighScore.Add(score);
        }
    }

    public void GetHighScoreRankingOnline(int index)
    {
        // Requests the ranking for the song at this list index, using its ID; the reply goes to
        // GetDataRankingOnline.
        ServiceAPI.instance.GET("https://ranking.example/api/version/1.0.1", ServiceConfig.ACTION_GET_SONG_SCORE_RANKING + songData.list[index].ID, GetDataRankingOnline, null);
    }

    private void GetDataRankingOnline(string data)
    {
        ReceiveRankingData rankingData = JsonUtility.FromJson<ReceiveRankingData>(data);
        // The score is stored only when the reply holds a user ranking; the displayed value still
        // comes from lstHighScore.
        if (rankingData.data.user_ranking != null)
        {
            PlayerPrefs.SetInt("SONG_ID_" + rankingData.data.user_ranking.song_id, rankingData.data.user_ranking.score);
        }
        viewInfo.SetHighscore(lstHighScore[currentSelected].ToString());
    }

    private void LockScene()
    {
        view.img_lock_scene.gameObject.SetActive(true);
    }

    public void AddSongSelection(SongList songData)
    {
        for (int i = 0; i < songData.list.Count; i++)
        {
            CreateNewSongItem(i);
        }
    }

    private void AddClickButtonSongUI(SongUISelection SUIS)
    {
        // ID holds the item's list index, which is also its page number in the scroll snap.
        SUIS.btnClick.onClick.AddListener(() =>
        {
            scrollSnapRect.LerpToPage(SUIS.ID);
        });
    }

    /// <summary>
    /// Update preview of selected song
    /// </summary>
    /// <param name="indexSong"></param>
    private void UpdatePreview(int indexSong)
    {
        currentSelected = indexSong;

        // The background changes only if the song has a preview sprite; otherwise the previous one
        // stays.
        if (songData.list[currentSelected].sprBgPreview)
        {
            view.SetBackgroundPreview(songData.list[currentSelected].sprBgPreview);
        }

        if (lstSongIsLock[currentSelected])
        {
            view.SetSpriteButtonSelect(viewData.btn_lock);
            view.SetSpriteThumbStatus(viewInfoData.img_status_lock);
        }
        else
        {
            view.SetSpriteButtonSelect(viewData.btn_play);
            view.SetSpriteThumbStatus(viewInfoData.img_status_play);
        }

        viewInfo.SetSongName(songData.list[currentSelected].nameOfSong);
        viewInfo.SetSinger(songData.list[currentSelected].singer);
        viewInfo.Setlevel(songData.list[currentSelected].level);
        viewInfo.SetHighscore(lstHighScore[currentSelected].ToString());

        // Passes the new index to songFade.FadeSong for the preview audio.
        songFade.FadeSong(currentSelected);
    }

    private void CheckLockOrUnLock(int indexSong)
    {
        if (lstSongIsLock[indexSong])
        {
            lstSUIS[indexSong].Lock();
        }
        else
        {
            lstSUIS[indexSong].UnLock();
        }
    }

    private void CreateNewSongItem(int indexSong)
    {
        GameObject item = Instantiate(view.itemPrefab);
        // Passing false keeps the prefab's local position, rotation and scale under the container
        // instead of preserving its world placement.
        item.transform.SetParent(view.container.transform, false);

        SongUISelection songUI = item.GetComponent<SongUISelection>();
        songUI.avatar.sprite = songData.list[indexSong].sprThumb;
        songUI.ID = indexSong;
        songUI.icon_thumb_lock = viewData.icon_thumb_lock;
        songUI.icon_thumb_play = viewData.icon_thumb_play;
        songUI.isLock = lstSongIsLock[currentSelected];
        songUI.level = songData.list[indexSong].level;

        AddClickButtonSongUI(songUI);
        lstSUIS.Add(songUI);
        // Sets the item's look and its isLock from this song's own lock entry.
        CheckLockOrUnLock(indexSong);
    }

    /// <summary>
    /// Clears the lock flag, switches the select button and status to the play sprites, and unlocks
    /// the list item at indexSong.
    /// </summary>
    public void UnlockSong(int indexSong)
    {
        lstSongIsLock[indexSong] = false;

        if (lstSongIsLock[indexSong])
        {
            view.SetSpriteButtonSelect(viewData.btn_lock);
            view.SetSpriteThumbStatus(viewInfoData.img_status_lock);
        }
        else
        {
            view.SetSpriteButtonSelect(viewData.btn_play);
            view.SetSpriteThumbStatus(viewInfoData.img_status_play);
        }

        lstSUIS[indexSong].UnLock();
    }

    private void CheckToGoToPlay()
    {
        // A locked song starts a purchase by its IDPurchase. An unlocked one saves the list index
        // and opens the confirm popup, whose OK button leads to GoToSceneMainPlay.
        if (lstSongIsLock[currentSelected])
        {
            inAppPurchase.BuyProductID(songData.list[currentSelected].IDPurchase);
            Debug.Log("BUY");
        }
        else
        {
            songData.SaveSelected(currentSelected);
            popupSongConfirm.gameObject.SetActive(true);
            popupSongConfirm.SetSongName(songData.list[currentSelected].nameOfSong);
            popupSongConfirm.SetSinger(songData.list[currentSelected].singer);
            popupSongConfirm.Setlevel(songData.list[currentSelected].level);
        }
    }

    private void OnBack()
    {
        SceneController.Instance.SetNextState(NextSceneState.Back);
        // Marks the transition as backward, then loads the AdsGame scene additively, passing this
        // scene's name.
        SceneController.Instance.LoadSceneAdditive("AdsGame", SceneName.SCENE_SONG_SELECTION);
        songFade.UnloadAllSong();
    }

    private void GoToSceneMainPlay()
    {
        // GetInt returns 0 for a missing key, so the first confirmed play sets the flag and goes
        // to the tutorial once; later plays move forward to the next scene.
        if (PlayerPrefs.GetInt("FirstGame") == 0)
        {
            PlayerPrefs.SetInt("FirstGame", 1);
            SceneController.Instance.GoToScene(SceneName.TUTORIAL);
            songFade.UnloadAllSong();
            return;
        }

        SceneController.Instance.SetNextState(NextSceneState.Forward);
        SceneController.Instance.GoNextScene();
        songFade.UnloadAllSong();
    }

    private bool IsNoInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return true;
        }
        return false;
    }
}
