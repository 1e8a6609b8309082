/*
 * Runs a scripted three-note tutorial on its own clock. Awake builds the notes and starts a 5 s
 * timer that calls StartTutorial, which can also be called earlier and cancels the timer. While
 * the tutorial is started and not paused, Update advances timeGame and spawns the head note when
 * its time is near. DelayToTutorial then shows a pointer over the note and stops the clock, and a
 * TapEvent from EventManager restarts it through ResumeTutorial. When a TapEvent arrives with no
 * notes left, the next button appears, and PlayNextScene leaves the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Carries no data; raising it is the signal that resumes the tutorial.
/// </summary>
public class TapEvent : GEvent
{

}

public class Tutorial : MonoBehaviour
{
    public List<Transform> listRadius;

    public List<TapSystem> specialTaps;

    public List<Note> tutorialNotes;

    public InputDetect inputDetect;

    public GameObject stopScenelayout;

    /// <summary>
    /// Tutorial clock in seconds, advanced only while the tutorial runs.
    /// </summary>
    public float timeGame;

    public GameObject pointIcon;

    public GameObject blackScene;

    public GameObject nextbutton;

    public GameObject circles;

    private bool isStartTutorial;

    private bool isPaused;

    private void Awake()
    {
        CreateNoteTutorial();
        // Started by name so StartTutorial can stop it with StopCoroutine by the same name.
        StartCoroutine("DelayToTurnOffBlackScene");
    }

    private void Start()
    {
        EventManager.Instance.AddListener<TapEvent>(ResumeTutorial);
    }

    /// <summary>
    /// On resume tutorial
    /// </summary>
    /// <param name="_event"></param>
    public void ResumeTutorial(TapEvent _event)
    {
        isStartTutorial = true;
        if (tutorialNotes.Count == 0)
        {
            pointIcon.SetActive(false);
            isStartTutorial = false;
            nextbutton.SetActive(true);
        }
    }

    private void CreateNoteTutorial()
    {
        // Int literals pick the anglePart constructor. String 1 at 3 s is in part 6, which
        // GetPositionInCircle places at -45 degrees, and string 2 at 5 s is in part 10, at -135
        // degrees. The third is a hold on string 3 at 7 s.
        tutorialNotes.Add(new Note(1, 3, 6, isHold: false));
        tutorialNotes.Add(new Note(2, 5, 10, isHold: false));
        tutorialNotes.Add(new Note(3, 7, 1, true));
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus or pausing the app stops timeGame from advancing.
        isPaused = !hasFocus;
        Debug.Log("hasFocus " + hasFocus);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
        Debug.Log("pauseStatus " + pauseStatus);
    }

    // Update is called once per frame
    private void Update()
    {
        if (!isPaused)
        {
            if (!isStartTutorial)
                return;
            timeGame += Time.deltaTime;

            PlayNote(tutorialNotes);

            // Once a TapEvent restarts the clock, this hides the pointer and stop layout shown by
            // DelayToTutorial, provided timeScale is 1.
            if (Time.timeScale == 1)
            {
                pointIcon.SetActive(false);
                stopScenelayout.SetActive(false);
            }
        }
    }

    private System.Collections.IEnumerator DelayToTurnOffBlackScene()
    {
        yield return new WaitForSeconds(5);
        StartTutorial();
    }

    public void StartTutorial()
    {
        StopCoroutine("DelayToTurnOffBlackScene");
        blackScene.GetComponent<Animator>().CrossFade("OffBlackScene", 0);
        isStartTutorial = true;
        circles.SetActive(true);
    }

    public void PlayNextScene()
    {
        // A sceneID of 0 sends the player to the start scene; any other value moves forward to the
        // next scene.
        if (SceneController.Instance.sceneID == 0)
        {
            SceneController.Instance.GoToScene(SceneName.SCENE_START);
        }
        else
        {
            SceneController.Instance.SetNextState(NextSceneState.Forward);
            SceneController.Instance.GoNextScene();
        }
    }

    private void PlayNote(List<Note> notes)
    {
        if (notes.Count == 0)
            return;

        if (!notes[0].isHold)
        {
            // Taps spawn 0.8 s and holds 1.2 s before their time, so the first note, at 3 s,
            // appears when timeGame reaches 2.2.
            float time = notes[0].time - 0.8f;

            if (timeGame >= time)
            {
                Debug.Log(string.Empty + notes.Count + " at : " + timeGame);
                GameObject tutorialPoint = CreateRandomNote(notes[0]);
                notes.RemoveAt(0);
                StartCoroutine(DelayToTutorial(1, tutorialPoint.transform.position));
            }
        }
        else
        {
            float time = notes[0].time - 1.2f;

            if (timeGame >= time)
            {
                Debug.Log(string.Empty + notes.Count);
                GameObject tutorialPoint = CreateHoldNote(notes[0]);
                notes.RemoveAt(0);
                StartCoroutine(DelayToTutorial(1.2f, tutorialPoint.transform.position));
            }
        }
    }

    private System.Collections.IEnumerator DelayToTutorial(float delayTime, Vector3 position)
    {
        inputDetect.enabled = false;
        yield return new WaitForSeconds(delayTime);
        pointIcon.SetActive(true);
        pointIcon.transform.position = position + new Vector3(0, 2, 0);
        stopScenelayout.SetActive(true);
        inputDetect.enabled = true;
        // Input is off during the delay and back on once the pointer is shown. The clock keeps
        // running through the delay, so the first note stops the tutorial at about timeGame 3.2
        // until the next TapEvent.
        isStartTutorial = false;
    }

    private GameObject CreateHoldNote(Note note)
    {
        if (specialTaps[note.stringIndex].gameObject.activeSelf)
        {
            Debug.Log("conflict at : " + note.time);
        }

        specialTaps[note.stringIndex].gameObject.SetActive(true);
        return specialTaps[note.stringIndex].gameObject;
    }

    private GameObject CreateRandomNote(Note note)
    {
        Vector2 randomPosition = GetPositionInCircle(note);

        GameObject noteObject = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.Note);
        // Requires the pooled note to have a child at index 1 with a TapSystem; otherwise GetChild
        // throws.
        noteObject.transform.GetChild(1).GetComponent<TapSystem>().isTutorial = true;
        noteObject.transform.position = randomPosition;

        return noteObject;
    }

    private int GetRandomRadius()
    {
        if (listRadius == null || listRadius.Count == 0)
        {
            return 0;
        }

        int id = Random.Range(0, listRadius.Count);
        return id;
    }

    private Vector2 GetPositionInCircle(Note note)
    {
        float angle = -22.5f * note.anglePart + 90f;
        float radius = listRadius[note.stringIndex].transform.position.x;
        float x = radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float y = radius * Mathf.Sin(angle * Mathf.Deg2Rad);

        return new Vector2(x, y);
    }

    // this position : ( R * Cos(Angle) , R * Sin(Angle) )
    private float GetPositionInCirlceFromAngle(float radius, float angle)
    {
        return Mathf.Cos(angle * Mathf.Deg2Rad) * radius;
    }

    private int GetPossiblePosition(int radiusID)
    {
        return 16;
    }
}
