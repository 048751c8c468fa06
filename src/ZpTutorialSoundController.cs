/*
 * Tutorial-only sound controller: it registers itself as ZpTutorialSystem.s_Sound and, when the
 * effect setting is on, fills the effect dictionary with one 2D, non-looping, full-volume
 * AudioSource for each listed tutorial sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpTutorialSoundController : ZpSoundController {

	protected override void Awake( ) 
	{
		ZpTutorialSystem.s_Sound = this;
	}

	protected override void CreateFxSound()
	{
		SOUND_FX[] arrayFx = { SOUND_FX.TU_DRIVINGSCHOOL,
								SOUND_FX.TU_POPUPTITLE,
								SOUND_FX.TU_POPUP,
								SOUND_FX.TU_POPUPIMG,
								SOUND_FX.TU_FINGER,
								SOUND_FX.TU_TOUCH,
								SOUND_FX.ITEM_GET,
								SOUND_FX.ITEM_ENTER,
								SOUND_FX.GAUGE_GET,
								SOUND_FX.TYPING,
							};

		foreach ( SOUND_FX Afx in arrayFx )
		{
			if ( Afx == SOUND_FX.END )
			{
				break;
			}

			
			// remove .mp3
			string strClipName = m_AssetPath[ (int)Afx ].Substring( 0, m_AssetPath[ (int)Afx ].LastIndexOf( '.' ) );

			SoundFx Element = new SoundFx();
						
			
			Element.m_Type = Afx;
			Element.m_Clip = ZpGlobals.AssetM.LoadAudioClip( strClipName );
			Element.m_Loop = false;
			Element.m_PlayOnAwake = false;
			Element.m_3DSound = false;
			Element.m_Volume = 1.0f;
			Element.m_DistanceMax = 500.0f;
			Element.m_DistanceMin = 100.0f;
			Element.m_DopperLevel = 0.0f;
			
			// Each effect gets its own AudioSource on this object, so different effects can sound
			// at once.
			Element.m_Source = gameObject.AddComponent< AudioSource >();
			
			Element.m_Source.clip = Element.m_Clip;
			Element.m_Source.loop = Element.m_Loop;
			Element.m_Source.playOnAwake = Element.m_PlayOnAwake;
			Element.m_Source.volume = Element.m_Volume;
			Element.m_Source.maxDistance = Element.m_DistanceMax;
			Element.m_Source.minDistance = Element.m_DistanceMin;
			Element.m_Source.dopplerLevel = Element.m_DopperLevel;

			m_DicSoundFx.Add( Afx, Element );
		}
		
	}

			
	
	protected override IEnumerator Start() 
	{
		// The dictionary is created before the setting check, so with effects off it exists but
		// stays empty.
		m_DicSoundFx = new Dictionary< SOUND_FX , SoundFx >();

		if ( ZpSingleton< ZpSettingManager >.instance
			&& ZpSingleton< ZpSettingManager >.instance.EFFECT == Setting.ON )
		{
			CreateFxSound();
		}
		
		//master volume 적용을 위해
		yield return new WaitForEndOfFrame();

		foreach ( AudioSource AAudio in ms_ListAmbientAudio )
		{
			AAudio.mute = false;
		}
	}
}
