using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel where the player types the name sent with a ranking score. A name is letters of any
/// script and digits only.
/// </summary>
public class InputUserNameRanking : MonoBehaviour
{
    public Button btnOk;
    public Button btnCancel;
    public InputField inputName;
    public Text txtMessage;

    public void Enable()
    {
        txtMessage.text = string.Empty;
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void SetInputName(string name)
    {
        inputName.text = name;
    }

    public string GetText()
    {
        return inputName.text;
    }

    public bool IsNullOrWhiteSpace()
    {
        return string.IsNullOrWhiteSpace(inputName.text);
    }

    public bool IsValidCharacter()
    {
        return inputName.text.All(char.IsLetterOrDigit);
    }

    public void ShowMessage(string text)
    {
        txtMessage.text = text;
    }
}
