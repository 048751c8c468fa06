using UnityEngine;

/// <summary>
/// Plays the clips set on this object, by index, at the effect volume while effects are on.
/// PlaySoundByIndex plays on one source, so a new sound cuts the last; PlayAddSoundByIndex adds a
/// source each time, so its sounds overlap.
/// </summary>
public class ZpPlaySound : MonoBehaviour
{
	public AudioClip[] m_AudioClips;

	private AudioSource m_AudioSource;

	public void PlaySound()
	{
		PlaySoundByIndex(0);
	}

	public void PlaySoundByIndex(int index)
	{
		if (m_AudioSource == null)
		{
			m_AudioSource = gameObject.AddComponent<AudioSource>();
			m_AudioSource.playOnAwake = false;
		}
		Play(m_AudioSource, index, false);
	}

	public void PlayAddSoundByIndex(int index, bool loop = false)
	{
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false;
		Play(audioSource, index, loop);
	}

	private void Play(AudioSource audioSource, int index, bool loop)
	{
		if (m_AudioClips == null || index < 0 || index >= m_AudioClips.Length || ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF)
		{
			return;
		}
		audioSource.clip = m_AudioClips[index];
		audioSource.loop = loop;
		audioSource.volume = ZpGameGlobals.m_SoundVolmn_EFF;
		audioSource.Play();
	}
}
