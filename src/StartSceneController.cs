/*
 * Wires the title screen buttons in Start. The start button shows the lock overlay and asks
 * AudioManager to play the character-select audio, passing GoToSceneCharaterSelection as the end
 * callback that moves forward to the next scene. The exit button opens a confirm popup whose OK
 * quits the application and whose Cancel hides it. The info button opens the tutorial scene, and
 * the tutorial's OK button hides the tutorial panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class StartSceneController : MonoBehaviour
{
    [Header("Button")]
    public Button btn_start;
    public Button btn_info;

    [Header("Popup Exit Confirm")]
    public Button btn_open_popup_exit_confirm;
    public Button btn_cancel;
    public Button btn_ok;

    [Header("GameObject")]
    public GameObject lockScene;

    public GameObject popupExitConfirm;

    [Header("Toturial")]
    public GameObject toturial;
    public Button btn_ok_toturial;

    private void Start()
    {
        btn_start.onClick.AddListener(() =>
        {
            lockScene.SetActive(true);
            AudioManager.Instance.OnEndAudio(AudioName.CharacterSelect, GoToSceneCharaterSelection);
        });

        btn_ok.onClick.AddListener(() =>
        {
            Application.Quit();
        });

        btn_cancel.onClick.AddListener(() =>
        {
            popupExitConfirm.SetActive(false);
        });

        btn_info.onClick.AddListener(() =>
        {
            SceneController.Instance.GoToScene(SceneName.TUTORIAL);
        });

        btn_ok_toturial.onClick.AddListener(() =>
        {
            toturial.SetActive(false);
        });

        btn_open_popup_exit_confirm.onClick.AddListener(() =>
        {
            popupExitConfirm.SetActive(true);
        });

        AdRequest adsRequest = RequestAds.Instance.adsRequest;
    }

    private void GoToSceneCharaterSelection()
    {
        // The direction is set before GoNextScene, as in the other forward transitions.
        SceneController.Instance.SetNextState(NextSceneState.Forward);
        SceneController.Instance.GoNextScene();
    }
}
