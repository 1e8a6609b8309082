/*
 * Steps through a list of sprite objects as a frame animation timed to a tap note's DataTap.time,
 * showing one frame at a time. TapSystem starts and stops it, and disabling the component resets
 * it to the first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpecialTapAnimation : MonoBehaviour
{
    public List<SpriteRenderer> spriteSheet;
    public DataTap dataTap;
    private float delaySpriteSheet;

    private void OnEnable()
    {

    }

    private void OnDisable()
    {
        for (int i = 0; i < spriteSheet.Count; i++)
        {
            spriteSheet[i].gameObject.SetActive(false);
        }
        // Needs a non-empty list; frame 0 is left visible for the next run.
        spriteSheet[0].gameObject.SetActive(true);
    }

    public void PlayTapAnimation()
    {
        // Spreads the frames over the note time; for example, 1.2 s over 4 frames gives 0.3 s per
        // frame, so the last frame appears at 1.2 s.
        delaySpriteSheet = dataTap.time / spriteSheet.Count;
        StartCoroutine("PlayAnimation");
    }

    public void StopTapAnimation()
    {
        StopCoroutine("PlayAnimation");
    }

    void Start()
    {

    }

    IEnumerator PlayAnimation()
    {
        int count = 0;
        while (count != spriteSheet.Count)
        {
            yield return new WaitForSeconds(delaySpriteSheet);
            for (int i = 0; i < spriteSheet.Count; i++)
            {
                spriteSheet[i].gameObject.SetActive(false);
            }
            spriteSheet[count].gameObject.SetActive(true);
            count++;
        }
    }

    void Update()
    {

    }
}
