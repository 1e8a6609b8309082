/*
 * Builds one item per CharacterData entry inside a ScrollSnapRect, keeps the preview panel in step
 * with the snapped page, and opens song selection when an unlocked character is chosen. Awake
 * creates the items, registers UpdatePreview as the end-drag callback and shows page 0. Clicking
 * an item lerps to its page. Items are created in data order, so lstCUIS[i] and charData.list[i]
 * describe the same character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionScrollSnapRect : MonoBehaviour {
    public CharacterData charData;
    public CharacterSelectionView view;
    public ScrollSnapRect scrollSnapRect;
    public CharacterVoiceController voiceController;

    public TextAsset characterInfo;
    private List<Character> lstCharacter = new List<Character>();
    private List<CharacterUISelection> lstCUIS = new List<CharacterUISelection>();

    void Awake()
    {
        Debug.Log("GO");
        AddCharacterSelection(charData);
        scrollSnapRect.SetOnActionEndDrag(UpdatePreview);
        // Assumes at least one character; with an empty list this index throws.
        UpdatePreview(0);
        view.btnSelected.onClick.AddListener(() =>
        {
            CheckToGoToPlay();
        });
    }

    private void LoadInfoCharacter()
    {
        string json = fixJson(characterInfo.text);
        lstCharacter = JsonHelper.ListFromJson<Character>(json);
    }

    private string fixJson(string value)
    {
        // Wraps the raw text in an object with a list array so JsonHelper can read it; for example
        // {"a":1},{"a":2} becomes {"list":[{"a":1},{"a":2}]}.
        value = "{\"list\":[" + value + "]}";
        return value;
    }

    public void AddCharacterSelection(CharacterData CharData)
    {
        for (int i = 0; i < CharData.list.Count;i++) {           
            CreateNewCharacterItem(i);
        }
    }

    private void AddClickButtonCharacterUI(CharacterUISelection CUIS)
    {
        CUIS.btnClick.onClick.AddListener(() =>
        {
            scrollSnapRect.LerpToPage(CUIS.charID);
        });
    }

    private void UpdatePreview(int indexChar)
    {
        view.SetCharacterPreview(charData.list[indexChar].previewChar);
        view.SetColorBGPreview(charData.list[indexChar].colorFavorite);
        view.SetInfoPreview(charData.list[indexChar].previewInfo);
        CheckLockOrUnLock(indexChar);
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
        // Passing worldPositionStays as false keeps the prefab's local layout values under the
        // container.
        obj.transform.SetParent(view.container.transform, false);
        // The avatar Image is expected two levels down, under the first child of the item's first
        // child.
        obj.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = charData.list[indexChar].avatarOn;
        CharacterUISelection CUIS = obj.GetComponent<CharacterUISelection>();
        CUIS.charID = indexChar;
        AddClickButtonCharacterUI(CUIS);
        lstCUIS.Add(CUIS);
        CheckLockOrUnLock(indexChar);
    }

    private void CheckToGoToPlay()
    {
        // The snapped page indexes both charData.list and voiceController.characterAudio, so
        // characterAudio needs an entry for every character; a locked choice only logs.
        if (charData.list[scrollSnapRect._currentPage].isLock)
        {
            Debug.Log("BUY");
        }
        else
        {
            // The lockScreen goes up first, the choice is stored in the static field that
            // CharacterSelectionScrollView reads, and the scene switch waits until the choice clip
            // has finished playing.
            view.lockScreen.SetActive(true);
            CharacterSelectionScrollView.currentSelected = scrollSnapRect._currentPage;
            voiceController.OnEndAudio(voiceController.characterAudio[scrollSnapRect._currentPage].clipChoice, GoToSceneSongSelection);
        }
    }

    private void GoToSceneSongSelection()
    {
        SceneController.Instance.GoToScene(SceneName.SCENE_SONG_SELECTION);
    }


}
