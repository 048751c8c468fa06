/*
 * Runs the logo scene. Start restores the BGM volume, shows the background and starts the logo
 * coroutine. That coroutine plays the first title clip and waits 2 s. It then starts a 0.5 s fade
 * and polls m_bCoroutine every frame until the fade coroutine clears it. Finally it switches to
 * the RESOLUTION scene.
 */
using UnityEngine;
using System.Collections;

public class ZpLogoScene : MonoBehaviour
{
    private float m_LimitTime = 2.5f;
    private AudioSource m_Player;

    private bool m_LogoComplete = false;
    private float m_CheckDeltaTime = 0.0f;
    private bool m_bCoroutine = false;

    public GameObject m_BG;
    public AudioClip[] m_BGM;
    public Fenreto.Utility.KKMoviePlayer m_kkMoviePlayer;

    void Awake()
    {
        
    }

    void Start()
    {
        // A positive "DefaultValue" means settings were saved before, so the stored BGM volume is
        // used (0.0 if that key is missing). Otherwise the volume starts at 0.5.
        int bIsInitialized = ZpPlayerPrefs.GetInt("DefaultValue", 0);
        if (bIsInitialized > 0)
        {
            ZpGameGlobals.m_SoundVolmn_BGM = ZpPlayerPrefs.GetFloat("SOUND_BGM", 0.0f);
        }
        else
        {
            ZpGameGlobals.m_SoundVolmn_BGM = 0.5f;
        }
        

        if (ZpSingleton<ZpSettingManager>.instance.BGM == Setting.ON)
        {
        }

        NGUITools.SetActive(m_BG, true);
        

        StartCoroutine("CoroutineLogoSceneProcess");
    }

	/// <summary>
	/// The index is checked against the clip array and for null. Each successful call adds a new
	/// non-looping AudioSource at the global BGM volume.
	/// </summary>
	void PlayTitleBGM(int logoType)
    {
        int index = logoType;
        if (m_BGM.Length > index && m_BGM[index] != null)
        {
            m_Player = gameObject.AddComponent<AudioSource>();
            m_Player.playOnAwake = false;
            m_Player.clip = m_BGM[index];
            m_Player.loop = false;
            m_Player.volume = ZpGameGlobals.m_SoundVolmn_BGM;
            m_Player.Play();
            ZpLog.Normal(ZpLog.E_Category.Sound, "[Sound] - " + m_Player.clip.name.ToString());
        }
    }

    void Update()
    {
    }

    IEnumerator CoroutineLogoSceneProcess()
    {
        PlayTitleBGM(0);
        yield return new WaitForSeconds(2.0f);
        FadeIn();

        while (m_bCoroutine)
        {
            yield return new WaitForEndOfFrame();
        }

        GotoNextScene();
    }

    void FadeIn()
    {
        // StartCoroutine runs CoroutineFadeIn up to its first yield at once. So m_bCoroutine is
        // already true when the logo coroutine reaches its wait loop.
        StartCoroutine(CoroutineFadeIn(0.0f, 0.5f));
    }

    IEnumerator CoroutineFadeIn(float _fDelay, float _fTime)
    {
        m_bCoroutine = true;

        yield return new WaitForSeconds(_fDelay);

        if (!ZpGlobals.GlobalGUIIsNull())
        {
            // The fade uses _fTime (0.5 s) and runs only if the global GUI exists. The flag is
            // cleared after the same wait either way.
            ZpGlobals.GlobalGUI.FadeOut(_fTime);
        }

        yield return new WaitForSeconds(_fTime);
        
        m_bCoroutine = false;
    }

    void GotoNextScene()
    {
        // load loader scene
        ZpGlobals.SceneM.m_SceneCurrent = ZpSceneManager.RMScene.RESOLUTION;
        // The current scene is set to RESOLUTION before EnterScene is asked to load it.
        ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.RESOLUTION);
    }
}
