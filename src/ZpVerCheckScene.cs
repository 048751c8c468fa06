/*
 * Version-check scene that either runs the patch flow or goes straight to the TITLE scene,
 * depending on AssetM.m_IsPatchMode. In patch mode, CoroutinePatch downloads the patch config and
 * waits until EVENT_PATCH_CONFIG_SUCCESS, registered as a listener in Start, sets
 * m_PatchConfigComplete. It then starts the patch and each frame drives the slider, labels and car
 * marker from AssetM's progress until m_IsPatchComplete. CoroutineLogin is a timed one-second bar
 * that ends by showing the Press panel, and PressButton_Title enters LOAD_MAIN.
 */
using UnityEngine;
using System.Collections;

public class ZpVerCheckScene : MonoBehaviour
{
    /// <summary>
    /// Elapsed seconds of the login bar, capped at 1 by CoroutineLogin, which also uses it directly
    /// as the bar value.
    /// </summary>
    private float m_deltaTime;

    public GameObject m_Login;
    public GameObject m_Progress;
    public GameObject m_Press;

    public UISlider   m_ProgressSlider;
    public GameObject m_ProgressCar;
    public UILabel    m_ProgressLabel;
    public UILabel    m_BottomLabel;
    public float      m_MinCar;
    public float      m_MaxCar;

    /// <summary>
    /// Set only by EVENT_PATCH_CONFIG_SUCCESS; CoroutinePatch polls it every frame.
    /// </summary>
    private bool      m_PatchConfigComplete;

    void Start()
    {
        // Registered before the early returns below, so the listener exists even when Start exits
        // early; OnDestroy removes it.
        ZpEventListener.AddListener( "EVENT_PATCH_CONFIG_SUCCESS", this );

        NGUITools.SetActive( m_Press, false );
        NGUITools.SetActive( m_Login, false );
        NGUITools.SetActive( m_Progress, false );

        // Unity objects test false when missing or destroyed, so without AssetM or Network the
        // scene stays with all three panels hidden.
        if( !ZpGlobals.AssetM )
            return;

        if( !ZpGlobals.Network )
            return;
                
        // 패치 작업
        if( ZpGlobals.AssetM.m_IsPatchMode )
        {
            // Started by name, so it can also be stopped by name with StopCoroutine.
            StartCoroutine( "CoroutinePatch" );
        }
        else
        {
            ZpGlobals.SceneM.EnterScene( ZpSceneManager.RMScene.TITLE );
        }
    }

    /// <summary>
    /// 버전 체크용 BGM재생
    /// </summary>
    IEnumerator CoroutinePlayBGM()
    {
        yield return new WaitForSeconds( 0.5f );

        var effectSound = this.gameObject.GetComponent<ZpPlaySound>();
        // Needs a ZpPlaySound on the same GameObject; the second sound starts 3 seconds after the
        // coroutine begins (0.5 + 2.5).
        effectSound.PlaySoundByIndex( 0 );

        yield return new WaitForSeconds( 2.5f );
        effectSound.PlaySoundByIndex( 1 );
    }

    IEnumerator CoroutineLoginStart()
    {
        m_ProgressLabel.text = "Checking";

        yield return new WaitForSeconds( 1f );

        // The version check is sent only when ConnectTCP reports success; otherwise the label
        // stays at "Checking".
        var AIsSuccess = ZpGlobals.Network.ConnectTCP();

        if( AIsSuccess )
        {
            ZpGlobals.Network.SendTCP_ClientVersionCheck();
        }
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener( this );
    }

    public void EVENT_PATCH_CONFIG_SUCCESS()
    {
        m_PatchConfigComplete  = true;
    }

    IEnumerator CoroutinePatch()
    {
        yield return new WaitForEndOfFrame();

        if( ZpGlobals.AssetM.m_IsPatchMode )
        {
          // 패치설정파일 다운로드            
            ZpGlobals.AssetM.DownloadPatchConfig();
        }

        // Polls once per frame until EVENT_PATCH_CONFIG_SUCCESS sets the flag.
        while( !m_PatchConfigComplete )   { yield return new WaitForEndOfFrame(); }
        
        m_ProgressSlider.sliderValue    = 0;

        // 패치리콰이어먼트
        ZpGlobals.AssetM.StartPatch();

        NGUITools.SetActive( m_Press, false );
        NGUITools.SetActive( m_Login, false );
        NGUITools.SetActive( m_Progress, true );
        float AProgressPREV             = 0;

        // 패치파일 다운로드
        while( !ZpGlobals.SceneManagerIsNull() )
        {
            float AProgress             = ZpGlobals.AssetM.m_ProgressPercent / 100.0f;
            AProgress                   = Mathf.Clamp( AProgress, 0f, 1f );
            // A drop in reported progress snaps the smoothed bar value back to 0 instead of easing
            // it down.
            if( AProgressPREV > AProgress )
            {
                AProgressPREV           = 0;
            }
            else
            {
                // Moves a fraction deltaTime*10 of the remaining gap each frame. At 60 fps that is
                // about a sixth, so 0.3 heading for 0.9 lands at 0.4. Lerp clamps the fraction, so
                // below 10 fps the bar jumps straight to the target.
                AProgressPREV           = Mathf.Lerp( AProgressPREV, AProgress, Time.deltaTime * 10f );
            }

            m_ProgressSlider.sliderValue    = AProgressPREV;
            m_BottomLabel.text              = ZpGlobals.AssetM.m_FileNameCurrent;
            // The label shows the raw truncated percent while the slider shows the smoothed value;
            // 0.456 becomes "45%".
            m_ProgressLabel.text            = ((int) (AProgress * 100f)) + "%";

            var fProgress = m_ProgressSlider.sliderValue;
            Vector3 CarPos = m_ProgressCar.transform.localPosition;
            // The slider value is raised to at least 0.1 with CMath.Max and passed with 0, 1,
            // m_MinCar and m_MaxCar to CMath.Cfit, whose result becomes the car's x.
            CarPos.x = CMath.Cfit( CMath.Max( fProgress, 0.1f ), 0f, 1f, m_MinCar, m_MaxCar );
            m_ProgressCar.transform.localPosition = CarPos;

            // 패치 끗
            if( ZpGlobals.AssetM.m_IsPatchComplete ) { break; }

            yield return new WaitForEndOfFrame();
        }

        // Reached after the patch completes, or if the scene manager disappears during the loop.
        ZpGlobals.SceneM.EnterScene( ZpSceneManager.RMScene.TITLE );
    }

    /// <summary>
    /// 버전 체크 진행할때의 로딩 바 진행
    /// </summary>
    IEnumerator CoroutineLogin()
    {
        m_ProgressSlider.sliderValue    = 0;

        while( !ZpGlobals.SceneManagerIsNull() )
        {
            // Advances by elapsed seconds, so the bar fills in about one second whatever the frame
            // rate.
            m_deltaTime = Mathf.Min( 1f, m_deltaTime + (Time.deltaTime * 1f));
            m_ProgressSlider.sliderValue    = m_deltaTime;

            var fProgress = m_ProgressSlider.sliderValue;
            Vector3 CarPos = m_ProgressCar.transform.localPosition;
            CarPos.x = CMath.Cfit( CMath.Max( fProgress, 0.1f ), 0f, 1f, m_MinCar, m_MaxCar );
            m_ProgressCar.transform.localPosition = CarPos;

            // 스트링
            if( fProgress > 0.2f )
            {
                // The thresholds are nested, so each later label overwrites the earlier one: 0.65
                // ends at "Login", and anything above 0.8 at "Complete".
                m_ProgressLabel.text = "Profile";

                if( fProgress > 0.4f )
                {
                    m_ProgressLabel.text = "Friends";

                    if( fProgress > 0.6f )
                    {
                        m_ProgressLabel.text = "Login";

                        if( fProgress > 0.8f )
                        {
                            m_ProgressLabel.text = "Complete";
                        }
                    }
                }
            }

            // 로그인 진행
            if( 1f <= m_deltaTime )
            {
                NGUITools.SetActive( m_Press, true );
                NGUITools.SetActive( m_Login, false );
                NGUITools.SetActive( m_Progress, false );

                foreach( Transform child in m_Press.transform )
                {
                    // Each child of the Press panel tweens between alpha 1 and 0.5 over 2 seconds,
                    // back and forth.
                    var compAlpha = TweenAlpha.Begin( child.gameObject, 2f, 0.5f );
                    compAlpha.from = 1f;
                    compAlpha.style = UITweener.Style.PingPong;
                }

                break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Goes to LOAD_MAIN, the only scene change in this class that does not go to TITLE.
    /// </summary>
    void PressButton_Title()
    {
        // 타이틀 진입
        ZpGlobals.SceneM.EnterScene( ZpSceneManager.RMScene.LOAD_MAIN );
    }
}
