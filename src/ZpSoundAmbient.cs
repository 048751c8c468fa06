/*
 * Mutes the AudioSources found under this object on wake. If effects are OFF it destroys them,
 * otherwise it registers each with ZpSoundController. Without a settings instance nothing changes.
 */
using UnityEngine;

public class ZpSoundAmbient : MonoBehaviour {

	private void Awake ()
	{
		AudioSource[] audios = gameObject.GetComponentsInChildren<AudioSource>();
		
		if( ZpSingleton<ZpSettingManager>.instance )
		{
			if (  ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.OFF )
			{
				foreach( AudioSource as_ in audios)
				{
					as_.mute =true;	
					Destroy(as_);
				}
				return;
			}
			
			foreach( AudioSource as_ in audios)
			{
				as_.mute =true;	
				// 그중에 사용될 엠비언트 컨로롤 목록을 정리하고 alive하는 시점에서 볼륨을 리로드
				ZpSoundController.RegisterAmbientAudio(as_);			
			}
		}
	}
}
