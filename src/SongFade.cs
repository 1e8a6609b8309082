/*
 * Plays looping song previews with fades between them, and fades any given audio source in or out.
 * Awake loads one preview clip per catalogue entry into songList, so preview indexes match
 * catalogue order. FadeSong and the fade helpers share one coroutine host, and most of them stop
 * all running fades before starting their own, so only the newest one continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SongFade : MonoBehaviour
{
	public SongList songData;
	public List<AudioClip> songList = new List<AudioClip>();
	public AudioSource currentSongAudio;
	AudioClip audioClip;
	public int currentSong;
	void Awake(){
		currentSongAudio = GetComponent<AudioSource>();
		currentSongAudio.loop = true;
		currentSongAudio.playOnAwake = true;
		currentSong = -1;
		for (int i = 0; i < songData.list.Count; i++) {
			songList.Add(Resources.Load<AudioClip>("Songs/"+songData.list[i].namePreviewOfResource));
		}
	}
	public void FadeSong(int indexSong){
		// A request for the index already chosen is ignored, so the preview does not restart.
		if(currentSong != indexSong){
			currentSong = indexSong;
			StopAllCoroutines();
        	StartCoroutine(IEFadeInOutSong(currentSong, 1));
		}
	}
	/// <summary>
	/// Fades the current clip down, switches to songList[currentSong], fades back up, then waits
	/// until about one second before the clip ends and repeats the cycle.
	/// </summary>
	IEnumerator IEFadeInOutSong(int indexSong, float FadeTime){
		while (true)
		{
			if(currentSongAudio.clip != null)
			{
				while (currentSongAudio.volume > 0)
				{
					// With FadeTime 1, volume drops by deltaTime each frame, so a full fade takes
					// about one second.
					currentSongAudio.volume -= Time.deltaTime / FadeTime;
					yield return null;
				}

				currentSongAudio.Stop();
			}
			audioClip = songList[currentSong];

			while (audioClip == null) {
				yield return null;
			}
			currentSongAudio.clip = audioClip;
			currentSongAudio.Play();

			while (currentSongAudio.volume < 1)
			{
				currentSongAudio.volume += Time.deltaTime / FadeTime;
				yield return null;
			}
			while (currentSongAudio.time < (currentSongAudio.clip.length - 1))
			{
				yield return null;
			}
			Debug.Log("Fade");
		}
	}
	IEnumerator IEFadeSong(int indexSong)
	{
		yield return new WaitForSeconds(1);
		audioClip = Resources.Load<AudioClip>("Songs/" + songData.list[currentSong].nameOfResource);

		while (audioClip == null) {
			yield return null;
		}
		currentSongAudio.clip = audioClip;
		currentSongAudio.Play();
	}

	public void FadeAudioIn(AudioSource audioSource, float _time){
		StopAllCoroutines();
		StartCoroutine(IEFadeIn(audioSource, _time));
	}

	public void FadeAudioOut(AudioSource audioSource, float _time){
		// Unlike the other entry points, this overload leaves running fades going, so it can run
		// alongside another fade.
		StartCoroutine(IEFadeOut(audioSource, _time));
	}
	public void FadeAudioOut(AudioSource audioSource, float _time, Action callback){
		StopAllCoroutines();
		StartCoroutine(IEFadeOut(audioSource, _time, callback));
	}

	IEnumerator IEFadeIn(AudioSource audioSource, float FadeTime)
    {
        // Starts from silence whatever the source's current volume is.
        audioSource.volume = 0f;

		while (audioSource.volume < 1)
		{
			audioSource.volume += Time.deltaTime / FadeTime;
			yield return null;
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
	IEnumerator IEFadeOut(AudioSource audioSource, float FadeTime, Action callback)
    {
		while (audioSource.volume > 0)
		{
			audioSource.volume -= Time.deltaTime / FadeTime;
			yield return null;
		}
		if(callback != null)
			callback();
    }

	public void UnloadAllSong(){
		for (int i = 0; i < songList.Count; i++) {
			// Frees each preview's loaded sample data, while the clips themselves stay in the
			// list.
			songList[i].UnloadAudioData();
		}
	}
}
