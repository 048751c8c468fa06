/*
 * Keeps one shared table from clip name to AudioSource on the singleton's GameObject and plays,
 * pauses or stops entries by name. Init fills the table from the inspector clip array, and
 * AddSoundClip adds clips loaded from asset paths. The name-based PlaySound, PlayEffectSound,
 * PlayBGMSound and PlaySoundOnShot overloads first check the BGM or effect setting and look up the
 * name. They then pass the source to the AudioSource overloads, which scale by the stored global
 * volume, make sure an AudioListener exists and record the source as current. SetCurrentPlaySound
 * marks that source so StopCurrentSound can stop it later, until another play clears the mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpSoundControlManager :  ZpSingleton<ZpSoundControlManager>
{
	public  enum SOUND_PATH
	{
		SOUND_PATH_OUTGAME,
		SOUND_PATH_INGAME,
		SOUND_PATH_BGM,
		SOUND_PATH_ITEM,
		SOUND_PATH_VOICE
	};
	/// <summary>
	/// Clips assigned in the inspector; Init registers each non-null one under its clip name and
	/// keeps the first source when two clips share a name.
	/// </summary>
	public	AudioClip[] m_ArrayAudiClip;

	//읽어들인 사운드 리스트
	private static	Dictionary<string, AudioSource> m_DicSounds = new Dictionary<string, AudioSource>();

	//현재 재생 중인 사운드
	private AudioSource mCurrentPlay = null;
	/// <summary>
	/// Source that StopCurrentSound will stop; only SetCurrentPlaySound sets it, and each
	/// successful play clears it, so a mark lasts only until the next sound starts.
	/// </summary>
	private AudioSource mStopCurrentSound = null;

	/// <summary>
	/// The saved volume is read from PlayerPrefs on the first soundVolume get, and that read is
	/// skipped if a set comes first.
	/// </summary>
	private static	bool  mLoaded = false;
	private static  float mGlobalVolume = 1f;
	
	/// <summary>
	/// Camera that gets an AudioListener when the scene has none; set through the write-only
	/// m_ListenerCam property.
	/// </summary>
	private static  Camera mListenerCam = null;
	private static  AudioListener mListener = null;

	// Use this for initialization
	public override void Init()
	{
		if(m_ArrayAudiClip != null)
		{

			if(m_DicSounds == null)
			{
				m_DicSounds = new Dictionary<string, AudioSource>();
			}

			foreach(AudioClip audioClip in m_ArrayAudiClip)
			{
				if(audioClip != null)
				{
					if(!m_DicSounds.ContainsKey(audioClip.name))
					{
						// Each clip gets its own AudioSource component, so several clips can sound
						// at once; playOnAwake is off so nothing plays until a play call.
						AudioSource audioSource = gameObject.AddComponent<AudioSource>();
						audioSource.playOnAwake = false;
						audioSource.clip = audioClip;
						m_DicSounds.Add(audioClip.name, audioSource);
					}
				}
			}
		}
	}

	void OnDestroy()
	{
		// The table is static, but its sources live on this GameObject, so clearing it stops later
		// lookups from returning destroyed components.
		m_DicSounds.Clear();
	}

	/// <summary>
	/// Loads clipPath+clipName only when clipName is not yet registered, and keys the source by
	/// clipName alone, so the same name in two folders resolves to whichever was loaded first.
	/// Returns the new or existing source, or null when the load fails.
	/// </summary>
	public static AudioSource AddSoundClip(string clipPath, string clipName)
	{
		if(m_DicSounds == null)
		{
			m_DicSounds = new Dictionary<string, AudioSource>();
		}

		if(!m_DicSounds.ContainsKey(clipName))
		{
			AudioClip audioClip = ZpGlobals.AssetM.LoadAudioClip(clipPath+clipName);
			
			if(audioClip != null)
			{
				// The method is static, so new sources are attached to the singleton instance's
				// GameObject.
				AudioSource audioSource = ZpSingleton<ZpSoundControlManager>.instance.gameObject.AddComponent<AudioSource>();
				audioSource.playOnAwake = false;
				audioSource.clip = audioClip;
				m_DicSounds.Add(clipName, audioSource);
				return audioSource;
			}
		}
		else
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				return audioSource;
			}
		}

		return null;
	}

	/// <summary>
	/// Maps the enum to a folder prefix with a trailing slash; e.g. SOUND_PATH_BGM with clip name
	/// "Intro" loads "Sound/_BGM/Intro". Unlisted values fall back to the outgame folder.
	/// </summary>
	private static string GetSoundPath(ZpSoundControlManager.SOUND_PATH path)
	{
		string clipPath = "Sound/_Outgame/";
		switch(path)
		{
		case SOUND_PATH.SOUND_PATH_OUTGAME:
			clipPath = "Sound/_Outgame/";
			break;
		case SOUND_PATH.SOUND_PATH_INGAME:
			clipPath = "Sound/_Ingame/";
			break;
		case SOUND_PATH.SOUND_PATH_ITEM:
			clipPath = "Sound/_Item/";
			break;
		case SOUND_PATH.SOUND_PATH_BGM:
			clipPath = "Sound/_BGM/";
			break;
		case SOUND_PATH.SOUND_PATH_VOICE:
			clipPath = "Sound/_Voice/";
			break;
		}
		return clipPath;
	}

	public static AudioSource AddSoundClip(ZpSoundControlManager.SOUND_PATH clipPath, string clipName)
	{
		return AddSoundClip(GetSoundPath(clipPath), clipName);
	}

	public static bool IsContainsSound(string clipName)
	{
		if(m_DicSounds != null)
		{
			if(m_DicSounds.ContainsKey(clipName))
			{
				return true;
			}
		}
		return false;
	}

	public static Camera m_ListenerCam
	{
		set { mListenerCam = value; }
	}


	/// <summary>
	/// Marks the most recently played source for StopCurrentSound; it has to run after the play it
	/// targets and before any other play, which would clear the mark.
	/// </summary>
	public static void SetCurrentPlaySound()
	{
		ZpSingleton<ZpSoundControlManager>.instance.mStopCurrentSound = ZpSingleton<ZpSoundControlManager>.instance.mCurrentPlay;
	}

	/// <summary>
	/// Ignores the BGM and effect settings and sets no volume, pitch, loop or global volume, so the
	/// source plays with whatever values it last had.
	/// </summary>
	public static void PlayOnPauseState(string clipName)
	{
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				audioSource.Play();
				ZpSingleton<ZpSoundControlManager>.instance.mCurrentPlay = audioSource;
				ZpSingleton<ZpSoundControlManager>.instance.mStopCurrentSound = null;
			}
		}
	}

	public static void Pause(string clipName)
	{
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				audioSource.Pause();
			}
		}
	}
	
	public static void Stop(string clipName)
	{
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				audioSource.Stop();
			}
		}
	}
	
	/// <summary>
	/// isBGM selects which setting gates the call and is then passed as the loop flag, so BGM plays
	/// looped and effects play once; the same holds for the next two overloads.
	/// </summary>
	public static void PlaySound(bool isBGM, string clipName)
	{
		if((isBGM && ZpSingleton<ZpSettingManager>.instance.BGM == Setting.OFF) ||
		((!isBGM) && ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF))
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, 1f, 1f, isBGM);
			}
		}
	}
	
	public static void PlaySound(bool isBGM, string clipName, float volume)
	{
		if((isBGM && ZpSingleton<ZpSettingManager>.instance.BGM == Setting.OFF) ||
		   ((!isBGM) && ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF))
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, volume, 1f, isBGM);
			}
		}
	}

	public static void PlaySound(bool isBGM, string clipName, float volume, float pitch)
	{
		if((isBGM && ZpSingleton<ZpSettingManager>.instance.BGM == Setting.OFF) ||
		((!isBGM) && ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF))
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, volume, pitch, isBGM);
			}
		}
	}
	
	/// <summary>
	/// The setting still follows isBGM, but looping follows the explicit loop argument.
	/// </summary>
	public static void PlaySound(bool isBGM, string clipName, float volume, float pitch, bool loop)
	{
		if((isBGM && ZpSingleton<ZpSettingManager>.instance.BGM == Setting.OFF) ||
		((!isBGM) && ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF))
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, volume, pitch, loop);
			}
		}
	}

	public static void PlayEffectSound(string clipName, bool loop)
	{
		if(ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
		{ 
			return;
		}

		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, 1.0f, 1.0f, loop);
			}
		}
	}

	public static void PlayEffectSound(string clipName, float volume, bool loop)
	{
		if(ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
		{ 
			return;
		}

		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, volume, 1.0f, loop);
			}
		}
	}

	public static void PlayEffectSound(string clipName, float volume, float pitch, bool loop)
	{
		if(ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, volume, pitch, loop);
			}
		}
	}

	public static void PlayBGMSound(string clipName, bool loop)
	{
		if(ZpSingleton<ZpSettingManager>.instance.BGM == Setting.OFF)
		{ 
			return;
		}

		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, 1.0f, 1.0f, loop);
			}
		}
	}

	public static void PlayBGMSound(string clipName, float volume, bool loop)
	{
		if(ZpSingleton<ZpSettingManager>.instance.BGM == Setting.OFF)
		{ 
			return;
		}

		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, volume, 1.0f, loop);
			}
		}
	}

	public static void PlayBGMSound(string clipName, float volume, float pitch, bool loop)
	{
		if(ZpSingleton<ZpSettingManager>.instance.BGM == Setting.OFF)
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySound(audioSource, volume, pitch, loop);
			}
		}
	}

	/// <summary>
	/// Gated by the effect setting only; PlayOneShot lets overlapping shots of one clip play
	/// together instead of restarting it.
	/// </summary>
	public static void PlaySoundOnShot(string clipName)
	{
		if(ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySoundOnShot(audioSource, 1f, 1f);
			}
		}
	}

	public static void PlaySoundOnShot(string clipName, float volume)
	{
		if(ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySoundOnShot(audioSource, volume, 1f);
			}
		}
	}
	
	public static void PlaySoundOnShot(string clipName, float volume, float pitch)
	{
		if(ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
		{ 
			return;
		}
		
		if(m_DicSounds != null)
		{
			AudioSource audioSource;
			if(m_DicSounds.TryGetValue(clipName, out audioSource))
			{
				PlaySoundOnShot(audioSource, volume, pitch);
			}
		}
	}
	
	/// <summary>
	/// Does nothing unless a source was marked since the last play; looping sources keep running,
	/// so BGM started through PlaySound(true, ...) is left alone.
	/// </summary>
	public static void StopCurrentSound()
	{
		AudioSource audioSource = ZpSingleton<ZpSoundControlManager>.instance.mStopCurrentSound;
		if(audioSource != null)
		{
			if(audioSource.clip != null)
			{
				if(audioSource.loop == false)
				{
					audioSource.Stop();
				}
			}
		}
	}	  
	
	/// <summary>
	/// Global multiplier stored under the "GameSound" PlayerPrefs key, defaulting to 1. The setter
	/// writes only when the value changes and sets mLoaded so later gets skip the PlayerPrefs read.
	/// </summary>
	public static float soundVolume
	{
		get
		{
			if(mLoaded == false)
			{
				mLoaded = true;
				mGlobalVolume = PlayerPrefs.GetFloat("GameSound", 1.0f);
			}
			return mGlobalVolume;
		}
		set
		{
			if(mGlobalVolume != value)
			{
				mLoaded = true;
				mGlobalVolume = value;
				PlayerPrefs.SetFloat("GameSound", value);
			}
		}
	}

  
    static public void PlaySoundOnShot (AudioSource audioSource, float volume, float pitch)
    {
        // Example: soundVolume 0.5 and volume 0.01 give 0.005, which is below the 0.01 cutoff, so
        // nothing plays and the current source is left as it was.
        volume *= soundVolume;


        if (audioSource != null && volume > 0.01f)
        {
            // The listener is found once and cached. If the scene has none, one is added to
            // mListenerCam, else to Camera.main, else to any camera found. Playback is skipped
            // when there is still no listener, or when it is disabled or NGUITools reports its
            // GameObject inactive.
            if (mListener == null)
            {
                mListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;

                if (mListener == null)
                {
					Camera cam = mListenerCam != null ? mListenerCam : Camera.main;

					if(cam == null)
					{
						cam = FindObjectOfType(typeof(Camera)) as Camera;
					}

					if(cam != null)
					{
						mListener = cam.gameObject.AddComponent<AudioListener>();
					}
                }
            }

			if (mListener != null && mListener.enabled && NGUITools.GetActive(mListener.gameObject))
			{
				audioSource.pitch = pitch;
				// The scaled volume goes in as PlayOneShot's volume scale, and audioSource.volume
				// is not changed, so the shot is further scaled by whatever volume the source
				// already has.
				audioSource.PlayOneShot(audioSource.clip, volume);

				// With the stop mark cleared, a later StopCurrentSound needs a fresh
				// SetCurrentPlaySound before it can stop anything.
				ZpSingleton<ZpSoundControlManager>.instance.mCurrentPlay = audioSource;
				ZpSingleton<ZpSoundControlManager>.instance.mStopCurrentSound = null;
			}
        }
    }
	
	
	/// <summary>
	/// Unlike PlaySoundOnShot, this writes volume, pitch and loop onto the source itself and calls
	/// Play, which restarts the clip if it is already playing.
	/// </summary>
	static public void PlaySound (AudioSource audioSource, float volume, float pitch, bool loop)
	{
		volume *= soundVolume;
		
		if (audioSource != null && volume > 0.01f)
		{
			if (mListener == null)
			{
				mListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
				
				if (mListener == null)
				{
					Camera cam = mListenerCam != null ? mListenerCam : Camera.main;
					
					if(cam == null)
					{
						cam = FindObjectOfType(typeof(Camera)) as Camera;
					}
					
					if(cam != null)
					{
						mListener = cam.gameObject.AddComponent<AudioListener>();
					}
				}
			}
			
			if (mListener != null && mListener.enabled && NGUITools.GetActive(mListener.gameObject))
			{
				audioSource.pitch = pitch;
				audioSource.volume = volume;
				audioSource.pitch = pitch;
				audioSource.loop = loop;
				audioSource.Play();
					ZpSingleton<ZpSoundControlManager>.instance.mCurrentPlay = audioSource;
					ZpSingleton<ZpSoundControlManager>.instance.mStopCurrentSound = null;
			}
		}
	}


}
