/*
 * Plays character voice clips on one required AudioSource and fades the current sound out before
 * each switch. The public entry points stop running coroutines first, except the AudioSource
 * overload of FadeAudioOut, so fades don't overlap. PlayDelayVoice starts a repeating cycle: the
 * clip plays, isLoop is raised six seconds after it ends, and Update starts the cycle again with
 * the same clip. OnEndAudio and the callback form of FadeAudioOut call back once their audio step
 * is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CharacterVoiceController : MonoBehaviour {
    AudioSource audioSource;
    bool isLoop = false;

    [Serializable]
    public struct CharacterAudio{
        public string name;
        public AudioClip clipChoice;
        public AudioClip clipIdle;
    };

    public CharacterAudio[] characterAudio;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = true;
    }

    void Update()
    {
        if (isLoop)
        {
            // The coroutine clears isLoop before its first yield, so each raised flag starts only
            // one new cycle.
            StartCoroutine(IEStartDelayVoice(audioSource.clip));
        }
    }

    public void PlayVoice(AudioClip clip)
    {
        StopAllCoroutines();
        StartCoroutine(IEOnEndAudio(clip, null));
    }

    public void PlayDelayVoice(AudioClip clip)
    {
        StopAllCoroutines();
        StartCoroutine(IEStartDelayVoice(clip));
    }

    public void OnEndAudio(AudioClip clip, Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(IEOnEndAudio(clip, callback));
    }

    public void FadeAudioOut(AudioSource audioSource, float _time)
    {
        StartCoroutine(IEFadeOut(audioSource, _time));
    }

    public void FadeAudioOut(float _time, Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(IEFadeOut(_time, callback));
    }

    IEnumerator IEFadeOut(float FadeTime, Action callback)
    {
        if (audioSource.clip != null)
        {
            while (audioSource.volume > 0)
            {
                // Volume drops by deltaTime / FadeTime each frame, so starting from 1 it reaches 0
                // after about FadeTime seconds; it is left at 0 afterwards.
                audioSource.volume -= Time.deltaTime / FadeTime;
                yield return null;
            }
        }

        if (callback != null)
            callback();
    }

    IEnumerator IEStartDelayVoice(AudioClip clip)
    {
        isLoop = false;
        if (audioSource.clip != null)
        {
            float FadeTime = 0.4f;
            while (audioSource.volume > 0)
            {
                audioSource.volume -= Time.deltaTime / FadeTime;
                yield return null;
            }
        }

        audioSource.volume = 1;
        audioSource.clip = clip;

        if (audioSource.clip != null)
        {
            audioSource.Play();
            // For example, a 3 s clip repeats about every 9.4 s: 3 s of play, 6 s of waiting, and
            // the 0.4 s fade at the start of the next cycle.
            yield return new WaitForSeconds(audioSource.clip.length + 6);
            isLoop = true;
        }
    }

    IEnumerator IEFadeOut(AudioSource audioSource, float FadeTime)
    {
        while (audioSource.volume > 0)
        {
            audioSource.volume -= Time.deltaTime / FadeTime;
            yield return null;
        }
    }

    IEnumerator IEOnEndAudio(AudioClip clip, Action callback)
    {
        float FadeTime = 0.7f;
        // Fades for up to 0.7 s even when no clip is set, since only the volume is checked.
        while (audioSource.volume > 0)
        {
            audioSource.volume -= Time.deltaTime / FadeTime;
            yield return null;
        }

        audioSource.clip = clip;
        audioSource.volume = 1;
        if(clip != null)
        {
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);
        }else
            yield return new WaitForSeconds(1);

        if (callback != null)
            callback();
    }
}
