/*
 * Plays voice clips on the AudioSource required on the same GameObject, fading the previous clip
 * out before a new one starts. Each public method calls StopAllCoroutines before starting its
 * coroutine, so only one fade or playback sequence runs at a time, and a newer call cancels any
 * pending callback of an older one. A fade lowers volume by Time.deltaTime / fadeTime each frame,
 * so from full volume it takes about fadeTime seconds. PlayVoice and OnEndAudio then reset volume
 * to 1 before playing.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CharacterVoiceResult : MonoBehaviour
{
    public AudioClip[] characterVoiceResult;

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayVoice(AudioClip clip)
    {
        StopAllCoroutines();
        StartCoroutine(IEplayVoice(clip));
    }

    public void OnEndAudio(AudioClip clip, System.Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(IEOnEndAudio(clip, callback));
    }

    public void FadeAudioOut(AudioClip clip, float _time)
    {
        StopAllCoroutines();
        StartCoroutine(IEFadeOut(clip, _time));
    }

    public void FadeAudioOut(float _time, System.Action callback)
    {
        StopAllCoroutines();
        StartCoroutine(IEFadeOut(_time, callback));
    }

    private IEnumerator IEplayVoice(AudioClip clip)
    {
        if (audioSource.clip != null)
        {
            float FadeTime = 0.7f;
            while (audioSource.volume > 0)
            {
                audioSource.volume -= Time.deltaTime / FadeTime;
                yield return null;
            }
        }

        audioSource.volume = 1f;
        audioSource.clip = clip;

        if (audioSource.clip != null)
        {
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length + 6);
        }
    }

    /// <summary>
    /// Only lowers volume to zero; the source keeps playing silently and its clip stays assigned.
    /// </summary>
    private IEnumerator IEFadeOut(AudioClip clip, float FadeTime)
    {
        while (audioSource.volume > 0)
        {
            audioSource.volume -= Time.deltaTime / FadeTime;
            yield return null;
        }
    }

    private IEnumerator IEFadeOut(float FadeTime, System.Action callback)
    {
        if (audioSource.clip != null)
        {
            while (audioSource.volume > 0)
            {
                audioSource.volume -= Time.deltaTime / FadeTime;
                yield return null;
            }
        }

        if (callback != null)
            callback();
    }

    private IEnumerator IEOnEndAudio(AudioClip clip, System.Action callback)
    {
        // Unlike IEplayVoice, the incoming clip decides the fade: a null clip skips the fade,
        // clears the source and invokes the callback at once.
        if (clip != null)
        {
            float FadeTime = 0.7f;
            while (audioSource.volume > 0)
            {
                audioSource.volume -= Time.deltaTime / FadeTime;
                yield return null;
            }
        }

        audioSource.clip = clip;
        audioSource.volume = 1f;

        if (clip != null)
        {
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);
        }

        if (callback != null)
            callback();
    }
}
