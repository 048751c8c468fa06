using UnityEngine;

/// <summary>
/// The music player of the race. It registers itself as ZpGameGlobals.m_ScriptBGM and plays one
/// clip at a time at the BGM volume while music is on.
/// </summary>
public class ZpMobileBGM : MonoBehaviour
{
	private AudioSource m_AudioSource;

	void Awake()
	{
		m_AudioSource = gameObject.AddComponent<AudioSource>();
		m_AudioSource.playOnAwake = false;
		ZpGameGlobals.m_ScriptBGM = this;
	}

	public void Play(AudioClip clip, bool loop)
	{
		m_AudioSource.Stop();
		m_AudioSource.clip = clip;
		m_AudioSource.loop = loop;
		m_AudioSource.volume = ZpGameGlobals.m_SoundVolmn_BGM;
		if (clip != null && ZpSingleton<ZpSettingManager>.instance.BGM == Setting.ON)
		{
			m_AudioSource.Play();
		}
	}

	public void Stop()
	{
		m_AudioSource.Stop();
	}

	/// <summary>
	/// Halves the music while a tutorial holds the race, and restores it after.
	/// </summary>
	public void MakeLowVolumeOnTutorial(bool isLow)
	{
		m_AudioSource.volume = isLow ? ZpGameGlobals.m_SoundVolmn_BGM * 0.5f : ZpGameGlobals.m_SoundVolmn_BGM;
	}
}
