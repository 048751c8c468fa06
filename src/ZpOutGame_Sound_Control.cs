using UnityEngine;
using System.Collections;
using System.Collections.Generic;   // Dictionary 사용

/// <summary>
/// Static sound facade. The first play call creates a "ZpSoundManager" object with two
/// AudioSources: a looping one for BGM and a one-shot one for effects. Clips are cached by key.
/// </summary>
public class ZpOutGame_Sound_Control : MonoBehaviour
{
    /// <summary>
    /// Folders are searched in this order and the first clip found wins.
    /// </summary>
    static string[] kPathSoundClip = { 
        "Sound/_BGM/", 
        "Sound/_Outgame/", 
        "Sound/_Voice/" };

		// 게임 오브젝트 화면에 출력하지 않는 대신 Dictionary로 소리 리소스를 캐시
	static Dictionary<eSoundClipKey, AudioClip> Audio_Clip_List = new Dictionary<eSoundClipKey, AudioClip>();

    static AudioSource BGM_Source;		// BGM에만 사용할 오디오 소스
    static AudioSource EFFECT_Source;		// BGM이 아닌 모든 소리에 사용할 오디오 소스

	static ZpOutGame_Sound_Control SoundManager = null;		//싱글톤으로 사용할 SoundManager 변수

    static bool IsBGMJoinCareer = true; // 필드에서 날라오는 BGM 이벤트 필터링 true면 재생 false면 탈출

    void OnDestroy()
    {
        // Clears the static cache so clips reload. Unity's null check on the destroyed
        // SoundManager then reports null, so the next play call builds a new object.
        Audio_Clip_List.Clear();
    }

	void Awake()								// 처음 초기화 함수로 Dictionary와 audioSource를 초기화
	{
		// Awake runs inside AddComponent, so both sources exist before CreateSoundManager returns.
		// Volumes are read only once, here.
		BGM_Source = gameObject.AddComponent<AudioSource>();
		EFFECT_Source = gameObject.AddComponent<AudioSource>();

        BGM_Source.playOnAwake = false;
        BGM_Source.loop = true;
        BGM_Source.volume = ZpGameGlobals.m_SoundVolmn_BGM;
        Debug.Log("BGM : " + ZpGameGlobals.m_SoundVolmn_BGM);

        EFFECT_Source.playOnAwake = false;
        EFFECT_Source.loop = false;
        EFFECT_Source.volume = ZpGameGlobals.m_SoundVolmn_EFF;
        Debug.Log("EFFECT : " + ZpGameGlobals.m_SoundVolmn_EFF);
	}

	// SoundManager 스크립트가 참조될 때 생성하는 함수
    static void CreateSoundManager()
    {
        GameObject SoundManagerObject = new GameObject("ZpSoundManager");
        ZpOutGame_Sound_Control tempControl = SoundManagerObject.AddComponent<ZpOutGame_Sound_Control>();

        if (tempControl != null)
        {
            SoundManager = tempControl;
        }
    }

    public static void PlayBGM(eSoundClipKey key)//배경음을 한번만 재생
    {
        // Singletone
        if (SoundManager == null)
        {
            CreateSoundManager();
        }

        // AudioClip 캐시하여 오디오클립 설정
        BGM_Source.clip = GetAudioClip(key);

        // The clip is assigned even when BGM is off, so ActiveBGMSound(true) can play it later.
        if (ZpSingleton<ZpSettingManager>.instance.BGM == Setting.ON)
        {
            // Static methods cannot start coroutines, so the by-name call runs on the instance.
            SoundManager.StartCoroutine("StartCoroutinePlayBGM");
        }
        else
        {
            BGM_Source.Stop();
        }

    }

    IEnumerator StartCoroutinePlayBGM()
    {
        BGM_Source.Stop();
        yield return new WaitForSeconds(0.5f);
        BGM_Source.Play();
    }

    public static void PlayEFFECT_SOUND(eSoundClipKey key)//Effect사운드를 한번만 재생
    {
        // Singletone
        if (SoundManager == null)
        {
            CreateSoundManager();
        }

        // The Join Career Mode sound plays only once. This class never sets the flag back to true.
        if (key == eSoundClipKey.eBGMSound_Join_Career_Mode)
        {
            if (IsBGMJoinCareer == false) // 하나만 재생해버림
            {
                return;
            }
            IsBGMJoinCareer = false;
        }

        // AudioClip 캐시하여 오디오클립 설정
        EFFECT_Source.clip = GetAudioClip(key);

        if (ZpSingleton<ZpSettingManager>.instance.EFFECT == Setting.ON)
        {
            SoundManager.StartCoroutine("StartCoroutinePlayEFFECT_SOUND");
        }
        else
        {
            EFFECT_Source.Stop();
        }
    }

    IEnumerator StartCoroutinePlayEFFECT_SOUND()
    {
        EFFECT_Source.Stop();
        yield return new WaitForSeconds(0.5f);
        EFFECT_Source.Play();
    }

    /// <summary>
    /// Call this only after a play call has created the sources; before that BGM_Source is null.
    /// </summary>
    public static void ActiveBGMSound(bool is_active)
    {
        if (is_active)
        {
            BGM_Source.Play();
        }
        else
        {
            BGM_Source.Stop();
        }
    }

    public static void ActiveEFFECTSound(bool is_active)
    {
        if (is_active)
        {
            EFFECT_Source.Play();
        }
        else
        {
            EFFECT_Source.Stop();
        }
    }

    // AudioClip 캐시하여 오디오클립 설정
    static AudioClip GetAudioClip(eSoundClipKey key)
    {
        if (Audio_Clip_List.ContainsKey(key))					// Dictionary에 사운드 리소스가 등록되어 있을 경우
        {
            return Audio_Clip_List[key];							// key로 저장된 AudioClip 호출
        }
        else                                                        // 등록안됨
        {
            return FirstLoadAudioClip(key);
        }
    }

    // AudioClip을 Dictionary에 저장한 적이 없을 때 리소스파일을 한번만 로딩(이후에는 캐시됨)
    static AudioClip FirstLoadAudioClip(eSoundClipKey key)
    {
        AudioClip audio_clip = null;

        foreach (string path in kPathSoundClip)					// 미리 정의한 사운드 경로에
        {
            // The file name comes from the key's description. AssetM must exist at this point.
            audio_clip = ZpGlobals.AssetM.LoadAudioClip(path + ZpUIHelper.GetDescription(key));	// enum key를 문자열화하여 파일 찾기
            if (audio_clip != null)							// 존재하면
            {
                Audio_Clip_List.Add(key, audio_clip);				// Dictionary에 저장 후
                return audio_clip;						// 리턴
            }
        }
        // Failed loads are not cached, so every later play of this key searches all three folders
        // again and sets a null clip.
        Debug.LogError("AudioClip Load Is Fail : " + key.ToString() + "___" + ZpUIHelper.GetDescription(key));
        return null;											// 파일이 없으면 null 리턴
    }
}
