/*
 * Spawns the notes of the current song's design as its audio plays. Awake parses the design
 * TextAsset into a list of Note. While GameSetup reports playing, each Update compares the head of
 * that list with audio.time and spawns at most one note, removing it so the next frame looks at
 * the following one. Tap notes are taken from the pool and placed on a circle; hold notes switch
 * on a prebuilt TapSystem for their string.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayNoteSong : MonoBehaviour
{
    public List<Transform> listRadius;

    private List<Note> listNote;

    public List<TapSystem> specialTaps;

    public AudioSource audio;

    public bool isDelay;

    public int totalNote;

    private void Awake()
    {
        Song song = GameSetup.Instance.GetCurrentSong();
        string jsonDesign = song.design.ToString();
        Debug.Log(song.nameOfSong);
        Debug.Log(song.design.name);

        // listNote is consumed as notes spawn, so totalNote keeps the count taken here.
        listNote = JsonHelper.ListFromJson<Note>(jsonDesign);
        totalNote = listNote.Count;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!GameSetup.Instance.isPlaying)
            return;

        // Both sides are truncated to whole seconds: a 120.7 s clip ends the game once audio.time
        // reaches 120.0.
        if ((int)audio.time == (int)audio.clip.length)
        {
            GameSetup.Instance.GameOver();
            return;
        }

        PlayNote(listNote);
    }

    /// <summary>
    /// Play note follow screen time
    /// </summary>
    /// <param name="notes"></param>
    private void PlayNote(List<Note> notes)
    {
        if (notes.Count == 0)
            return;

        // Only notes[0] is checked, so the list must be in time order. isDelay spawns taps 0.8 s
        // and holds 1.2 s early; for example, a tap at 10 s appears at 9.2 s.
        if (!notes[0].isHold)
        {
            float time = 0;
            if (isDelay)
            {
                time = notes[0].time - 0.8f;
            }
            else
            {
                time = notes[0].time;
            }

            if (audio.time >= time)
            {
                CreateRandomNote(notes[0]);
                notes.RemoveAt(0);
            }
        }
        else
        {
            float time = 0;

            if (isDelay)
            {
                time = notes[0].time - 1.2f;
            }
            else
            {
                time = notes[0].time;
            }

            if (audio.time >= time)
            {
                CreateHoldNote(notes[0]);
                notes.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Create hold note
    /// </summary>
    /// <param name="note"></param>
    private void CreateHoldNote(Note note)
    {
        // An already active hold for this string is only logged; it is activated again regardless.
        if (specialTaps[note.stringIndex].gameObject.activeSelf)
        {
            Debug.Log("conflict at : " + note.time);
        }

        specialTaps[note.stringIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// Create random note at circle
    /// </summary>
    /// <param name="note"></param>
    private void CreateRandomNote(Note note)
    {
        Vector2 randomPosition = GetPositionInCircle(note);

        GameObject noteObject = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.Note);
        noteObject.transform.position = randomPosition;
    }

    /// <summary>
    /// Get id radius
    /// </summary>
    /// <returns></returns>
    private int GetRandomRadius()
    {
        if (listRadius == null || listRadius.Count == 0)
        {
            return 0;
        }

        int id = Random.Range(0, listRadius.Count);
        return id;
    }

    /// <summary>
    /// Get position point random in circle
    /// </summary>
    /// <param name="note"></param>
    /// <returns></returns>
    private Vector2 GetPositionInCircle(Note note)
    {
        // Each anglePart step is 22.5 degrees clockwise from the top: part 0 is at 90 degrees, and
        // part 4 is at 0 degrees, where a radius of 3 gives (3, 0). The radius is the x position
        // of the string's transform.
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
