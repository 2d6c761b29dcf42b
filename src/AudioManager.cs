/*
 * Manages the game's audio through four serialized AudioSources: music, ambient, a replaceable SFX
 * source and a one-shot source that can layer sounds. Awake applies the saved mute settings, maps
 * each Music and Sound value to inspector-assigned clips, then starts the background music.
 * Callers name sounds by enum value, and each Sound maps to a list of variants from which one clip
 * is picked at random. SFX pitch and volume changes made through the setters stay in place until
 * StopPlaySFX restores both to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;

public class AudioManager : Singleton<AudioManager>
{
	[SerializeField] 
	AudioSource m_MusicSource;
	
	[SerializeField] 
	AudioSource m_AmbientSource;

	[SerializeField]
	AudioSource m_SFXSource;
	
	[SerializeField]
	AudioSource m_OneShotSFXSource;

	public AudioClip m_Background;
	public AudioClip m_Ambient;
	
	/// <summary>
	/// Filled once in Awake; Dictionary.Add throws on a repeated key, so these tables must not be
	/// rebuilt on the same instance.
	/// </summary>
	Dictionary<Music, AudioClip> m_MusicDictionary = new Dictionary<Music, AudioClip>();
	/// <summary>
	/// Each Sound maps to a list of interchangeable variants. An empty list is allowed and only
	/// logs a warning when that sound is requested.
	/// </summary>
	Dictionary<Sound, List<AudioClip>> m_SFXDictionary = new Dictionary<Sound, List<AudioClip>>();
	
	public List<AudioClip> m_NameDoody = new List<AudioClip>();
	public List<AudioClip> m_NameFreddy = new List<AudioClip>();
	public List<AudioClip> m_NameKitty = new List<AudioClip>();
	public List<AudioClip> m_NameBonnie = new List<AudioClip>();
	
	public List<AudioClip> m_DoodyLike = new List<AudioClip>();
	public List<AudioClip> m_DoodyDislike = new List<AudioClip>();
	public List<AudioClip> m_DoodyWave = new List<AudioClip>();
	public List<AudioClip> m_DoodyAmazed = new List<AudioClip>();
	public List<AudioClip> m_DoodyIndecisive = new List<AudioClip>();
	public List<AudioClip> m_DoodyDance = new List<AudioClip>();
	
	public List<AudioClip> m_FreddyLike = new List<AudioClip>();
	public List<AudioClip> m_FreddyDislike = new List<AudioClip>();
	public List<AudioClip> m_FreddyWave = new List<AudioClip>();
	public List<AudioClip> m_FreddyAmazed = new List<AudioClip>();
	public List<AudioClip> m_FreddyIndecisive = new List<AudioClip>();
	public List<AudioClip> m_FreddyDance = new List<AudioClip>();
	
	public List<AudioClip> m_KittyLike = new List<AudioClip>();
	public List<AudioClip> m_KittyDislike = new List<AudioClip>();
	public List<AudioClip> m_KittyWave = new List<AudioClip>();
	public List<AudioClip> m_KittyAmazed = new List<AudioClip>();
	public List<AudioClip> m_KittyIndecisive = new List<AudioClip>();
	public List<AudioClip> m_KittyDance = new List<AudioClip>();
	
	public List<AudioClip> m_BonnieLike = new List<AudioClip>();
	public List<AudioClip> m_BonnieDislike = new List<AudioClip>();
	public List<AudioClip> m_BonnieWave = new List<AudioClip>();
	public List<AudioClip> m_BonnieAmazed = new List<AudioClip>();
	public List<AudioClip> m_BonnieIndecisive = new List<AudioClip>();
	public List<AudioClip> m_BonnieDance = new List<AudioClip>();

	public List<AudioClip> m_ButtonClick = new List<AudioClip>();
	public List<AudioClip> m_ChangeDress = new List<AudioClip>();
	public List<AudioClip> m_ChestOpen = new List<AudioClip>();
	public List<AudioClip> m_ChestClose = new List<AudioClip>();
	public List<AudioClip> m_TreeTap = new List<AudioClip>();
	public List<AudioClip> m_LightsTap = new List<AudioClip>();


	public enum Music
	{
		Background,
		Ambient
	}

	public enum Sound
	{
		NameDoody,
		NameFreddy,
		NameKitty,
		NameBonnie,
		DoodyLike,
		DoodyDislike,
		DoodyWave,
		DoodyAmazed,
		DoodyIndecisive,
		DoodyDance,
		
		FreddyLike,
		FreddyDislike,
		FreddyWave,
		FreddyAmazed,
		FreddyIndecisive,
		FreddyDance,
		
		KittyLike,
		KittyDislike,
		KittyWave,
		KittyAmazed,
		KittyIndecisive,
		KittyDance,
		
		BonnieLike,
		BonnieDislike,
		BonnieWave,
		BonnieAmazed,
		BonnieIndecisive,
		BonnieDance,
		
		ButtonClick,
		ChangeDress,
		ChestOpen,
		ChestClose,
		TreeTap,
		LightsTap
	}

	/// <summary>
	/// Set only by StartPlaySFX and cleared only by StopPlaySFX. PlayOneShot does not touch it.
	/// </summary>
	public bool m_IsPlayingSFX { get; private set; } = false;

	void Awake()
	{	
		m_IsPlayingSFX = false;
		
		// A stored value of 1 means muted. PlayerPrefs.GetInt returns 0 for a missing key, so both
		// channels start unmuted on a first run.
		SetMuteSFX(PlayerPrefs.GetInt("settings_sound") == 1);
		SetMuteMusic(PlayerPrefs.GetInt("settings_music") == 1);
		
		m_MusicDictionary.Add (Music.Background, m_Background);
		m_MusicDictionary.Add (Music.Ambient, m_Ambient);

		
		m_SFXDictionary.Add (Sound.NameDoody, m_NameDoody);
		m_SFXDictionary.Add (Sound.NameFreddy, m_NameFreddy);
		m_SFXDictionary.Add (Sound.NameKitty, m_NameKitty);
		m_SFXDictionary.Add (Sound.NameBonnie, m_NameBonnie);
		
		m_SFXDictionary.Add (Sound.DoodyLike, m_DoodyLike);
		m_SFXDictionary.Add (Sound.DoodyDislike, m_DoodyDislike);
		m_SFXDictionary.Add (Sound.DoodyWave, m_DoodyWave);
		m_SFXDictionary.Add (Sound.DoodyAmazed, m_DoodyAmazed);
		m_SFXDictionary.Add (Sound.DoodyIndecisive, m_DoodyIndecisive);
		m_SFXDictionary.Add (Sound.DoodyDance, m_DoodyDance);
		
		m_SFXDictionary.Add (Sound.FreddyLike, m_FreddyLike);
		m_SFXDictionary.Add (Sound.FreddyDislike, m_FreddyDislike);
		m_SFXDictionary.Add (Sound.FreddyWave, m_FreddyWave);
		m_SFXDictionary.Add (Sound.FreddyAmazed, m_FreddyAmazed);
		m_SFXDictionary.Add (Sound.FreddyIndecisive, m_FreddyIndecisive);
		m_SFXDictionary.Add (Sound.FreddyDance, m_FreddyDance);
		
		m_SFXDictionary.Add (Sound.KittyLike, m_KittyLike);
		m_SFXDictionary.Add (Sound.KittyDislike, m_KittyDislike);
		m_SFXDictionary.Add (Sound.KittyWave, m_KittyWave);
		m_SFXDictionary.Add (Sound.KittyAmazed, m_KittyAmazed);
		m_SFXDictionary.Add (Sound.KittyIndecisive, m_KittyIndecisive);
		m_SFXDictionary.Add (Sound.KittyDance, m_KittyDance);
		
		m_SFXDictionary.Add (Sound.BonnieLike, m_BonnieLike);
		m_SFXDictionary.Add (Sound.BonnieDislike, m_BonnieDislike);
		m_SFXDictionary.Add (Sound.BonnieWave, m_BonnieWave);
		m_SFXDictionary.Add (Sound.BonnieAmazed, m_BonnieAmazed);
		m_SFXDictionary.Add (Sound.BonnieIndecisive, m_BonnieIndecisive);
		m_SFXDictionary.Add (Sound.BonnieDance, m_BonnieDance);
		
		m_SFXDictionary.Add (Sound.ButtonClick, m_ButtonClick);
		m_SFXDictionary.Add (Sound.ChangeDress, m_ChangeDress);
		m_SFXDictionary.Add (Sound.ChestOpen, m_ChestOpen);
		m_SFXDictionary.Add (Sound.ChestClose, m_ChestClose);
		m_SFXDictionary.Add (Sound.TreeTap, m_TreeTap);
		m_SFXDictionary.Add (Sound.LightsTap, m_LightsTap);
	
		
		// Runs only after the tables are filled, because PlayMusic looks its clip up in them.
		PlayMusic (Music.Background);
	}
	
	public void PlayMusic(Music music)
	{
		if (!m_MusicDictionary.ContainsKey (music))
		{
			Debug.LogWarning("Could not find " + music);
			return;
		}
	
		// The source is stopped and its clip swapped only when the requested clip differs from the
		// current one.
		if (m_MusicSource.clip != m_MusicDictionary [music]) 
		{
			m_MusicSource.Stop();
			m_MusicSource.clip = m_MusicDictionary [music];
		}
		m_MusicSource.Play();
	}
	
	/// <summary>
	/// Uses the same Music table as PlayMusic but plays on the ambient source, so music and ambient
	/// can sound at once.
	/// </summary>
	public void PlayAmbient(Music music)
	{
		if (!m_MusicDictionary.ContainsKey (music))
		{
			Debug.LogWarning("Could not find " + music);
			return;
		}
	
		if (m_AmbientSource.clip != m_MusicDictionary [music]) 
		{
			m_AmbientSource.Stop();
			m_AmbientSource.clip = m_MusicDictionary [music];
		}
		
		m_AmbientSource.Play();
	}

	public void StopMusic(bool fade = false)
	{
		if (fade)
		{
			// Fades from 1 to 0 over 1 second with no delay and linear easing. The completion
			// callback stops the source and sets the volume back to 1 so the next Play is audible.
			Tween.Value (1f, 0f, (value) =>
			{
				m_MusicSource.volume = value;
			}, 1.0f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
			{
				m_MusicSource.Stop();
				m_MusicSource.volume = 1;
			});
		}
		else
			m_MusicSource.Stop();
	}
	
	public void StopAmbient(bool fade = false)
	{
		if (fade)
		{
			Tween.Value (1f, 0f, (value) =>
			{
				m_AmbientSource.volume = value;
			}, 1.0f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () =>
			{
				m_AmbientSource.Stop();
				m_AmbientSource.volume = 1;
			});
		}
		else
			m_AmbientSource.Stop();
	}

	/// <summary>
	/// Plays on the single SFX source, so any clip already playing there is stopped and replaced.
	/// </summary>
	public void StartPlaySFX(Sound sound)
	{
		if (!m_SFXDictionary.ContainsKey (sound))
		{
			Debug.LogWarning("Could not find " + sound);
			return;
		}
		
		List<AudioClip> soundList = m_SFXDictionary [sound];
		
		if (soundList.Count == 0)
		{
			Debug.LogWarning (sound + " list is emptry.");
			return;
		}

		m_IsPlayingSFX = true;
		m_SFXSource.Stop ();
		// Random.Range with int bounds excludes the maximum. For example, a list of 3 yields index
		// 0, 1 or 2.
		m_SFXSource.clip = soundList[Random.Range(0, soundList.Count)];
		m_SFXSource.Play ();
	}

	public void StopPlaySFX()
	{
		// Only stops if StartPlaySFX ran since the last stop. It then resets pitch and volume to 1
		// so the next SFX starts at normal settings.
		if (m_IsPlayingSFX && m_SFXSource != null)
		{
			m_IsPlayingSFX = false;
			m_SFXSource.Stop();
			SetSFXLoopSpeed ();
			SetSFXVolume();
		}
	}

	// this is not to be loop
	public void PlayOneShot(Sound sound)
	{
		if (!m_SFXDictionary.ContainsKey (sound))
		{
			Debug.LogWarning("Could not find " + sound);
			return;
		}
		
		List<AudioClip> soundList = m_SFXDictionary [sound];
		
		if (soundList.Count == 0)
		{
			Debug.LogWarning (sound + " list is emptry.");
			return;
		}

		AudioClip audioClip = soundList[Random.Range(0, soundList.Count)];

		// AudioSource.PlayOneShot does not cancel clips already playing on this source, so
		// repeated calls overlap.
		m_OneShotSFXSource.PlayOneShot(audioClip);
	}
	
	public Sound GetSoundFromString(string s)
	{
		// Enum.Parse matches member names case-sensitively and throws ArgumentException for a
		// string that names no Sound, for example "buttonclick".
		return (Sound)System.Enum.Parse(typeof(Sound), s);
	}

	public void SetMuteMusic(bool mute)
	{
		m_MusicSource.mute = mute;
		m_AmbientSource.mute = mute;
	}
	
	public void SetMuteSFX(bool mute)
	{
		m_OneShotSFXSource.mute = mute;
		m_SFXSource.mute = mute;
	}
	
	public void SetSFXLoopSpeed(float speed = 1f)
	{
		m_SFXSource.pitch = speed;
	}
	
	public void SetSFXVolume(float volume = 1f)
	{
		m_SFXSource.volume = volume;
	}

}
