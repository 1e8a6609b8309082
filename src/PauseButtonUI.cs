/*
 * Pausing turns off the input-detection object, shows the given popup and pauses the game through
 * GameSetup.
 */
using UnityEngine.UI;
using UnityEngine;

public class PauseButtonUI : MonoBehaviour
{	
	public GameObject inputDetect;
	public int clickCount = 0;
	float lastTimeClick;

	

	public void ClickPause(GameObject pausePopup)
	{	
		inputDetect.SetActive(false);
		pausePopup.SetActive(true);
		GameSetup.Instance.PauseGame();
		
	}
	
	
}
