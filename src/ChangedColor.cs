/*
 * Fades a sprite to green whenever it is enabled: it starts transparent white, then after 0.3
 * seconds turns opaque while red and blue ease from 1 toward 0 over timeFade seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangedColor : MonoBehaviour
{
    public DataTap dataTap;
    public float timeFade;

    private SpriteRenderer spr;

    private void Awake()
    {
        timeFade = dataTap.time;
        spr = GetComponent<SpriteRenderer>();
        
    }
    void OnEnable()
    {
        spr.color = new Color(1f, 1f, 1f, 0f);
        StartCoroutine(iEChangingColor(0f, 1f));
    }
    private void OnDisable()
    {
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0f);

    }

    private IEnumerator iEChangingColor(float value, float targetValue)
    {
        yield return new WaitForSeconds(0.3f);
        float currentTime = 0f;

        while (currentTime < timeFade)
        {
            value = 1f;
            // With timeFade 2, after 1 second red and blue are 0.5; a timeFade of 0 skips the
            // loop, leaving the sprite transparent.
            float valueR = Mathf.Lerp(1f, 0f, currentTime / timeFade);
            float valueB = Mathf.Lerp(1f, 0f, currentTime / timeFade);
            currentTime += Time.deltaTime;
            spr.color = new Color(valueR, spr.color.g, valueB, value);
            yield return null;
        }


    }
}
