/*
 * Result screen shown after a song. On enable it fills in the character art, song title, singer,
 * difficulty stars and judgement counts from GameSetup, saves the score locally and wires up its
 * buttons. It also needs the player's earlier online name and score. These are fetched through
 * ServiceAPI in Start, in Update while no fetch has succeeded or is running, or when the
 * input-ranking button is pressed. The fetch callback decides whether the new score may be
 * submitted. Submitting posts a RankingDataOnline and reloads the ranking popup. OnDisable dims
 * the stars and removes the listeners that OnEnable and its helpers added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FinishPanelUI : MonoBehaviour
{
	public Image characterImage;
	public Text songName;
	public Text singerName;
	public List<Image> difficultLists;
	public Text perfectText, goodText, badText, missText, scoreText;
	public Button btnOk;
	public CharacterData characterData;
	private Song selectedSong;
	private CharacterViewData charView;
	public CharacterVoiceResult charVoiceResult;
	public PopupRanking popupRanking;
	public InputUserNameRanking inputUserNameRanking;
	public Message notification;

	[Header ("Button")]
	public Button btnRanking;

	public Button btnInputRanking;

	[Space]
	public GameObject loading;
	public ReceiveAfterPostRankingData receiveAfterPostRankingData;

	[Space]
	static public string nameInput = string.Empty;

	bool isSaveScore = false;

	[Header ("Fireworks")]
	public Button btnFireworks;
	public GameObject newhighScore;
	public GameObject fireworks1;
	public GameObject fireworks2;
	public GameObject fireworks3;

	private void Awake ()
	{
		nameInput = string.Empty;
		// Added once in Awake, outside the OnEnable/OnDisable cycle, so the cleanup in OnDisable
		// leaves it in place. GoToSceneSongSelection is handed to the character voice's 0.7-second
		// fade-out.
		btnOk.onClick.AddListener (() => {
			charVoiceResult.FadeAudioOut (0.7f, GoToSceneSongSelection);

		});
	}

	/// <summary>
	/// The first Start runs after the first OnEnable, which is where selectedSong is set before its
	/// ID is used here.
	/// </summary>
	private void Start ()
	{
      
		if (IsNoInternetConnection ()) {
			
		} else {
			ServiceAPI.instance.GET ("https://api.rhythm-game.example/api/version/1.0.1",
			ServiceConfig.ACTION_GET_USER_INFO + selectedSong.ID,
			OnOffButtonInputRanking,
			null);

			loading.SetActive (true);
			isLoadingScore = true;
		}
	}

	/// <summary>
	/// Fetch state. isLoadingScore marks a request as sent, so Update does not send a new one every
	/// frame. isGetScoreSuccessful stops further fetches once a response has been handled.
	/// </summary>
	string userPrevName;
	int userPrevScore;
	bool isGetScoreSuccessful = false;
	bool isLoadingScore = false;

	void OnEnable ()
	{
		SongList songList = Resources.Load ("Datas/Songs") as SongList;

		// currentSelected is the index of the chosen character. PostNewScore also sends it as
		// character_id.
		charView = characterData.list [CharacterSelectionScrollView.currentSelected];
		selectedSong = GameSetup.Instance.GetCurrentSong ();

		AddCharacterImage (charView);
		AddSongName (selectedSong.nameOfSong);
		AddSingerName (selectedSong.singer);
		SetDifficultUI (selectedSong.level);
		ShowResult ();

		HighScore.SaveScore (selectedSong.nameOfSong, GameSetup.Instance.GetScore ());

		InitButtonPopupRanking ();
		InitButtonPanelInputUserNameRanking ();

		SaveScoreOffline ();

		btnRanking.onClick.AddListener (() => {
			if (IsNoInternetConnection ()) {
				notification.Show ("エラー" , "インターネット の 接続なし!");
			}else{
				loading.SetActive (true);

				popupRanking.CreateRankingOnline (this.selectedSong.ID , HandleAfterGet);
			}
		});

		btnInputRanking.onClick.AddListener (() => {
			if (IsNoInternetConnection ()) {
				notification.Show ("エラー" , "インターネット の 接続なし!");
			}else{
				
				// If an earlier fetch already succeeded, the cached name opens the panel at once.
				// Otherwise the fetch is sent with SetFullInputName, which opens the panel itself
				// when the score qualifies.
				if (isGetScoreSuccessful == true) {
					inputUserNameRanking.Enable ();
					inputUserNameRanking.SetInputName (userPrevName);
				}else{
					ServiceAPI.instance.GET ("https://api.rhythm-game.example/api/version/1.0.1",
					ServiceConfig.ACTION_GET_USER_INFO + selectedSong.ID,
					SetFullInputName,
					null);
					loading.SetActive (true);
					isLoadingScore = true;
				}
			}
		});

		btnFireworks.onClick.AddListener (() => {
			OffFireworks ();
		});
	}

	void Update() 
	{
		if (IsNoInternetConnection () == false && isGetScoreSuccessful == false && isLoadingScore == false) {
			ServiceAPI.instance.GET ("https://api.rhythm-game.example/api/version/1.0.1",
				ServiceConfig.ACTION_GET_USER_INFO + selectedSong.ID,
				OnOffButtonInputRanking,
				null);
			isLoadingScore = true;
			Debug.Log ("Get Score In 'Update' ");
		}

	}

	/// <summary>
	/// Turns submission off only when the current score is lower than the stored one. An equal or
	/// higher score leaves the button as it was. The response JSON must contain a data object with
	/// name and score.
	/// </summary>
	void OnOffButtonInputRanking(string data)
	{
		ReceiveUserInfo userInfo = JsonUtility.FromJson<ReceiveUserInfo> (data);

		userPrevName = userInfo.data.name;
		userPrevScore = userInfo.data.score;

		if (GameSetup.Instance.GetScore () < userPrevScore) {
			btnInputRanking.interactable = false;
		}

		loading.SetActive (false);
		isGetScoreSuccessful = true;
	}

	void SetFullInputName(string data)
	{
		ReceiveUserInfo userInfo = JsonUtility.FromJson<ReceiveUserInfo> (data);

		userPrevName = userInfo.data.name;
		userPrevScore = userInfo.data.score;


		// A tie counts as allowed here, matching the strict lower-than check in
		// OnOffButtonInputRanking.
		if (GameSetup.Instance.GetScore () >= userPrevScore) {
			btnInputRanking.interactable = true;

			inputUserNameRanking.Enable ();
			inputUserNameRanking.SetInputName (userPrevName);
		}else{
			btnInputRanking.interactable = false;
		}

		loading.SetActive (false);
		isGetScoreSuccessful = true;
	}

	void HandleAfterGet()
	{
		loading.SetActive (false);
	}

	/// <summary>
	/// The local best is kept in PlayerPrefs under SongPref.score plus the song ID, with 0 if no
	/// entry exists. Only a strictly higher score overwrites it and starts the fireworks. Example:
	/// with 900 stored, a new 900 changes nothing, while 901 is saved and celebrated.
	/// </summary>
	void SaveScoreOffline()
	{
		int score = PlayerPrefs.GetInt (SongPref.score + selectedSong.ID, 0);

		if (GameSetup.Instance.GetScore () > score) {
			
       		PlayerPrefs.SetInt (SongPref.score + selectedSong.ID, GameSetup.Instance.GetScore ());

			OnFireworks ();
		}
	}

	bool IsNoInternetConnection()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return true;
		}
		return false;
	}

	void InitButtonPopupRanking ()
	{
		popupRanking.btnExit.onClick.AddListener (() => {
			popupRanking.Disable();
		});
	}

	void InitButtonPanelInputUserNameRanking ()
	{
		inputUserNameRanking.btnCancel.onClick.AddListener (() => {
			inputUserNameRanking.Disable ();
		});

		// Checks run in a fixed order: connection, then an empty name, then invalid characters.
		// Only input that passes all three is posted.
		inputUserNameRanking.btnOk.onClick.AddListener (() => {
			if (IsNoInternetConnection ()) {
				notification.Show ("エラー" , "インターネット の 接続なし!");
			} else {
				if (inputUserNameRanking.IsNullOrWhiteSpace ()) {
					inputUserNameRanking.ShowMessage ("ユーザー名は必須です");
				} else if (inputUserNameRanking.IsValidCharacter () == false) {
					inputUserNameRanking.ShowMessage ("ユーザー名は特殊文字が使って出来ません");
				} else {
					PostNewScore ();
				}
			}
		});
	}

	/// <summary>
	/// After sending, the name panel closes and the input button is disabled so this result cannot
	/// be posted again from this screen. The loading overlay stays up until HandleAfterPost runs.
	/// </summary>
	void PostNewScore()
	{
		RankingDataOnline newRankingData = new RankingDataOnline ();

		newRankingData.name = inputUserNameRanking.GetText ();
		newRankingData.score = GameSetup.Instance.GetScore ();
		newRankingData.song_id = selectedSong.ID;
		newRankingData.character_id = CharacterSelectionScrollView.currentSelected;

		ServiceAPI.instance.POST ("https://api.rhythm-game.example/api/version/1.0.1",
			ServiceConfig.ACTION_POST_RANKING,
			newRankingData.GetWWWForm (),
			HandleAfterPost
		);

		loading.SetActive (true);

		nameInput = inputUserNameRanking.GetText ();

		inputUserNameRanking.Disable ();
		btnInputRanking.interactable = false;

	}
		
	/// <summary>
	/// Keeps the server reply and rebuilds the online ranking so the new entry appears.
	/// </summary>
	void HandleAfterPost(string content)
	{
		receiveAfterPostRankingData = JsonUtility.FromJson <ReceiveAfterPostRankingData> (content);

		isSaveScore = true;

		popupRanking.CreateRankingOnline (this.selectedSong.ID , null);
		loading.SetActive (false);
	}

	void ShowResult ()
	{
		perfectText.text = "" + GameSetup.Instance.perfect;
		goodText.text = "" + GameSetup.Instance.good;
		badText.text = "" + GameSetup.Instance.bad;
		missText.text = "" + GameSetup.Instance.miss;
		scoreText.text = "" + GameSetup.Instance.GetScore ();
	}

	void AddCharacterImage (CharacterViewData data)
	{
		characterImage.sprite = data.result;
	}

	void AddSongName (string name)
	{
		songName.text = name;
	}

	void AddSingerName (string name)
	{
		singerName.text = "歌唱 : " + name;
	}

	/// <summary>
	/// Makes the first difficult stars fully opaque. Example: level 3 lights indexes 0 to 2.
	/// OnDisable puts every star back to half alpha.
	/// </summary>
	void SetDifficultUI (int difficult)
	{
		for (int i = 0; i < difficult; i++) {
			difficultLists [i].color = new Color (1f, 1f, 1f, 1f);
		}
	}

	void OnDisable ()
	{
		for (int i = 0; i < difficultLists.Count; i++) {
			difficultLists [i].color = new Color (1f, 1f, 1f, 0.5f);
		}

		// OnEnable adds these listeners again, so each click runs its handler once.
		btnRanking.onClick.RemoveAllListeners ();
		btnInputRanking.onClick.RemoveAllListeners ();
		btnFireworks.onClick.RemoveAllListeners ();
		popupRanking.btnExit.onClick.RemoveAllListeners ();
		inputUserNameRanking.btnCancel.onClick.RemoveAllListeners ();
		inputUserNameRanking.btnOk.onClick.RemoveAllListeners ();
	}

	void GoToSceneSongSelection ()
	{
		SceneController.Instance.SetNextState (NextSceneState.Back);
		SceneController.Instance.LoadSceneAdditive ("AdsGame", SceneName.SCENE_SONG_SELECTION);
	}

	/// <summary>
	/// The fireworks hide themselves 15 seconds of scaled time after OnFireworks, unless the
	/// fireworks button hides them sooner.
	/// </summary>
	IEnumerator IECountdownFireworks ()
	{
		yield return new WaitForSeconds (15f);

		OffFireworks ();
	}
        


	void OffFireworks ()
	{
		newhighScore.SetActive (false);
		fireworks2.SetActive (false);
		fireworks3.SetActive (false);
		fireworks1.SetActive (false);
	}

	void OnFireworks ()
	{
		newhighScore.SetActive (true);
		fireworks2.SetActive (true);
		fireworks3.SetActive (true);
		fireworks1.SetActive (true);

		StartCoroutine (IECountdownFireworks ());
	}
}
