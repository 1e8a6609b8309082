/*
 * Modal popup with a title, a text and one or two buttons. Show with two strings shows only the
 * Yes button. The four-argument Show shows both buttons and runs the matching callback before
 * hiding. Hide clears the listeners on both buttons, so each Show starts with a clean set as long
 * as the previous popup was closed through Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message : MonoBehaviour {

    [Header("Popup")]
    public Text title;
    public Text content;
    public GameObject popup;
    public Button btnYes;
    public Button btnNo;

    public void Show(string title, string content) {
        this.gameObject.SetActive(true);
        popup.gameObject.SetActive(true);
        this.title.text = title;
        this.content.text = content;
        OneButton();
        btnYes.onClick.AddListener(() => {
            Hide();
        });
    }

    public void Show(string title, string content, System.Action callbackOK, System.Action callbackCancel){
        this.gameObject.SetActive(true);
        popup.gameObject.SetActive(true);
        this.title.text = title;
        this.content.text = content;
        TwoButton();
        btnYes.onClick.AddListener(() => {
            if(callbackOK != null){
                callbackOK();
            }      
            Hide();
        });
        btnNo.onClick.AddListener(() => {
             if(callbackCancel != null){
                callbackCancel();
            }       
             Hide();
        });
    }

    public void Hide(){
        btnYes.onClick.RemoveAllListeners();
        btnNo.onClick.RemoveAllListeners();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds an extra Yes listener that only deactivates the object. Listeners run in the order they
    /// were added, so the listener Show adds next then calls Hide, which clears both.
    /// </summary>
    void OneButton(){
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(false);
        btnYes.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });
    }

    void TwoButton(){
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
    }

}
