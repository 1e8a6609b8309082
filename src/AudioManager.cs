/*
 * Creates one child AudioSource for each entry of the inspector-set gameAudios array on Awake,
 * then controls playback by AudioName or by AudioType. lstAudio is filled in the same order as
 * gameAudios, so the loops below find a name or type in gameAudios and act on lstAudio at the same
 * index. Mute changes go through the isMuteSound and isMuteMusic properties, which store the flag
 * and push it to every matching source. Fades and the end-of-clip callback run as coroutines on
 * this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{	
	/// <summary>
	/// Writing these fields directly does not touch sources that already exist; set the properties
	/// below to apply a change.
	/// </summary>
	public bool muteSound;
	public bool muteMusic;

	[System.Serializable]
	public class GameAudio
	{
		public AudioClip clip;
		public AudioName name;
		public AudioType type;
		public bool loop;
		public bool playOnAwake;
		
		[Range(0f,1f)]
		public float volume = 1f;
	}

	public GameAudio[] gameAudios;

	/// <summary>
	/// Filled once in Awake, one source per gameAudios entry. Index i here always belongs to
	/// gameAudios[i].
	/// </summary>
	private List<AudioSource> lstAudio = new List<AudioSource>();

	public bool isMuteSound
	{
		get{ return muteSound; }
		// Stores the flag and then applies it at once to every Sound-typed source.
		set{ muteSound = value; MuteSound();}
	}
	public bool isMuteMusic
	{
		get{ return muteMusic; }
		set{ muteMusic = value; MuteMusic();}
	}

	void Awake()
	{
		CreateAudioSource();
	}

	/// <summary>
	/// Each child object is named Audio_ plus the enum member name. Sources marked playOnAwake are
	/// started here with an explicit Play.
	/// </summary>
	void CreateAudioSource()
	{
		for(int i =0; i < gameAudios.Length; i++)
		{
			GameObject audio = new GameObject("Audio_" + gameAudios[i].name);
			audio.transform.parent = this.transform;

			AudioSource audioSource = audio.AddComponent<AudioSource>();
			audioSource.clip = gameAudios[i].clip;
			audioSource.volume = gameAudios[i].volume;
			audioSource.loop = gameAudios[i].loop;
			audioSource.playOnAwake = gameAudios[i].playOnAwake;
			if(audioSource.playOnAwake)
			{
				audioSource.Play();
			}

			lstAudio.Add(audioSource);
		}
	}

	/// <summary>
	/// Sets all Sound sources to one shared volume. The per-entry volume in gameAudios stays as it
	/// was, so FadeIn still fades toward the configured value.
	/// </summary>
	public void SetSoundVolume(float volume)
	{
		for(int i= 0 ; i < lstAudio.Count; i++)
		{
			if(gameAudios[i].type == AudioType.Sound)
			{
				lstAudio[i].volume = volume;
			}
		}
	}

	public void SetMusicVolume(float volume)
	{
		for(int i= 0 ; i < lstAudio.Count; i++)
		{
			if(gameAudios[i].type == AudioType.Music)
			{
				lstAudio[i].volume = volume;
			}
		}
	}


	/// <summary>
	/// Only the first entry with a matching name is used, so an entry that repeats an earlier name
	/// cannot be reached by these methods. If no name matches, nothing happens.
	/// </summary>
	public void PlayAudio(AudioName _audioName)
	{
		for(int i = 0; i < gameAudios.Length; i++)
		{
			if(gameAudios[i].name == _audioName)
			{
				lstAudio[i].Play();
				break;
			}
		}

	}

	public void PauseAudio(AudioName _audioName)
	{
		for(int i = 0; i < gameAudios.Length; i++)
		{
			if(gameAudios[i].name == _audioName)
			{
				lstAudio[i].Pause();
				break;
			}
		}
	}

	public void UnPauseAudio(AudioName _audioName)
	{
		for(int i = 0; i < gameAudios.Length; i++)
		{
			if(gameAudios[i].name == _audioName)
			{
				lstAudio[i].UnPause();
				break;
			}
		}
	}

	public void StopAudio(AudioName _audioName)
	{
		for(int i= 0 ; i < gameAudios.Length; i++)
		{
			if(gameAudios[i].name == _audioName)
			{
				lstAudio[i].Stop();
				break;
			}
		}
	}

	public void StopAllAudio()
	{
		for(int i= 0 ; i < lstAudio.Count; i++)
		{
			lstAudio[i].Stop();
		}
	}

	void StopAllSound()
	{
		for(int i= 0 ; i < lstAudio.Count; i++)
		{
			if(gameAudios[i].type == AudioType.Sound)
			{
				lstAudio[i].Stop();
			}
		}
	}

	void StopAllMusic()
	{
		for(int i= 0 ; i < lstAudio.Count; i++)
		{
			if(gameAudios[i].type == AudioType.Music)
			{
				lstAudio[i].Stop();
			}
		}
	}

	void MuteSound()
	{
		for(int i= 0 ; i < lstAudio.Count; i++)
		{
			if(gameAudios[i].type == AudioType.Sound)
			{
				lstAudio[i].mute = isMuteSound;
			}
		}
	}

	/// <summary>
	/// Only entries typed Song can match here. The entry's clip is assigned to the source again
	/// before it is returned. Returns null when nothing matches.
	/// </summary>
	private AudioSource GetAudioSongName(AudioName audioName)
	{
		AudioSource audioSrouce = null;

		for(int i = 0; i < gameAudios.Length; i++)
		{
			if(gameAudios[i].type == AudioType.Song && gameAudios[i].name == audioName)
			{
				audioSrouce = lstAudio[i];
				audioSrouce.clip = gameAudios[i].clip;
				return audioSrouce;
			}
		}
		return audioSrouce;
	}

	/// <summary>
	/// Looks up by name only, whatever the type, and returns the first match or null.
	/// </summary>
	AudioSource GetAudioSoundName(AudioName audioName)
	{
		for(int i = 0; i < lstAudio.Count; i++)
		{
			if(gameAudios[i].name == audioName)
			{
				return lstAudio[i];
			}
		}
		return null;
	}

	void MuteMusic()
	{
		for(int i= 0 ; i < lstAudio.Count; i++)
		{
			if(gameAudios[i].type == AudioType.Music)
			{
				lstAudio[i].mute = isMuteMusic;
			}
		}
	}


	public void FadeAudioIn(AudioName _audioName, float _time)
	{
		StartCoroutine( FadeIn(_audioName , _time));
	}

	public void FadeAudioOut(AudioName _audioName, float _time)
	{
		StartCoroutine( FadeOut(_audioName, _time));
	}

	public void OnEndAudio(AudioName _audioName , System.Action callback)
	{
		StartCoroutine( IEOnEndAudio (_audioName ,callback));
	}

	/// <summary>
	/// Starts from silence and adds startVolume*deltaTime/FadeTime each frame, capped at the
	/// entry's volume. Example: volume 0.8, FadeTime 2, at 60 fps adds about 0.0067 per frame and
	/// reaches 0.8 after about 120 frames.
	/// </summary>
	public IEnumerator FadeIn(AudioName _audioName , float FadeTime)
	{
		AudioSource audioSource = GetAudioSongName(_audioName);
		float startVolume = gameAudios[lstAudio.IndexOf(audioSource)].volume;
		audioSource.volume = 0;
		audioSource.Play();

		while(audioSource.volume < startVolume)
		{
			audioSource.volume = Mathf.Min(startVolume, audioSource.volume + startVolume * Time.deltaTime / FadeTime);
			yield return null;
		}
	}

	/// <summary>
	/// Lowers the volume from its current level to zero over about FadeTime seconds. It then stops
	/// the source and puts the starting volume back, so the next Play can be heard.
	/// </summary>
	public IEnumerator FadeOut(AudioName _audioName , float FadeTime)
	{
		AudioSource audioSource = GetAudioSongName(_audioName);
		float startVolume = audioSource.volume;
 
		while(audioSource.volume > 0)
		{
			audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
			yield return null;
		}

		audioSource.Stop();
		audioSource.volume = startVolume;
	}

	/// <summary>
	/// Plays the named source, waits for the clip's length, then runs callback if there is one.
	/// WaitForSeconds uses scaled time, so changing Time.timeScale stretches or shortens the wait.
	/// </summary>
	public IEnumerator IEOnEndAudio(AudioName _audioName , System.Action callback)
	{
		AudioSource audioSource = GetAudioSoundName(_audioName);

		while(audioSource == null)
		{
			yield return null;
		}

		audioSource.Play();
		yield return new WaitForSeconds(audioSource.clip.length);

		if(callback != null){
			callback();

		}
	}


}
