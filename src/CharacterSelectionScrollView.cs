/*
 * Runs the character picker on a plain ScrollRect. Each CharacterData entry becomes a
 * CharacterUISelection item; clicking one moves the highlight and refreshes the preview and the
 * lock ring. The select button goes on only for unlocked characters. The chosen index lives in the
 * static currentSelected, so it survives scene changes and is highlighted again in Awake. The back
 * button fades the voice out before leaving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionScrollView : MonoBehaviour {
    public CharacterData charData;
    public CharacterSelectionView view;
    public CharacterVoiceController voiceController;
    public ScrollRect scrollRect;
    /// <summary>
    /// Static so the pick outlives this scene; it must stay below the character count, or the
    /// indexing in Awake and Start throws.
    /// </summary>
    public static int currentSelected = 0;

    /// <summary>
    /// The index held before the latest click; comparing it with currentSelected lets repeat clicks
    /// on the same item be skipped.
    /// </summary>
    private int prevSelected;
    private List<Character> lstCharacter = new List<Character>();
    private List<CharacterUISelection> lstCUIS = new List<CharacterUISelection>();

    void Awake()
    {
        AddCharacterSelection(charData);
        lstCUIS[currentSelected].Selected();
        view.btnSelected.onClick.AddListener(() =>
        {
            CheckToGoToPlay();
        });
        view.btnBack.onClick.AddListener(() => {
            voiceController.FadeAudioOut(0.4f, OnBack);
        });
    }

    void Start()
    {
        UpdatePreview(currentSelected);
        // Jumps to the right end when the pick lies past the middle; with 7 characters 7 / 2 is 3,
        // so index 4 scrolls to 1, while index 3 leaves the scroll as it is.
        if (currentSelected > charData.list.Count / 2)
        {
            scrollRect.horizontalNormalizedPosition = 1;
        }
    }

    public void AddCharacterSelection(CharacterData CharData)
    {
        for (int i = 0; i < CharData.list.Count; i++)
        {
            CreateNewCharacterItem(i);
        }
    }

    private void AddClickButtonCharacterUI(CharacterUISelection CUIS)
    {
        CUIS.btnClick.onClick.AddListener(() =>
        {
            ChangeCUIS(CUIS);
            // Clicking the item that is already selected still runs ChangeCUIS, but skips the
            // preview, the lock ring and the sound.
            if (prevSelected != currentSelected)
            {
                UpdatePreview(CUIS.charID);
                RingLock(CUIS);
                AudioManager.Instance.PlayAudio(AudioName.CharacterSelect);
            }
        });
    }

    private void ChangeCUIS(CharacterUISelection CUIS)
    {
        // The old item is unselected before the new one is selected, so when both are the same
        // item it ends up selected.
        prevSelected = currentSelected;
        lstCUIS[prevSelected].UnSelect();
        currentSelected = CUIS.charID;
        lstCUIS[currentSelected].Selected();
    }

    private void RingLock(CharacterUISelection CUIS)
    {
        if (CUIS.isLock)
        {
            view.animBtnSelected.SetBool("Ring", true);
        }
        else
        {
            view.animBtnSelected.SetBool("Ring", false);
        }
    }

    private void UpdatePreview(int indexChar)
    {
        view.SetCharacterPreview(charData.list[indexChar].previewChar);
        view.SetColorBGPreview(charData.list[indexChar].colorFavorite);
        view.SetInfoPreview(charData.list[indexChar].previewInfo);
        if (charData.list[indexChar].isLock)
        {
            view.SetSpriteButtonSelect(view.sprUnlock);
        }
        else
        {
            view.SetSpriteButtonSelect(view.sprBuy);
        }
    }

    private void CheckLockOrUnLock(int indexChar)
    {
        if (charData.list[indexChar].isLock)
        {
            lstCUIS[indexChar].Lock();
        }
        else
        {
            lstCUIS[indexChar].UnLock();
        }
    }

    private void CreateNewCharacterItem(int indexChar)
    {
        GameObject obj = GameObject.Instantiate(view.itemPrefab);
        obj.transform.SetParent(view.container.transform, false);
        CharacterUISelection CUIS = obj.GetComponent<CharacterUISelection>();

        CUIS.avatar.sprite = charData.list[indexChar].avatarOff;
        CUIS.charID = indexChar;
        CUIS.avatarOn = charData.list[indexChar].avatarOn;
        CUIS.avatarOff = charData.list[indexChar].avatarOff;
        // The lock flag is copied onto the item here; RingLock uses this copy, while
        // CheckToGoToPlay reads charData.
        CUIS.isLock = charData.list[indexChar].isLock;
        CUIS.colorFavorite = charData.list[indexChar].colorFavorite;
        
        AddClickButtonCharacterUI(CUIS);
        lstCUIS.Add(CUIS);
        CheckLockOrUnLock(indexChar);
    }

    private void CheckToGoToPlay()
    {
        if (charData.list[currentSelected].isLock)
        {
            Debug.Log("BUY");
        }
        else
        {
            view.lockScreen.SetActive(true);
            // The lockScreen goes up before the callback is handed to AudioManager, and the scene
            // advances only from that callback.
            AudioManager.Instance.OnEndAudio(AudioName.CharacterSelect, GoToSceneSongSelection);
        }
    }

    private void GoToSceneSongSelection()
    {
        SceneController.Instance.SetNextState(NextSceneState.Forward);
        SceneController.Instance.GoNextScene();
    }

    private void OnBack()
    {
        SceneController.Instance.SetNextState(NextSceneState.Back);
        SceneController.Instance.LoadSceneAdditive("AdsGame", SceneName.SCENE_SONG_SELECTION);
    }
}
