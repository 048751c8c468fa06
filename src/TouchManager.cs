/*
 * Drives the in-race touch HUD: the drift and nitro gauge, the start-booster and fire-booster
 * buttons, the steering, pause and auto buttons, the puzzle pickup notice and career-mode guide
 * markers. Awake registers this component with ZpEventListener under names that match its own
 * methods, so outside systems push gauge values, gauge levels and show/hide requests in by name,
 * and button handlers broadcast presses back out. Gauge values are not drawn directly:
 * EVENT_GUI_DRIFT_GAUGE stores a target, and every Update calls UpdateBoosterGauge, which eases
 * the sprite fills toward that target by a fraction of the remaining gap per frame. This easing is
 * held off until the start gauge-up sequence has finished. Two gauge layouts are chosen by the
 * game manager's m_bUsingTouchScreenA flag: a two-segment bar whose particle slides along a line,
 * or a multi-segment gauge measured in segment units (target × 3) whose particle orbits a pivot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TouchManager:MonoBehaviour
{
	private enum State
	{
		IDLE,
		DRIFT_ON,
		DRIFT_CAPABLE,
		END
	}

	//============================================================
	// Constant
	
	const string m_ConstDriftButtonName = "DriftRight_Btn";
	
	//============================================================
	// Reference
	
	public Camera	m_Cam;				// 주로 touchup, down 등에 이용...
	/// <summary>
	/// Hidden whenever drift gauge mode is on and shown when it is off; Awake also hides it in
	/// career mode.
	/// </summary>
	public GameObject m_ObjectConsume1;
	/// <summary>
	/// Toggled opposite to drift gauge mode. Element 0 is used as the guide target for every
	/// item-use career condition, so the array needs at least one entry when career guides are set
	/// up.
	/// </summary>
	public GameObject []m_ObjectItemUse;
	public GameObject m_ObjectSteerR;
	public GameObject m_ObjectSteerL;
	/// <summary>
	/// Parked one screen width off to the right in Awake and slid to local zero by EnableTouchUI;
	/// m_LeftUI mirrors it on the left.
	/// </summary>
	public GameObject m_RightUI;
	public GameObject m_LeftUI;
	public GameObject m_RandomItemBlockCollider;
	public GameObject m_ObjectStartBooster;
	public GameObject m_ObjectDriftButton;
	public GameObject m_ObjectGaugeRoot;
	public UIImageButton m_ButtonFireBooster;
	public UISprite m_SpriteGaugeTemp;
	/// <summary>
	/// First gauge segment. Each segment's fillAmount covers one unit of the total, so a layout-A
	/// target of 0.5 (1.5 units) means this one full and m_SpriteGauge2 at half.
	/// </summary>
	public UISprite m_SpriteGauge;
	public UISprite m_SpriteGauge2;
	public UISprite m_SpriteGaugeBG;
	public UISprite m_SprHighLight;
	public UISprite m_SprSeperator;
	public UISprite m_SprSeperator2;
	/// <summary>
	/// In the linear layout its local position is lerped between the min and max points below. In
	/// the radial layout it is rotated around m_ObjectGaugeBurning_Pivot instead.
	/// </summary>
	public ParticleEmitter m_ParticleGauge;
	public ParticleEmitter m_ParticleGetBooster;
	public UISprite m_SprGaugeupText;
	public Animation m_AnimGaugeGain;
	public Animation m_AnimGetNitro;
	public Animation m_AnimGaugeFull;
	
	public GameObject m_PauseBtn;
	public GameObject m_AutoBtn;
	public GameObject m_PuzzleNotification;
	public UISprite   m_SpriteGetPuzzle;
	public UILabel    m_LabelGetPuzzle;
	
	public ZpCareerMode_MissionList_PlayGameUI m_careerModeMissionList;

	/// <summary>
	/// Found by keyword search in Awake rather than assigned in the inspector; SetButtonSpriteName
	/// writes all of its sprite states.
	/// </summary>
	private UIImageButton m_ButtonDrift;
	private GameObject	m_ObjectDriftRight;	
	private UISprite		m_SpriteDriftButton;

	/// <summary>
	/// Authored scales captured in Awake before any tween runs, so the click and pop tweens can
	/// settle back to them.
	/// </summary>
	private Vector3 m_LocalScaleStartBooster;
	private Vector3 m_LocalScaleFireBooster;
	private Vector3 m_LocalScaleDriftButton;
	
	/// <summary>
	/// Gates every gauge event handler; set only through EVENT_GUI_ENABLE_DRIFT_GAUGE.
	/// </summary>
	private bool	m_IsDriftGaugeMode;
	/// <summary>
	/// True from the start of CoroutineEnableStartBooster until the end of
	/// CoroutineDisableStartBooster, while the drift button is hidden; it blocks the drift pulse
	/// animation.
	/// </summary>
	private bool m_IsStartBoosterMode;

	//
	private float m_fGauge;
	/// <summary>
	/// Target for the preview ("temp") sprites. It falls back to m_fGauge when given a negative
	/// value, and EVENT_GUI_DRIFT_GAUGE overwrites it along with m_fGauge.
	/// </summary>
	private float m_fGaugeTemp;
	/// <summary>
	/// Divisor for the main gauge easing. Each frame closes 1/divisor of the remaining gap, e.g.
	/// target 0.8, fill 0.5, divisor 10 gives a step of 0.03. EVENT_GUI_DRIFT_GAUGE resets it to
	/// 10.
	/// </summary>
	private float m_fGaugeDevide;
	/// <summary>
	/// Divisor for the preview easing in the linear layout. It starts at 10 in Awake and is chosen
	/// by jump size in EVENT_GUI_DRIFT_GAUGE_TEMP.
	/// </summary>
	private float m_fGaugeTempDevide;

	/// <summary>
	/// Real-time stamp of the last accepted horn press, used for the 0.3 second debounce.
	/// </summary>
	private	float m_ExecutePressedTime;
	
	/// <summary>
	/// Set from outside through EVENT_GUI_DRIFT_GAUGE_UPDATE_ENABLE. When false, both value and
	/// level updates are ignored, but preview updates are not.
	/// </summary>
	private bool m_EnableGaugeUpdate = true;


	/// <summary>
	/// The min point is the particle's authored position. Awake places the max point one gauge
	/// sprite height (atlas outer height) above it on the same x and z.
	/// </summary>
	private Vector3 m_vMinLocalPosGuageParticle;
	private Vector3 m_vMaxLocalPosGuageParticle;
	
	/// <summary>
	/// Applied as both min and max particle size on every EVENT_GUI_DRIFT_GAUGE.
	/// </summary>
	private float m_fGaugeParticleSizeNormal = 0.1f;
	private float m_fGaugeParticleSizeBoost = 0.15f;
	
	/// <summary>
	/// One full screen width to the right of local zero; m_vHidePosLeft is the mirror on the left.
	/// </summary>
	private	Vector3 m_vHidePosRight 		= new Vector3(Screen.width, 0, 0);
	private Vector3 m_vHidePosLeft 		= new Vector3(-Screen.width, 0, 0);
	
	/// <summary>
	/// Heights where the get-booster burst plays: 63 for level 1 and 200 for any other level, both
	/// set in Awake.
	/// </summary>
	private Vector3 m_vLocalPosGetBoosterParticleLv1;
	private Vector3 m_vLocalPosGetBoosterParticleLv2;
	
	/// <summary>
	/// Index 0 is the idle drift button, 1 is drifting, 2 is drift available. The _new set is used
	/// when the game manager reports touch layout A.
	/// </summary>
	private	string[] m_ArraySpriteName = { "Drift_L", "Drift_L_01", "Drift_L_02" };
	private	string[] m_ArraySpriteNameNew = { "Drift_L_new", "Drift_L_01_new", "Drift_L_02_new" };
	
	public GameObject m_ObjectGaugeBurning_Pivot;
	
	/// <summary>
	/// Cached pivot and particle transforms for the radial layout's RotateAround calls.
	/// </summary>
	private	Transform m_TransformGaugeBurningPivot;
	
	private Transform m_TransformParticleGauge;
	
	/// <summary>
	/// Latches on the first start-booster press. It stops repeat presses from broadcasting again,
	/// and when still false as the button is withdrawn, it reports the start-boost condition as
	/// missed.
	/// </summary>
	private bool m_bPressStartBoost;
	/// <summary>
	/// Angle that aligns the orbiting particle with the gauge's end value after the start sequence,
	/// as a fraction of one turn.
	/// </summary>
	private float m_fGaugeBurningAngleByStartBooster;
	private float m_fGaugeBurningPrevAngle;
	private float m_fGaugeBurningCurrentAngle;
	private float m_fGaugeBurningGapAngle;
	
	/// <summary>
	/// Extra segments used only by layout A: Gauge3 and Gauge4 extend the main bar, and Temp2 to
	/// Temp4 extend the preview.
	/// </summary>
	public UISprite m_SpriteGauge3;
    public UISprite m_SpriteGauge4;
    public UISprite m_SpriteGaugeTemp2;
    public UISprite m_SpriteGaugeTemp3;
    public UISprite m_SpriteGaugeTemp4;
	
	/// <summary>
	/// Last preview target handled by UpdateBoosterGauge. The layout-A branch stores it already
	/// multiplied by 3.
	/// </summary>
	private float m_fPrevGaugeTemp;
	
	/// <summary>
	/// Set by the tween-finished callbacks ShowTouchUIEnd and HideTouchUIEnd. The career guide
	/// coroutine waits on it before placing markers.
	/// </summary>
	private bool m_bUIEnable = false;
	
	/// <summary>
	/// Steering press flags, polled by CoroutineCheckReleaseButton to force a release once no
	/// touches remain.
	/// </summary>
	private bool m_bLeftBtnPress = false;
	private bool m_bRightBtnPress = false;
	
	private bool m_OnMouseState = false;
	
	//레벨 체크
	private int m_OldGaugeLevel = 0;
	
	/// <summary>
	/// Starts true so easing runs from the first frame. It is false only while
	/// CoroutineGaugeupSequence drives the fills itself.
	/// </summary>
	private	bool m_IsCompleteStartGaugeUpSequence = true;

	// 시간 간격으로 트윈이동...
	private void AnimationScaleStart( GameObject InTarget ){
		// Looping pulse between 0.9× and 1.25× of unit scale, 0.25 s per leg. It keeps going until
		// AnimationScaleEnd replaces it with a one-shot tween.
		TweenScale tween = TweenScale.Begin(InTarget, 0.25f, Vector3.one*1.25f);
		tween.from = Vector3.one*0.9f;
		tween.method = UITweener.Method.EaseIn;
		tween.style = UITweener.Style.PingPong;
	}
	
	private void AnimationScaleEnd( GameObject InTarget ){
		// Returns the target to unit scale, not its captured authored scale.
		TweenScale tween = TweenScale.Begin(InTarget, 0.25f, Vector3.one);
		tween.method = UITweener.Method.EaseIn;
		tween.style = UITweener.Style.Once;
	}
	
	private void AnimationScaleClick( GameObject InTarget , Vector3 InLocalScale){
		// Click pop: jumps to 1.35× the given scale and eases back down to it over 0.25 s.
		TweenScale tween = TweenScale.Begin(InTarget, 0.25f, InLocalScale);
		tween.from = InLocalScale*1.35f;
		tween.method = UITweener.Method.EaseIn;
		tween.style = UITweener.Style.Once;
	}
	
	private IEnumerator CoroutineAnimationScale( GameObject InTarget , Vector3 InLocalScale , float fDuration){
		// Grows to 1.25× the given scale, waits the same duration, then eases to unit scale rather
		// than back to InLocalScale.
		TweenScale ATween = TweenScale.Begin( InTarget, fDuration, InLocalScale*1.25f);
		ATween.method = UITweener.Method.EaseIn;
		ATween.style = UITweener.Style.Once;
		
		yield return new WaitForSeconds( fDuration );
		
		ATween = TweenScale.Begin( InTarget, fDuration, Vector3.one );
		ATween.method = UITweener.Method.EaseOut;
	}
	
	/// <summary>
	/// Takes a gauge level (0 to 3) and switches the fire-booster button to match. Repeated levels
	/// are dropped through m_OldGaugeLevel, and the level-up sound and career guide only react when
	/// the level rises. Level 0 hides the button, 1 shows it green, 2 blue, and 3 or more red with
	/// the looping full-gauge animation.
	/// </summary>
	private void EVENT_GUI_DRIFT_GAUGE_LEVEL( int InLevel )
	{
		if ( m_IsDriftGaugeMode==false ) return;
		if ( m_EnableGaugeUpdate==false ) return;
		if ( m_OldGaugeLevel==InLevel ) return;
		
		if( InLevel > m_OldGaugeLevel ) {
			if( ZpGameGlobals.m_ScriptSC != null ) {
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.LEVELUP );
				
				// 레벨 증가한 시점에 드리프트 부스트 사용 경험 미션을 수행한 상태가 아닌 경우
				if( InLevel > 0 && ZpCareerManager.IsCareerModeGame()) {
					bool containCondition = false;
					switch(InLevel) {
					case 1:
						containCondition = ZpCareerManager.instance.IsContainCondition(ConditionType.FIRST_NITRO_USE_COUNT); break;
					case 2:
						containCondition = ZpCareerManager.instance.IsContainCondition(ConditionType.SECOND_NITRO_USE_COUNT); break;
					case 3:
						containCondition = ZpCareerManager.instance.IsContainCondition(ConditionType.THIRD_NITRO_USE_COUNT); break;
					}

					if(containCondition) {
						List<ZpCareerMode_ConditionGuide> guideList = ZpCareerManager.instance.ShowCareerModeConditionGuide(true, ZpCareerManager.instance.GetCareerConditionTypeList_NitroBooster());
						if(guideList != null) {
							for(int i = 0; i < guideList.Count; ++i) {
								ZpCareerMode_ConditionGuide g = guideList[i];
								// Guide text is a format string; the new level fills its {0} slot.
								g.SetText(string.Format(g.Text, InLevel));
							}	
						}
					}
					else {
						ZpCareerManager.instance.ShowCareerModeConditionGuide(false, ZpCareerManager.instance.GetCareerConditionTypeList_NitroBooster());
					}
				}
			}
		}
		
		// 현재 레벨 확인하여 나이트로 UI 셋팅~
		if ( InLevel < 1 ) {
			m_ButtonFireBooster.gameObject.SetActive(false);
			m_ButtonFireBooster.isEnabled = false;
			m_ParticleGetBooster.emit = false;
			
			m_AnimGaugeFull.Stop();
			m_AnimGaugeFull.gameObject.SetActive(false);
		}
		else if( InLevel < 2 ) {
			m_ButtonFireBooster.gameObject.SetActive(true);
			m_ButtonFireBooster.isEnabled = true;
			
			// Started by name with the level as argument, so each level-up gets its own burst
			// routine.
			StartCoroutine("CoroutineShowGetBoosterEffect", InLevel);
			
			// 게이지 1 레벨
			m_ButtonFireBooster.disabledSprite = "Gauge_Btn_Green";
			m_ButtonFireBooster.normalSprite = "Gauge_Btn_Green";
			m_ButtonFireBooster.hoverSprite = "Gauge_Btn_Green";
			m_ButtonFireBooster.pressedSprite = "Gauge_Btn_Green";
			m_ButtonFireBooster.GetComponentInChildren<UISprite>().spriteName = "Gauge_Btn_Green";
			
			StartCoroutine( CoroutineAnimationScale( m_ButtonFireBooster.gameObject , m_LocalScaleStartBooster , 0.25f) );
			
			// Stopping by name before starting restarts the nitro effect from the beginning if it
			// was still playing.
			StopCoroutine( "CoroutinePlayGetNitroEffect" );
			StartCoroutine( "CoroutinePlayGetNitroEffect" );
			
			m_AnimGaugeFull.Stop();
			m_AnimGaugeFull.gameObject.SetActive(false);
			
			if( ZpGameGlobals.m_ScriptSC != null ) {
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.ITEM_GET );
			}
		}
		else if( InLevel < 3 ) {
			m_ButtonFireBooster.gameObject.SetActive(true);
			m_ButtonFireBooster.isEnabled = true;
			
			StartCoroutine("CoroutineShowGetBoosterEffect", InLevel);
			
			// 게이지 2 레벨
			m_ButtonFireBooster.disabledSprite = "Gauge_Btn_Blue";
			m_ButtonFireBooster.normalSprite = "Gauge_Btn_Blue";
			m_ButtonFireBooster.hoverSprite = "Gauge_Btn_Blue";
			m_ButtonFireBooster.pressedSprite = "Gauge_Btn_Blue";
			m_ButtonFireBooster.GetComponentInChildren<UISprite>().spriteName = "Gauge_Btn_Blue";
			
			StartCoroutine( CoroutineAnimationScale( m_ButtonFireBooster.gameObject , m_LocalScaleStartBooster , 0.25f) );

			StopCoroutine( "CoroutinePlayGetNitroEffect" );
			StartCoroutine( "CoroutinePlayGetNitroEffect" );
			
			m_AnimGaugeFull.Stop();
			m_AnimGaugeFull.gameObject.SetActive(false);
			
			if( ZpGameGlobals.m_ScriptSC != null ) {
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.ITEM_GET );
			}
		}
		else {
			m_ButtonFireBooster.gameObject.SetActive(true);
			m_ButtonFireBooster.isEnabled = true;
			// At the top level the gauge-tip particle stops emitting, and the looping full
			// animation takes over.
			m_ParticleGauge.emit = false;
			
			StartCoroutine("CoroutineShowGetBoosterEffect", InLevel);

			// 게이지 3 레벨
			m_ButtonFireBooster.disabledSprite = "Gauge_Btn_Red";
			m_ButtonFireBooster.normalSprite = "Gauge_Btn_Red";
			m_ButtonFireBooster.hoverSprite = "Gauge_Btn_Red";
			m_ButtonFireBooster.pressedSprite = "Gauge_Btn_Red";
			m_ButtonFireBooster.GetComponentInChildren<UISprite>().spriteName = "Gauge_Btn_Red";
			
			StartCoroutine( CoroutineAnimationScale( m_ButtonFireBooster.gameObject , m_LocalScaleStartBooster , 0.25f) );

			m_AnimGaugeFull.gameObject.SetActive(true);
			// Forces the clip to loop so the full-gauge glow lasts until a lower level stops it.
			m_AnimGaugeFull.clip.wrapMode = WrapMode.Loop;
			m_AnimGaugeFull.Rewind();
			m_AnimGaugeFull.Play();
			
			if( ZpGameGlobals.m_ScriptSC != null ) {
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.LEVELUP );
			}
		}
		
		// Recorded last, so an early return from the mode checks leaves the old level in place and
		// the next call compares against it.
		m_OldGaugeLevel = InLevel;
	}
	
	// 게이지 레벨업 연출 코루틴
	private IEnumerator CoroutineShowGetBoosterEffect( int InLevel )
	{
		// Level 1 uses the lower burst height (63) and every other level the higher one (200). The
		// burst waits until the gauge particle has climbed to that height, emits for 0.5 s, then
		// broadcasts the tutorial nitro-full event.
		Vector3 vPos = InLevel == 1 ? m_vLocalPosGetBoosterParticleLv1 : m_vLocalPosGetBoosterParticleLv2;
		
		m_ParticleGetBooster.transform.localPosition = vPos;
		
		while (m_ParticleGauge.transform.localPosition.y < vPos.y)
		{
			yield return new WaitForEndOfFrame();
		}
		
		m_ParticleGetBooster.emit = true;
		
		yield return new WaitForSeconds(0.5f);
		
		m_ParticleGetBooster.emit = false;
		
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_NITRO_GAUGE_FULL.ToString());
	}
	
	// 나이트로 획득 연출 코루틴
	// 각종 비활성화는.. 애니메이션 매니저에서....
	private IEnumerator CoroutinePlayGetNitroEffect()
	{
		// Clip length is read before playing so the object is hidden exactly when one pass ends.
		float AAnimLength = m_AnimGetNitro.clip.length;
        
		m_AnimGetNitro.gameObject.SetActive( true );
		m_AnimGetNitro.Rewind();
		m_AnimGetNitro.Play();
		
		yield return new WaitForSeconds( AAnimLength );

		m_AnimGetNitro.Stop();
		m_AnimGetNitro.gameObject.SetActive( false );
	}
	
	private void EVENT_GUI_DRIFT_GAUGE_UPDATE_ENABLE( bool InEnable )
	{
		// Only the value and level handlers read this flag.
		m_EnableGaugeUpdate = InEnable;
	}
	
	/// <summary>
	/// Sets both the main target and the preview target to the same amount, so a pending preview
	/// jumps to the committed value. The easing divisor is fixed at 10 here whatever the jump size.
	/// </summary>
	private void EVENT_GUI_DRIFT_GAUGE( float InAmount )
	{
		if ( m_IsDriftGaugeMode==false ) return;
		if ( m_EnableGaugeUpdate==false ) return;
		
		m_fGauge = InAmount;
		m_fGaugeTemp = InAmount;
		
		float AVal = Math.Abs( InAmount - m_SpriteGauge.fillAmount );

			m_fGaugeDevide = 10.0f;
		
		SetParticleFact( m_fGaugeParticleSizeNormal, m_fGaugeParticleSizeNormal );
	}
	
	private void EVENT_GUI_DRIFT_GAUGE_TEMP( float InAmount, bool InBooster )
	{
		if ( m_IsDriftGaugeMode==false ) return;
		
		// A negative amount means no preview; the preview then tracks the committed gauge
		// m_fGauge.
		m_fGaugeTemp = InAmount;
		if (m_fGaugeTemp < 0)
		{
			m_fGaugeTemp = m_fGauge;
		}
		
		// Bigger jumps get a bigger divisor and so a slower, smoother approach. For example, from
		// fill 0.1 to 0.9 the gap is 0.8, giving 30; a gap of 0.3 gives 20; a gap of 0.1 gives 10.
		float AVal = Math.Abs( InAmount - m_SpriteGaugeTemp.fillAmount );
		if (AVal >= 0.7f)
		{
			m_fGaugeTempDevide = 30.0f;
		}	
		else if(AVal > 0.2f)
		{
			m_fGaugeTempDevide = 20.0f;
		}
		else
		{
			m_fGaugeTempDevide = 10.0f;
		}
		
		// Booster previews always use the quick divisor of 10, whatever the jump.
		if ( InBooster == true )
			m_fGaugeTempDevide = 10.0f;
	}
	
	private void EVENT_GUI_ENABLE_DRIFT_GAUGE( bool IsEnable )
	{
		// Consume and item-use buttons share the screen area with the gauge, so they are always
		// shown in the opposite state.
		m_ObjectConsume1.SetActive( !IsEnable );

		for ( int ai = 0; ai < m_ObjectItemUse.Length; ai++ )
		m_ObjectItemUse[ai].SetActive( !IsEnable );
		
		m_ObjectGaugeRoot.SetActive( IsEnable );
		
		m_IsDriftGaugeMode = IsEnable;
	}
	
	private void EVENT_GUI_DRIFT_GAUGE_EFFECT()
	{
		// Restarts the gain animation by name if it is already playing.
		StopCoroutine( "CoroutinePlayGaugeEffect" );
		StartCoroutine( "CoroutinePlayGaugeEffect" );
	}
	
	private IEnumerator CoroutinePlayGaugeEffect()
	{
		float AAnimLength = m_AnimGaugeGain.clip.length;
        
		m_AnimGaugeGain.gameObject.SetActive( true );
		m_AnimGaugeGain.Rewind();
		m_AnimGaugeGain.Play();
		
		yield return new WaitForSeconds( AAnimLength );
		
		m_AnimGaugeGain.Stop();
		m_AnimGaugeGain.gameObject.SetActive( false );
	}
	
	private void EVENT_GUI_START_GAUGEUP_SEQUENCE( float InPercent )
	{
		// A positive percent starts the sweep and holds off normal easing. Zero or less skips the
		// sweep and marks it complete at once, so UpdateBoosterGauge proceeds.
		if ( InPercent>float.Epsilon ) {
			m_IsCompleteStartGaugeUpSequence = false;

			StopCoroutine("CoroutineGaugeupSequence");
			StartCoroutine("CoroutineGaugeupSequence", InPercent );
		}
		else {
			m_IsCompleteStartGaugeUpSequence = true;
		}
	}
	
	// 게임 시작시 게이지업...
	// sprGaugeup_text 는 active 상태 갱신을 위해 항상 활성화시켜놓는다.
	private	IEnumerator CoroutineGaugeupSequence( float InPercent )
	{
		// Start-of-race sweep: the gauge runs up to full and then down to InPercent before normal
		// easing resumes. The gauge-up text is popped in at its current scale.
		m_SprGaugeupText.enabled = true;
		AnimationScaleClick( m_SprGaugeupText.gameObject, m_SprGaugeupText.transform.localScale ); 
		
		// Cleared first so the sweep always starts from empty.
		m_SpriteGauge.fillAmount = 0.0f;
		
		float AGauge = 0.0f;
		
        // 우측 조이스틱
        if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 0 ){
		// Layout with control type 0: AGauge counts in segment units from 0 to 3 at 3 units per
		// second, so the climb takes about one second. Each unit fills the next of the three
		// segments.
		while( true )
		{
			AGauge += Time.deltaTime*3.0f;
			
			if( AGauge <= 1 ){
				m_SpriteGauge.fillAmount = AGauge;
			}
			else if( AGauge <= 2 ){
				m_SpriteGauge.fillAmount = 1.0f;
				m_SpriteGauge2.fillAmount = AGauge - 1;
			}
			else if( AGauge < 3 ){
				m_SpriteGauge2.fillAmount = 1.0f;
				m_SpriteGauge3.fillAmount = AGauge - 2;
			}
			else {
				m_SpriteGauge3.fillAmount = 1.0f;
				// Clamped to exactly 3 so the descent starts from a full gauge, whatever the last
				// frame's overshoot.
				AGauge = 3;
				break;
			}
			
            yield return new WaitForEndOfFrame();
		}
		
		while( true )
		{
			AGauge -= Time.deltaTime*3.0f;
			
			// The descent stops at InPercent × 3. For example, InPercent 0.5 stops at 1.5: Gauge3
			// is cleared on the way down, and Gauge2 ends half full.
			if (AGauge >= ( InPercent*3 ))
			{
				if (AGauge >= 2)
				{
					m_SpriteGauge3.fillAmount = AGauge - 2;
				}
				else if (AGauge >= 1)
				{
					m_SpriteGauge3.fillAmount = 0.0f;
					m_SpriteGauge2.fillAmount = AGauge - 1;
				}
				else if (AGauge > 0)
				{
					m_SpriteGauge2.fillAmount = 0.0f;
					m_SpriteGauge.fillAmount = AGauge;
				}
			}
			else
			{
				// Snaps to the exact end value in case the last frame stepped past it.
				AGauge = (InPercent*3);
				
				if (AGauge < 1)
				{
					m_SpriteGauge.fillAmount = AGauge;
				}
				else if (AGauge < 2)
				{
					m_SpriteGauge2.fillAmount = AGauge - 1;
				}
				else if (AGauge <= 3)
				{
					m_SpriteGauge3.fillAmount = AGauge - 2;
				}
				
				// Turns the end value into a rotation. For 1.5 units: 540 mod 360 = 180. The
				// particle is swung by the negative of that around the pivot so it sits at the
				// gauge's end point.
				m_fGaugeBurningAngleByStartBooster = (AGauge * 360)%360;
				m_TransformParticleGauge.RotateAround(m_TransformGaugeBurningPivot.position, Vector3.forward, -m_fGaugeBurningAngleByStartBooster);
				
				break;
			}
			
            yield return new WaitForEndOfFrame();
		}
        }
        // 터치
        else {
            // Single-segment layout: fills at 1 unit per second to full, then drains at the same
            // rate to InPercent. Float.Epsilon tolerance guards both ends.
            while( true )
            {
                m_SpriteGauge.fillAmount += Time.deltaTime * 1.0f;
                
                if( m_SpriteGauge.fillAmount + float.Epsilon >= 1.0f ){
                    m_SpriteGauge.fillAmount = 1.0f;
                    break;
                }

                yield return new WaitForEndOfFrame();
            }
            
            while( true )
            {
                m_SpriteGauge.fillAmount -= Time.deltaTime * 1.0f;

                if( m_SpriteGauge.fillAmount - float.Epsilon <= InPercent ){
                    m_SpriteGauge.fillAmount = InPercent;
                    break;
                }
            
                yield return new WaitForEndOfFrame();
            }
        }
        
		// Tells listeners the sweep is done and where it stopped.
		ZpEventListener.Broadcast("OnInitialGaugeComplete" , InPercent);
		
		yield return new WaitForSeconds(1.0f);
		
		// The gauge-up text is destroyed a second later, after its pop has been seen.
		Destroy( m_SprGaugeupText.gameObject );
		
		// The target is set to the end value so easing starts with no gap and no jump.
		m_fGauge = InPercent;
		
		m_IsCompleteStartGaugeUpSequence = true;
		
		// Signals the game manager that the start sequence UI is finished.
		ZpGameGlobals.m_ScriptGM.m_bStartSignalDone = true;
	}
	
	void EVENT_GUI_ACTIVE_START_BOOSTER( bool IsActive )
	{
		if ( IsActive )
		{
			StartCoroutine("CoroutineEnableStartBooster");
		}
		else 
		{
			StartCoroutine("CoroutineDisableStartBooster");
		}
	}
	
	void EVENT_GUI_DISABLE_START_BOOSTER()
	{
		// Only disables input; the button stays visible until CoroutineDisableStartBooster fades
		// it.
		UIImageButton aStartButton = m_ObjectStartBooster.GetComponent<UIImageButton>();
		aStartButton.isEnabled = false;
	}
	
	private IEnumerator CoroutineEnableStartBooster()
	{
		// Start booster display: the drift button is swapped out for the start-booster button.
		// That button stays unpressable for its first 2 seconds and then pops to show it is live.
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_START.ToString());
		
		// 스타트 부스터 출력~ 2초 활성화 할 동안 부스터도 활성화 되어 있을것임~
		m_ObjectDriftButton.SetActive( false );
		m_ObjectStartBooster.SetActive(true);
		
		m_IsStartBoosterMode = true;
		
		UIImageButton aStartButton = m_ObjectStartBooster.GetComponent<UIImageButton>();
		
		aStartButton.isEnabled = false;
		yield return new WaitForSeconds(2.0f);
		aStartButton.isEnabled = true;
		
		AnimationScaleClick( m_ObjectStartBooster , m_LocalScaleStartBooster );
	}
	
	private IEnumerator CoroutineDisableStartBooster()
	{
		// After 1 s the button is disabled and faded out over 0.5 s. If it was never pressed,
		// career mode records the start boost as not used. A second later the drift button comes
		// back with a pop and the mode flag clears.
		yield return new WaitForSeconds(1.0f);
		
		UIImageButton aStartButton = m_ObjectStartBooster.GetComponent<UIImageButton>();
		aStartButton.isEnabled = false;
		
		TweenAlpha.Begin(m_ObjectStartBooster, 0.5f , 0.0f );
		
		if( !m_bPressStartBoost && ZpCareerManager.IsCareerModeGame() )
			ZpCareerManager.instance.UpdateConditionData(ConditionType.START_BOOST_USE_COUNT, false, true);

		yield return new WaitForSeconds(1.0f);
		
		m_ObjectDriftButton.SetActive( true );
		m_ObjectStartBooster.SetActive( false );
		
		m_IsStartBoosterMode = false;
		
		// 드리프트 버튼 연출 활성화?
		AnimationScaleClick( m_ObjectDriftButton , m_LocalScaleDriftButton ) ;
	}
	
	private void EVENT_GUI_ANIMATION_MAGIC( bool InActive )
	{
		// The magic, steer and item-use pulses are suppressed while the gauge replaces those
		// buttons.
		if ( m_IsDriftGaugeMode ) return;
		
		if ( InActive ) {
			AnimationScaleStart( m_ObjectConsume1 );
		}else {
			AnimationScaleEnd( m_ObjectConsume1 );
		}
	}
	
	private void EVENT_GUI_ANIMATION_STEER( bool InActive )
	{
		if ( m_IsDriftGaugeMode ) return;
		
		if ( InActive ) {
			AnimationScaleStart( m_ObjectSteerR );
			AnimationScaleStart( m_ObjectSteerL );
		}else {
			AnimationScaleEnd( m_ObjectSteerR );
			AnimationScaleEnd( m_ObjectSteerL );
		}
	}
	
	private void EVENT_GUI_ANIMATION_DRIFT( bool InActive )
	{
		// Drift pulses are skipped while the start booster is showing, since the drift button is
		// hidden then.
		if (m_IsStartBoosterMode ) return;
		
		if ( InActive ) {
			AnimationScaleStart( m_ObjectDriftRight );
		}else {
			AnimationScaleEnd( m_ObjectDriftRight );
		}
	}
	
	private void EVENT_GUI_ANIMATION_ITEMUSE( bool InActive )
	{
		if ( m_IsDriftGaugeMode ) return;
		
		if ( InActive ) {
			for ( int ai = 0; ai < m_ObjectItemUse.Length; ai++ )
				AnimationScaleStart( m_ObjectItemUse[ai] );
		}else {
			for ( int ai = 0; ai < m_ObjectItemUse.Length; ai++ )
				AnimationScaleEnd( m_ObjectItemUse[ai] );
		}
	}

	private void EVENT_GUI_RANDOMITEM_UNBLOCK(  )
	{
		// Turns off the collider object that blocks random-item taps.
		NGUITools.SetActive( m_RandomItemBlockCollider , false );
	}

	void EVENT_GUI_ACTIVE_PAUSEBTN( bool _bActive )
	{
		// Pause button: the object is always made active. Showing snaps scale to zero and bounces
		// to one over 0.5 s; hiding shrinks it to zero over 0.2 s. The collider follows the flag,
		// so a hidden button cannot be tapped.
		NGUITools.SetActive( m_PauseBtn , true );
		if( _bActive ) 
            m_PauseBtn.transform.localScale = Vector3.zero;
		TweenScale.Begin( m_PauseBtn , _bActive ? 0.5f : 0.2f , _bActive ? Vector3.one : Vector3.zero ).method = _bActive ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;
		m_PauseBtn.collider.enabled = _bActive;
	}
	
	void EVENT_GUI_ACTIVE_AUTOBTN( bool _bActive )
	{
		// Same show and hide as the pause button. Showing it also reapplies a saved auto-mode
		// preference.
		NGUITools.SetActive( m_AutoBtn , true );
		if( _bActive ) 
            m_AutoBtn.transform.localScale = Vector3.zero;
		TweenScale.Begin( m_AutoBtn , _bActive ? 0.5f : 0.2f , _bActive ? Vector3.one : Vector3.zero ).method = _bActive ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;
		m_AutoBtn.collider.enabled = _bActive;
		if( _bActive ) 
			ActivateAutoMode();
	}
	
	void ActivateAutoMode()
	{
		// A saved value of 1 replays an auto press, so auto mode resumes as the button appears.
		if( PlayerPrefs.GetInt( "_AUTOMODE_" , 0 ) == 1 )
			PressButton_Auto();
	}
	
	void EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION( bool _bActive )
	{
		// On show, the label gets the item name for the saved puzzle id, or the localized "None"
		// text when the id is 0. Hiding only runs the shrink tween and leaves the object active at
		// scale zero.
		if( _bActive ) 
		{
			NGUITools.SetActive( m_PuzzleNotification , _bActive );
		
			m_SpriteGetPuzzle = m_PuzzleNotification.GetComponentInChildren<UISprite>();
			m_SpriteGetPuzzle.gameObject.SetActive( _bActive );
		
			m_LabelGetPuzzle = m_PuzzleNotification.GetComponentInChildren<UILabel>();
			m_LabelGetPuzzle.gameObject.SetActive( _bActive );
		
			int AItemID = ZpPlayerPrefs.GetInt( "PickUpPuzzleNum" , 0 );
			if( AItemID != 0 ){
				m_LabelGetPuzzle.text = (string) ZpGlobals.s_ScriptItemDB.GetItemDB( AItemID , CS_ELEMENT.s_Name.ToString() );
			} else {
				m_LabelGetPuzzle.text = ZpGlobalText.Instance.GetString("None");
			}
			
			m_PuzzleNotification.transform.localScale = Vector3.zero;
		}
		TweenScale.Begin( m_PuzzleNotification , _bActive ? 0.5f : 0.2f , _bActive ? Vector3.one : Vector3.zero ).method = _bActive ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;
	}
	
	void EVENT_GUI_UPDATE_PUZZLE_NOTIFICATION( object sPuzzleName )
	{
		// The payload is cast directly to string.
		m_LabelGetPuzzle.text = (string)sPuzzleName;
	}
	
	// 밀어서 파이어.. 부스터 가능상태에서만 누를 수 있도록 처리하자
	private void OnDisableBoosterPress( bool IsPressed )
	{
		// Horn for presses made when no booster is available. Presses within 0.3 s of real time of
		// the last accepted one are dropped; real time keeps the debounce working when the game's
		// time scale changes.
		if ( IsPressed==true ) {
			// 부스터가 들어있지 않으면? 경적을 울린다...
			// 0.3 프레임 이내 다시 터치하면 무시한다
			if ( Time.realtimeSinceStartup - m_ExecutePressedTime < 0.3f ) return;
			m_ExecutePressedTime = Time.realtimeSinceStartup;
			
			ZpNotificationCenter.instance.PostNotification( "PLAY_HORN" , null );
		}
	}
	
	private void OnBoosterPress( bool IsPressed )
	{
		// With the fire button active, a press only pops it; the boost itself is handled
		// elsewhere. With the button hidden, the press falls through to the horn.
		if ( IsPressed==true ) {
			if ( NGUITools.GetActive( m_ButtonFireBooster.gameObject ) ) {
				StartCoroutine( CoroutineAnimationScale( m_ButtonFireBooster.gameObject , m_LocalScaleFireBooster , 0.15f ) );
			}else {
				OnDisableBoosterPress( true );
			}
		}
	}

	private void OnStartBoosterPress()
	{
		// Only the first press counts: it broadcasts the start boost, pops the button and records
		// the career condition as used.
		if ( !m_bPressStartBoost ) 
		{
			m_bPressStartBoost = true;
		
			ZpEventListener.Broadcast("OnStartBoosterPress" , true);

			StartCoroutine( CoroutineAnimationScale( m_ObjectStartBooster , m_LocalScaleStartBooster , 0.15f ) );
			
			if( ZpCareerManager.IsCareerModeGame() )
				ZpCareerManager.instance.UpdateConditionData(ConditionType.START_BOOST_USE_COUNT, true, true);
		}	
	}
	
	void OnResizeDriftGauge(float distanceEx)
	{
	}
	
	private void RePositionWidgetHeight( Transform t , float heightEx )
	{
		if ( t!=null ) {
			Vector3 APos = t.localPosition;
			t.localPosition = new Vector3( APos.x , APos.y + heightEx , APos.z );
		}
	}
	
	private void ReSizeWidgetHeight( Transform t , float heightEx )
	{
		if ( t!=null ) {
			Vector3 AScale = t.localScale;
			t.localScale = new Vector3( AScale.x , AScale.y + heightEx , AScale.z );
		}
	}

	/// <summary>
	/// Awake finds and caches the drift button before anything else, because the drift-state
	/// handlers and blink coroutine write its sprite. It then registers the event names and
	/// captures authored scales and particle points before any tween or coroutine can change them.
	/// It puts every widget into its hidden start state and copies the saved control preferences to
	/// the game manager.
	/// </summary>
	void Awake()
	{
		m_ObjectDriftRight = ZpUtility.FindGameObjectByContainedKeywordRecursive( gameObject , m_ConstDriftButtonName );
		m_ButtonDrift = m_ObjectDriftRight.GetComponent<UIImageButton>() ;

		m_SpriteDriftButton = m_ObjectDriftRight.GetComponentInChildren<UISprite>();
		
		ZpEventListener.AddListener("OnDriftAutoState_CAPABLE", this);
		ZpEventListener.AddListener("OnDriftAutoState_ON", this);
		ZpEventListener.AddListener("OnDriftAutoState_DEACTIVE", this);
		
		ZpEventListener.AddListener("OnDisableBoosterPress", this);
		ZpEventListener.AddListener("OnBoosterPress", this);
		ZpEventListener.AddListener("OnResizeDriftGauge", this);
		

		ZpEventListener.AddListener("EVENT_GUI_ANIMATION_STEER", this);
		ZpEventListener.AddListener("EVENT_GUI_ANIMATION_DRIFT", this);
		ZpEventListener.AddListener("EVENT_GUI_ANIMATION_ITEMUSE", this);
		
		ZpEventListener.AddListener("EVENT_GUI_ANIMATION_MAGIC", this);
		
		ZpEventListener.AddListener("EVENT_GUI_DRIFT_GAUGE_LEVEL", this);
		
		ZpEventListener.AddListener("EVENT_GUI_DRIFT_GAUGE", this);
		ZpEventListener.AddListener("EVENT_GUI_DRIFT_GAUGE_EFFECT", this);
		ZpEventListener.AddListener("EVENT_GUI_DRIFT_GAUGE_TEMP", this);
		
		ZpEventListener.AddListener("EVENT_GUI_ENABLE_DRIFT_GAUGE", this);
		
		ZpEventListener.AddListener("EVENT_GUI_ACTIVE_START_BOOSTER", this);
		ZpEventListener.AddListener("EVENT_GUI_DISABLE_START_BOOSTER", this);
		ZpEventListener.AddListener("EVENT_GUI_DRIFT_GAUGE_UPDATE_ENABLE", this);
		ZpEventListener.AddListener("EVENT_GUI_START_GAUGEUP_SEQUENCE", this);
		
		ZpEventListener.AddListener("EVENT_GUI_RANDOMITEM_UNBLOCK" ,this);
		
		ZpEventListener.AddListener("EVENT_GUI_ACTIVE_PAUSEBTN" , this );
		ZpEventListener.AddListener("EVENT_GUI_ACTIVE_AUTOBTN" , this );
		ZpEventListener.AddListener("EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION" , this );
		ZpEventListener.AddListener("EVENT_GUI_UPDATE_PUZZLE_NOTIFICATION" , this );
		
		ZpEventListener.AddListener("UpdateCareerModeMissionList" , this);
		ZpEventListener.AddListener("UpdateCareerModeConditionMinimumDescBeforRaceStart" , this);
		
	    // Touch UI show and hide arrive through the notification center, not ZpEventListener.
	    ZpNotificationCenter.instance.AddObserver(this, this.EnableTouchUI, "UI_ENABLE_TOUCHHANDLER");
        
		// Both control panels start off-screen; EnableTouchUI slides them in.
		m_RightUI.transform.localPosition = m_vHidePosRight;
		m_LeftUI.transform.localPosition = m_vHidePosLeft;
		
		m_LocalScaleStartBooster	= m_ObjectStartBooster.transform.localScale;
		m_LocalScaleFireBooster 	= m_ButtonFireBooster.transform.localScale;
		m_LocalScaleDriftButton 	= m_ObjectDriftButton.transform.localScale;
		
		m_vMinLocalPosGuageParticle = m_ParticleGauge.transform.localPosition;
		
		// The particle's travel length equals the gauge sprite's height, so a lerp by fill amount
		// keeps it at the bar's tip.
		m_vMaxLocalPosGuageParticle = new Vector3( m_vMinLocalPosGuageParticle.x, m_vMinLocalPosGuageParticle.y + m_SpriteGauge.GetAtlasSprite().outer.height, m_vMinLocalPosGuageParticle.z);
		
		m_vLocalPosGetBoosterParticleLv1 = new Vector3(m_ParticleGetBooster.transform.localPosition.x, 63.0f, m_ParticleGetBooster.transform.localPosition.z);
		m_vLocalPosGetBoosterParticleLv2 = new Vector3(m_ParticleGetBooster.transform.localPosition.x, 200.0f, m_ParticleGetBooster.transform.localPosition.z);
		
		// Starts in item mode; the gauge root is hidden until enabled by event.
		EVENT_GUI_ENABLE_DRIFT_GAUGE( false );
		
		m_ObjectStartBooster.SetActive(false);
		
		m_ButtonFireBooster.gameObject.SetActive(false);
		m_ButtonFireBooster.isEnabled = false;

		// 에니메이션 중지...
		m_AnimGaugeGain.gameObject.SetActive( false );
		m_AnimGetNitro.gameObject.SetActive( false );
		m_AnimGaugeFull.gameObject.SetActive( false );
		
		m_ParticleGauge.emit = false;
		m_ParticleGetBooster.emit = false;

		// 보간 할 값...
		m_fGaugeTempDevide = 10.0f;	// 임의의 수
		
		if( m_careerModeMissionList != null ){
			NGUITools.SetActiveSelf( m_careerModeMissionList.gameObject , false );
		}
		
		NGUITools.SetActive( m_PauseBtn , false );
		NGUITools.SetActive( m_AutoBtn , false );
		NGUITools.SetActive( m_PuzzleNotification, false );
		
		m_TransformGaugeBurningPivot 	= m_ObjectGaugeBurning_Pivot.transform;
		m_TransformParticleGauge 		= m_ParticleGauge.transform;
		
		m_fGaugeBurningAngleByStartBooster = 0.0f;
		m_fGaugeBurningPrevAngle = 0.0f;
		m_fGaugeBurningCurrentAngle = 0.0f;
		m_fGaugeBurningGapAngle = 0.0f;
		
		m_fPrevGaugeTemp = 0.0f;
				
       	// Career mode shows the auto button and hides the consume button.
       	if( ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.m_GameMode == SolleNixMode.CAREER ){
			m_AutoBtn.gameObject.SetActive(true);
			m_ObjectConsume1.gameObject.SetActive(false);
        }
        
        if( ZpGameGlobals.m_ScriptGM != null ) {
            // Both preferences default to 1, so touch layout A and left-handed mode are only on
            // when 0 has been saved.
            if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 0 ) {
                ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA = true;
            } else {
                ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA = false;
            }
            
            if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_HANDER_" , 1 ) == 0 ) {
                ZpGameGlobals.m_ScriptGM.m_bUsingLeftHand = true;
            } else {
                ZpGameGlobals.m_ScriptGM.m_bUsingLeftHand = false;
            }
        }
	}

	void Start()
	{
		// Started by name; it runs for the component's lifetime.
		StartCoroutine("CoroutineCheckReleaseButton");
	}

    void OnDestroy()
    {
		// Unregisters from both event systems so no callbacks reach a destroyed component.
		ZpEventListener.RemoveListener( this );
        
        ZpNotificationCenter.instance.RemoveObserver(this, "UI_ENABLE_TOUCHHANDLER");
    }

	void EnableTouchUI(object InObject)
	{
		// The payload must be a bool. Showing slides both panels in from their hidden positions
		// over 0.3 s and, in career mode, starts the mission list and guide setup.
		bool _bEnable = (bool)InObject;
		if (_bEnable)
		{
			BeginTweenPosition(_bEnable, m_RightUI, m_vHidePosRight, Vector3.zero);
			TweenPosition _tposing = BeginTweenPosition(_bEnable, m_LeftUI, m_vHidePosLeft, Vector3.zero);
			
			if( ZpCareerManager.IsCareerModeGame() ){
				if( m_careerModeMissionList != null ){
					m_careerModeMissionList.InitMissionListOnPlayGameUI();
				}
				StartCoroutine( "CoroutineSetCareerModeConditionGuideWhenStart" );
			}
			
		}
		else
		{
			// Hiding only runs when the right panel sits exactly at local zero, so it is skipped
			// if the panels are already hidden or still moving.
			if (m_RightUI.transform.localPosition == Vector3.zero)
			{
				BeginTweenPosition(_bEnable, m_RightUI, Vector3.zero, m_vHidePosRight);
				BeginTweenPosition(_bEnable, m_LeftUI, Vector3.zero, m_vHidePosLeft);
			}
		}
		
		if( m_careerModeMissionList != null ){
			m_careerModeMissionList.Show(_bEnable);
		}
		
		// On show, pause and auto are deactivated; they come back through
		// EVENT_GUI_ACTIVE_PAUSEBTN and EVENT_GUI_ACTIVE_AUTOBTN.
		if( _bEnable ){
			NGUITools.SetActiveSelf( m_PauseBtn  , false);
			NGUITools.SetActiveSelf( m_AutoBtn , false);
		}
	}

	#region Delegation events
	
	void OnDriftAutoState_CAPABLE( ZpVehicleBase InVehicle )
	{
		// Drift state events from other vehicles are ignored; only the local vehicle drives the
		// HUD.
		if ( InVehicle.IsVehicleLocal()==false ) return;
		
		// Blinks only when free drift control is off; otherwise the button simply shows the
		// available sprite.
		if ( InVehicle.m_DriftFreeControlEnabled==false )
		StartCoroutine( "CoroutineBlinkDriftButton" );

		if ( ZpGameGlobals.m_ScriptGM!=null && ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA )
			SetButtonSpriteName( m_ArraySpriteNameNew[2] );
		else
			SetButtonSpriteName( m_ArraySpriteName[2] );
		
		//드리프트 부스트 미션 달성시 안내문구 출력
		if (
				ZpCareerManager.IsCareerModeGame() &&
				ZpGameGlobals.m_ScriptGM != null &&
				ZpGameGlobals.m_ScriptGM.IsOnGame() )
		{
			ZpCareerManager.instance.ShowCareerModeConditionGuide(true, ZpCareerManager.instance.GetCareerConditionTypeList_Drift());
		}

		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_DRIFT_BTN_ON.ToString());
	}

	void OnDriftAutoState_ON( ZpVehicleBase InVehicle )
	{
		if ( InVehicle.IsVehicleLocal()==false ) return;
		
		// The blink routine never ends by itself, so every state change away from "available"
		// stops it by name.
		StopCoroutine( "CoroutineBlinkDriftButton" );

		if ( ZpGameGlobals.m_ScriptGM!=null && ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA )
			SetButtonSpriteName( m_ArraySpriteNameNew[1] );
		else
			SetButtonSpriteName( m_ArraySpriteName[1] );
			
		//드리프트 부스트 미션 안내문구 감춤
		if (
				ZpCareerManager.IsCareerModeGame() &&
				ZpGameGlobals.m_ScriptGM != null &&
				ZpGameGlobals.m_ScriptGM.IsOnGame() )
		{
			ZpCareerManager.instance.ShowCareerModeConditionGuide(false, ZpCareerManager.instance.GetCareerConditionTypeList_Drift());
		}
		
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_NITRO_GAUGE_UP.ToString());
	}

	void OnDriftAutoState_DEACTIVE( ZpVehicleBase InVehicle )
	{
		if ( InVehicle.IsVehicleLocal()==false ) return;
		
		StopCoroutine( "CoroutineBlinkDriftButton" );

		if ( ZpGameGlobals.m_ScriptGM!=null && ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA )
			SetButtonSpriteName( m_ArraySpriteNameNew[0] );
		else
			SetButtonSpriteName( m_ArraySpriteName[0] );
			
		//드리프트 부스트 미션 안내문구 감춤
		if (
				ZpCareerManager.IsCareerModeGame() &&
				ZpGameGlobals.m_ScriptGM!=null &&
				ZpGameGlobals.m_ScriptGM.IsOnGame() )
		{
			ZpCareerManager.instance.ShowCareerModeConditionGuide(false, ZpCareerManager.instance.GetCareerConditionTypeList_Drift());
		}
	}

	#endregion

	#region Routines

	// 드리프트 버튼을 활성화 할 수 있는 상태인 경우
	private IEnumerator CoroutineBlinkDriftButton()
	{
		// Alternates the drift button between the available and idle sprites. The switch happens
		// when more than 0.5 s of frame time has built up, so the flip rate follows the frame
		// rate. It loops until stopped by name.
		bool IsBreak = false;

		bool IsBlinkOn = true;

		float TimeAccum = 0.0f;
		
		IsBlinkOn = true;
		
		if ( ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA )
			SetButtonSpriteName( m_ArraySpriteNameNew[2] );
		else
			SetButtonSpriteName( m_ArraySpriteName[2] );

		while( IsBreak==false )
		{
			if ( TimeAccum > 0.5f ) {
				TimeAccum = 0.0f;
				
				IsBlinkOn = !IsBlinkOn;
				
				if ( ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA )
					SetButtonSpriteName( IsBlinkOn ? m_ArraySpriteNameNew[2] : m_ArraySpriteNameNew[0] );
				else
					SetButtonSpriteName( IsBlinkOn ? m_ArraySpriteName[2] : m_ArraySpriteName[0] );
			}
			
			TimeAccum += Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}
	}

	// 드리프트 시작 버튼의 이미지 상태를 변경한다...
	private void SetButtonSpriteName( string InSpriteName )
	{
		// All button states share one sprite so the image does not change on press.
		// MakePixelPerfect resizes the widget to the new sprite's native size.
		m_SpriteDriftButton.spriteName = InSpriteName;
		m_ButtonDrift.normalSprite = InSpriteName;
		m_ButtonDrift.pressedSprite = InSpriteName;
		m_ButtonDrift.hoverSprite = InSpriteName;

		m_SpriteDriftButton.MakePixelPerfect();
	}

	#endregion

	#region 트윈 관련 함수
	private TweenPosition BeginTweenPosition( bool _bEnable , GameObject _Go , Vector3 _vFrom , Vector3 _vTo )
	{
		// 0.3 s slide that calls ShowTouchUIEnd or HideTouchUIEnd on this object when done, which
		// keeps m_bUIEnable in step with the panels.
		TweenPosition tp = TweenPosition.Begin(_Go, 0.3f, _vTo );
		tp.from = _vFrom;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = _bEnable ? "ShowTouchUIEnd" : "HideTouchUIEnd";
		return tp;	
	}
	#endregion

	#region 파티클
	void SetParticleFact( float InMin, float InMax )
	{
		// Skipped when no gauge particle is assigned.
		if ( m_ParticleGauge != null ) {
			m_ParticleGauge.minSize = InMin;
			m_ParticleGauge.maxSize = InMax;
		}
	}
	#endregion
	
	#region Button event
	// Function Name. Event Name with "PressButton_" ( ex. PressButton_Steer, ... )
	// 일시정지 버튼 체크.
	void PressButton_Pause()
	{
		// Loads the pause popup prefab, then broadcasts the pause.
		GameObject oPauseObject = zpPrefabLoadUtil.PrefabLoad(null , zpPrefabLoadUtil.kPathPopPrefabs + "prefabIngame_Pause");
		ZpEventListener.Broadcast("OnPause" , true);
	}
	
	void PressButton_Right(GameObject _target)
	{
		// Steering press. In career mode the button's screen position is recorded for the
		// steering-direction condition.
		m_bRightBtnPress = true;
		ZpEventListener.Broadcast("OnRightPress" , true);

		if( ZpCareerManager.IsCareerModeGame() ) {
		    ZpCareerManager.instance.UpdateConditionData(ConditionType.CONTROL_DIRECTION_COUNT, m_Cam.WorldToScreenPoint(_target.transform.position), false);
		}
	}

	void ReleaseButton_Right()
	{
		m_bRightBtnPress = false;
		ZpEventListener.Broadcast("OnRightPress" , false);
	}

	void PressButton_Left(GameObject _target)
	{
		m_bLeftBtnPress = true;
		ZpEventListener.Broadcast("OnLeftPress" , true);

		if( ZpCareerManager.IsCareerModeGame() ) {
		    ZpCareerManager.instance.UpdateConditionData(ConditionType.CONTROL_DIRECTION_COUNT, m_Cam.WorldToScreenPoint(_target.transform.position), false);
		}
	}

	void ReleaseButton_Left()
	{
		m_bLeftBtnPress = false;
		ZpEventListener.Broadcast("OnLeftPress" , false);
	}
	
	//자동 설정 버튼 체크
	void PressButton_Auto()
	{
		// Only works in career mode. After broadcasting OnAuto, the sprite is chosen from
		// GetIsAuto(), using the classic variant when control type is not 0.
		if ( ZpGameGlobals.m_ScriptGM.m_GameMode == SolleNixMode.CAREER )
		{
			ZpEventListener.Broadcast("OnAuto" , true);
			if( ZpGameGlobals.m_ScriptGM.GetIsAuto() )
			{
				if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 0 ){
					m_AutoBtn.GetComponentInChildren<UISprite>().spriteName = "Auto_on";
				} else {
					m_AutoBtn.GetComponentInChildren<UISprite>().spriteName = "Auto_on_Classic";
				}
			}
			else
			{
				if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 0 ){
					m_AutoBtn.GetComponentInChildren<UISprite>().spriteName = "Auto_off";
				} else {
					m_AutoBtn.GetComponentInChildren<UISprite>().spriteName = "Auto_off_Classic";
				}
			}
		}
	}
	
	#endregion
	
	void Update()
	{	
		// Gauge easing runs every frame; its own checks decide whether anything moves.
		UpdateBoosterGauge();
		
		{
			if( Input.GetMouseButtonDown(0) )
			{
				m_OnMouseState = true;
			}
			else if( Input.GetMouseButtonUp(0) )
			{
				m_OnMouseState = false;
			}
		}

	}
	
	IEnumerator CoroutineCheckReleaseButton()
	{
		// Waits one frame before polling starts.
		yield return null;
		
		while( true )
		{
			// Every 0.06 s: if a steering flag is still set but no touches remain, the button
			// sprite is reset to normal and the release is broadcast, so a press cannot stay
			// latched.
			if (m_bLeftBtnPress && Input.touchCount <= 0)
			{
				UIImageButton tempUIImage = m_ObjectSteerL.GetComponent<UIImageButton>();
				tempUIImage.target.spriteName = tempUIImage.normalSprite;
				tempUIImage.target.MakePixelPerfect();
				
				ReleaseButton_Left();
			}
			
			if (m_bRightBtnPress && Input.touchCount <= 0)
			{
				UIImageButton tempUIImage = m_ObjectSteerR.GetComponent<UIImageButton>();
				tempUIImage.target.spriteName = tempUIImage.normalSprite;
				tempUIImage.target.MakePixelPerfect();
				
				ReleaseButton_Right();
			}
			
			yield return new WaitForSeconds(0.06f);
		}
	}
	
	/// <summary>
	/// Per-frame gauge step. It returns if there is no game manager, and runs only when the game
	/// needs the drift system and the start sweep has finished. Both layouts first ease the main
	/// segments through SpriteGaugeProcess, then update the preview sprites.
	/// </summary>
	public void UpdateBoosterGauge() 
	{
		
		if (ZpGameGlobals.m_ScriptGM == null)
		{
			return;
		}
		if (ZpGameGlobals.m_ScriptGM.NeedDriftSystem() && m_IsCompleteStartGaugeUpSequence) 
		{
			//원래 게이지가 우측 방향키에 있을 때.
			if( ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA == false)
			{
				SpriteGaugeProcess();
				// Values are compared rounded to hundredths, so 0.504 against 0.5 counts as equal
				// and the preview stops stepping.
				if (Math.Round(m_SpriteGaugeTemp.fillAmount, 2, MidpointRounding.AwayFromZero) != Math.Round(m_fGaugeTemp, 2, MidpointRounding.AwayFromZero))
				{
					float ATempVal = (m_fGaugeTemp - m_SpriteGaugeTemp.fillAmount) / m_fGaugeTempDevide;
					
					// A drop of more than 0.1 from the last preview target, as after spending the
					// gauge, clears the segment the new target falls in, so it regrows from zero.
					float AGap = (m_fPrevGaugeTemp - m_fGaugeTemp);
					
					if (AGap > 0.1)
					{
						if (m_fGaugeTemp > 1.0f)
						{
							m_SpriteGaugeTemp2.fillAmount = 0.0f;
						}
						else if (m_fGaugeTemp > 0)
						{
							m_SpriteGaugeTemp.fillAmount = 0.0f;
						}
					}
					
					// The first segment eases toward the target; the second only eases once the
					// first is full and the target is above 1. For example, target 0.6, fill 0.3,
					// divisor 10 gives +0.03.
					if (m_SpriteGaugeTemp.fillAmount < 1)
					{
						m_SpriteGaugeTemp2.fillAmount = 0.0f;
						
						ATempVal = (m_fGaugeTemp - m_SpriteGaugeTemp.fillAmount)/m_fGaugeTempDevide;
						m_SpriteGaugeTemp.fillAmount += ATempVal;
					}
					else if (m_SpriteGaugeTemp2.fillAmount < 1 && m_fGaugeTemp > 1.0f)
					{
						ATempVal = (m_fGaugeTemp - 1.0f - m_SpriteGaugeTemp2.fillAmount)/m_fGaugeTempDevide;
						m_SpriteGaugeTemp2.fillAmount += ATempVal;
					}
					
					m_fPrevGaugeTemp = m_fGaugeTemp;
				}
				
			}
			
			//원래 게이지가 좌측 방향키에 있을 때.
			else
			{
				SpriteGaugeProcess();
				// This layout compares in segment units: the target times 3, against the stored
				// previous value, which is also kept times 3.
				if (m_fPrevGaugeTemp != m_fGaugeTemp * 3.0f)
				{
					float AGap = (m_fPrevGaugeTemp - (m_fGaugeTemp * 3.0f));
					
						

					// On a drop of more than 0.1 units, the segment holding the new target and
					// every segment above it are cleared before refilling.
					if (AGap > 0.10)
					{
						if ((m_fGaugeTemp *3.0f) > 3.0f)
						{
							m_SpriteGaugeTemp4.fillAmount = 0.0f;
							
						}
						else if ((m_fGaugeTemp *3.0f) > 2.0f)
						{
							m_SpriteGaugeTemp4.fillAmount = 0.0f;
							m_SpriteGaugeTemp3.fillAmount = 0.0f;
							
						}
						else if ((m_fGaugeTemp * 3.0f) > 1.0f)
						{
							m_SpriteGaugeTemp4.fillAmount = 0.0f;
							m_SpriteGaugeTemp3.fillAmount = 0.0f;
							m_SpriteGaugeTemp2.fillAmount = 0.0f;
							

						}
						else if ((m_fGaugeTemp *3.0f) > 0.0f)
						{
							m_SpriteGaugeTemp4.fillAmount = 0.0f;
							m_SpriteGaugeTemp3.fillAmount = 0.0f;
							m_SpriteGaugeTemp2.fillAmount = 0.0f;
							m_SpriteGaugeTemp.fillAmount = 0.0f;
						}
					}
					
					// The preview is set directly, not eased. The first non-full segment gets the
					// target minus the units of the full segments below it, and the segments above
					// are cleared.
					if (m_SpriteGaugeTemp.fillAmount < 1)
					{
						m_SpriteGaugeTemp2.fillAmount = 0.0f;
						m_SpriteGaugeTemp3.fillAmount = 0.0f;
						m_SpriteGaugeTemp4.fillAmount = 0.0f;
						
						m_SpriteGaugeTemp.fillAmount = m_fGaugeTemp * 3.0f;
					}
					else if (m_SpriteGaugeTemp2.fillAmount < 1)
					{
						m_SpriteGaugeTemp3.fillAmount = 0.0f;
						m_SpriteGaugeTemp4.fillAmount = 0.0f;
						m_SpriteGaugeTemp2.fillAmount = m_fGaugeTemp * 3.0f - 1.0f;
					}
					else if (m_SpriteGaugeTemp3.fillAmount < 1)
					{
						m_SpriteGaugeTemp4.fillAmount = 0.0f;
						m_SpriteGaugeTemp3.fillAmount = m_fGaugeTemp * 3.0f - 2.0f;
					}
					else if (m_SpriteGaugeTemp4.fillAmount < 1)
					{
						m_SpriteGaugeTemp4.fillAmount = m_fGaugeTemp  - 1.0f;
					}


					// Stored in segment units to match the comparison above.
					m_fPrevGaugeTemp = m_fGaugeTemp * 3.0f;
				}

			}

		}
	} // end of [UpdateBoosterGauge]
	
	/// <summary>
	/// Finds the first segment that is not full and moves it one easing step toward the target. A
	/// step past 1 spills into the next segment, and a step below 0 refills the one before. The
	/// particle then follows the moved segment.
	/// </summary>
	public void SpriteGaugeProcess()
	{
		if (ZpGameGlobals.m_ScriptGM == null)
		{
			return;
		}
		//원래 게이지가 우측 방향키에 있을 때.
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA == false)
		{
			float ATempVal = 0.0f;
			float ATemp    = 0.0f;
			float ATempOut = 0.0f;
			
			if (m_SpriteGauge.fillAmount < 1)
			{
				// CalcSpriteGauge takes the cumulative position, segment index plus fill, so later
				// segments pass 1 + fill or 2 + fill.
				ATemp = CalcSpriteGauge(m_SpriteGauge.fillAmount);
				ATempVal = m_SpriteGauge.fillAmount + ATemp;
				m_SpriteGauge.fillAmount = ATempVal;
				
				if (ATempVal > 1)
				{
					ATempOut = 1 - ATempVal;
					m_SpriteGauge2.fillAmount += ATempOut;
				}
				
				SetParticleGaugePosition(m_SpriteGauge.fillAmount, ATemp);
			}
			else
			{
				ATemp = CalcSpriteGauge(1 + m_SpriteGauge2.fillAmount);
				ATempVal = m_SpriteGauge2.fillAmount + ATemp;
				m_SpriteGauge2.fillAmount = ATempVal;
				
				if (ATempVal < 0)
				{
					ATempOut = 1 + ATempVal;
					m_SpriteGauge.fillAmount = ATempOut;
				}

				SetParticleGaugePosition(m_SpriteGauge2.fillAmount, ATemp);
			}
			
		}//end of [if][m_bUsingTouchScreenA == false]
		
		//원래 게이지가 좌측 방향키에 있을 때.
		else
		{
			float ATempVal = 0.0f;
			float ATemp    = 0.0f;
			float ATempOut = 0.0f;

			if (m_SpriteGauge.fillAmount < 1)
			{
				// Layout A example: target 0.5 is 1.5 units. With Gauge full and Gauge2 at 0.2,
				// the step is (1.5 − 1.2) / 10 = 0.03, leaving Gauge2 at 0.23.
				ATemp = CalcSpriteGauge(m_SpriteGauge.fillAmount);
				ATempVal = m_SpriteGauge.fillAmount + ATemp;
				m_SpriteGauge.fillAmount = ATempVal;
				
				if (ATempVal > 1)
				{
					ATempOut = ATempVal - 1.0f;
					m_SpriteGauge2.fillAmount += ATempOut;
				}

				SetParticleGaugePosition(m_SpriteGauge.fillAmount, ATemp);
			}
			else if (m_SpriteGauge2.fillAmount < 1)
			{
				ATemp = CalcSpriteGauge(1+m_SpriteGauge2.fillAmount);
				ATempVal = m_SpriteGauge2.fillAmount + ATemp;
				m_SpriteGauge2.fillAmount = ATempVal;
				
				if (ATempVal < 0)
				{
					ATempOut = 1+ATempVal;
					m_SpriteGauge.fillAmount = ATempOut;
				}
				
				if (ATempVal > 1)
				{
					ATempOut = ATempVal - 1.0f;
					m_SpriteGauge3.fillAmount += ATempOut;
				}

				SetParticleGaugePosition(m_SpriteGauge2.fillAmount, ATemp);
			}
			else if (m_SpriteGauge3.fillAmount < 1)
			{
				ATemp = CalcSpriteGauge(2+m_SpriteGauge3.fillAmount);
				ATempVal = m_SpriteGauge3.fillAmount + ATemp;
				m_SpriteGauge3.fillAmount = ATempVal;
				
				if (ATempVal < 0)
				{
					ATempOut = 1+ATempVal;
					m_SpriteGauge2.fillAmount = ATempOut;
				}
			
				if (ATempVal > 1)
				{
					ATempOut = ATempVal - 1.0f;
					m_SpriteGauge4.fillAmount += ATempOut;
				}

				SetParticleGaugePosition(m_SpriteGauge3.fillAmount, ATemp);
			}
			else if (m_SpriteGauge4.fillAmount < 1)
			{
				// The fourth segment uses CalcSpriteGauge2, which scales its offset before
				// comparing.
				ATemp = CalcSpriteGauge2(3 + m_SpriteGauge4.fillAmount);
				ATempVal = m_SpriteGauge4.fillAmount + ATemp;
				m_SpriteGauge4.fillAmount = ATempVal;
				
				if (ATempVal < 0)
				{
					ATempOut = 1 + ATempVal;
					m_SpriteGauge3.fillAmount = ATempOut;
				}

				SetParticleGaugePosition(m_SpriteGauge4.fillAmount, ATemp);
			}
			
		}
		
	} // end of [SpriteGaugeProcess]
	
	/// <summary>
	/// Returns one easing step: the gap to the target divided by m_fGaugeDevide. The target is
	/// m_fGauge in the linear layout and m_fGauge × 3 segment units in layout A. It returns 0 when
	/// the position rounded to thousandths equals the target, or when the gap is within 0.00001, so
	/// the approach settles instead of creeping forever.
	/// </summary>
	public float CalcSpriteGauge(float InfillAmount)
	{
		//원래 게이지가 우측 방향키에 있을 때.
		if (ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA == false)
		{
			float AGaugeAmount = 0.0f;
			float ARoundGauge = Mathf.Round(InfillAmount * 1000) / 1000;
				
			if (m_fGauge == ARoundGauge) 
			{
				return 0;
			}
			
			AGaugeAmount = m_fGauge - InfillAmount;
			
			if (Mathf.Abs(AGaugeAmount) <= 0.00001f)
			{
				return 0;
			}
			
			AGaugeAmount /= m_fGaugeDevide;
			
			return AGaugeAmount;
		}
		//원래 게이지가 좌측 방향키에 있을 때.
		else
		{
			float AGaugeAmount = 0.0f;
			float ARoundGauge = Mathf.Round(InfillAmount * 1000) / 1000;
			
			if (m_fGauge* 3.0f == ARoundGauge) 
			{
				return 0;
			}
			
			AGaugeAmount = (m_fGauge* 3.0f) - InfillAmount;
			
			if (Mathf.Abs(AGaugeAmount) <= 0.00001f)
			{
				return 0;
			}
			
			AGaugeAmount /= m_fGaugeDevide;
			
			return AGaugeAmount;
		}
	} // end of [CalcSpriteGauge]
	
	public float CalcSpriteGauge2(float InfillAmount)
	{
		float AGaugeAmount = 0.0f;

		//InfillAmount 값을 3배해서 계산한다?;;;
		InfillAmount = 3.0f + (InfillAmount - 3.0f) * 3.0f;

		float ARoundGauge = Mathf.Round(InfillAmount * 1000) / 1000;
			
			if (m_fGauge*3.0f == ARoundGauge) 
		{
			return 0;
		}
		
		AGaugeAmount = ((m_fGauge*3.0f) - InfillAmount)/3.0f;
		
		if (Mathf.Abs(AGaugeAmount) <= 0.00001f)
		{
			return 0;
		}
		
		AGaugeAmount /= m_fGaugeDevide;
		
		return AGaugeAmount;
	} // end of [CalcSpriteGauge2]

	public void SetParticleGaugePosition( float InfillAmount, float InaddGauge )
	{
		if ( ZpGameGlobals.m_ScriptGM.m_bUsingTouchScreenA == false ) {
			// Linear layout. With control type 1, the particle stops emitting near empty (0.02 or
			// less) and at full. The fill is rounded to hundredths, so the upper test only passes
			// once it rounds to 1.00.
			float AMod = (float)Math.Round( InfillAmount , 2 , MidpointRounding.AwayFromZero );
			
        	if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 1 ){
				if ( AMod <= 0.02f || AMod > 0.993f ) {
					m_ParticleGauge.emit = false;
				}
				else {
					m_ParticleGauge.emit = true;
				}
	        }
	        else {
	            m_ParticleGauge.emit = true;
	        }
			
			// Vector3.Lerp clamps the fill to 0–1, so the particle stays between the bottom and
			// top points.
			m_ParticleGauge.transform.localPosition = Vector3.Lerp( m_vMinLocalPosGuageParticle, m_vMaxLocalPosGuageParticle, InfillAmount);
		}
		else {
			m_ParticleGauge.emit = true;
			// Radial layout: the particle turns by the step just applied, 360 degrees per full
			// segment unit. Calling this without a real step would drift it off the gauge end.
			float AAngle = InaddGauge * 360.0f;
			m_TransformParticleGauge.RotateAround(m_TransformGaugeBurningPivot.position, Vector3.forward, -AAngle);
		}
	}
	
	// 조이스틱이 좌우를 번갈아 가면서 적용 될 수 있게 확장
	public void SetControlType( bool _bRight )
	{
		// Points the pause and auto buttons' messages at this object. The mission list goes on the
		// left for control type 0 with handedness 1, or type 1 with handedness 0, and on the right
		// otherwise.
		m_PauseBtn.GetComponent<UIButtonMessage>().target = gameObject;
		m_AutoBtn.GetComponent<UIButtonMessage>().target = gameObject;
		
        if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 0 &&
            PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_HANDER_", 1 ) == 1 ){
            // 조이스틱 우측 && 왼손잡이
            m_careerModeMissionList.SetIsRight = false;
        } else if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 1 &&
            PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_HANDER_", 1 ) == 0 ){
            // 조이스틱 좌측 && 오른손잡이
            m_careerModeMissionList.SetIsRight = false;
        } else {
            m_careerModeMissionList.SetIsRight = true;
        }
		
		// Pause and auto listeners are added here, not in Awake, so those button events only
		// arrive after this is called.
		ZpEventListener.AddListener("PressButton_Pause", this);
		ZpEventListener.AddListener("PressButton_Auto", this);
		
        // Control type 0 uses the basic button art; any other value uses the classic art.
        if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 0 ){
			m_PauseBtn.GetComponentInChildren<UISprite>().spriteName = "Pause_Basic";
		}else{
			m_PauseBtn.GetComponentInChildren<UISprite>().spriteName = "Pause_Basic_Classic";
		}
        
        if( PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 ) == 0 ){
			m_AutoBtn.GetComponentInChildren<UISprite>().spriteName = "Auto_off";
        }else {
			m_AutoBtn.GetComponentInChildren<UISprite>().spriteName = "Auto_off_Classic";
        }
	}
	
	void ShowTouchUIEnd()
	{
		// Tween-finished callback for showing the panels.
		m_bUIEnable = true;
	}
	
	void HideTouchUIEnd()
	{
		// Tween-finished callback for hiding the panels.
		m_bUIEnable = false;
	}
	
	void ShowCareermodeMissionList( bool _bShow )
	{
		// Does nothing when no mission list is assigned.
		if( m_careerModeMissionList != null ){
			m_careerModeMissionList.ShowPlayGameUI(_bShow);
		}
	}
	
	/// 커리어 모드 레이싱 게임 중 리퀘스트 달성했을 때 미션 리스트를 갱신한다.
	void UpdateCareerModeMissionList( ConditionType _type , bool _bCompleted )
	{
		// Marks the condition completed or failed on the in-race mission list.
		if( _bCompleted ){
			m_careerModeMissionList.SetCompleteCondition( _type );
		} else {
			m_careerModeMissionList.SetFailedCondition( _type );
		}
	}	
	
	void UpdateCareerModeConditionMinimumDescBeforRaceStart()
	{
		// The career manager's own coroutine is run on this component.
		StartCoroutine( ZpCareerManager.instance.CoroutineUpdateConditionMinimumDescBeforRaceStart() );
	}
	
	/// <summary>
	/// Registers which HUD object each career condition's guide marker points at: drift conditions
	/// at the drift button, all item conditions at the first item button, nitro conditions at the
	/// fire button, start boost at its button, and steering at both steer buttons. It broadcasts
	/// once the targets are set.
	/// </summary>
	void SetCareerModeConditionGuideTargetObj()
	{
		//---------------
		// 드리프트 미션
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.DRIFTBOOST_COUNT, m_ObjectDriftButton);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.FIRST_DRIFTBOOST_COUNT, m_ObjectDriftButton);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.SECOND_DRIFTBOOST_COUNT, m_ObjectDriftButton);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.THIRD_DRIFTBOOST_COUNT, m_ObjectDriftButton);
				
		//---------------
		// 아이템 사용 미션
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.BANANA_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.GUARD_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.HAMMER_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.ICEBALL_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.MISSILE_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.NITRO_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.THUNDER_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.TURTLE_ITEM_USE_COUNT, m_ObjectItemUse[0]);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.WARP_ITEM_USE_COUNT, m_ObjectItemUse[0]);
				
		//---------------
		// 부스터 게이지 미션
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.FIRST_NITRO_USE_COUNT, m_ButtonFireBooster.gameObject);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.SECOND_NITRO_USE_COUNT, m_ButtonFireBooster.gameObject);
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.THIRD_NITRO_USE_COUNT, m_ButtonFireBooster.gameObject);
		
		//---------------
		// 스타트 부스터 미션
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.START_BOOST_USE_COUNT, m_ObjectStartBooster);
		
		//---------------
		// 조작방향 미션
		ZpCareerManager.instance.AddCareerModeConditionTarget(
				ConditionType.CONTROL_DIRECTION_COUNT, m_ObjectSteerL, m_ObjectSteerR);
		
		ZpEventListener.Broadcast("EVENT_CAREER_SET_CONDITION_GUIDE_TARGET");
	}
	
	/// <summary>
	/// Career guide setup when the touch UI appears: it only runs if at least one condition can
	/// show a guide. It waits for the panel slide to finish, then 0.1 s more, before making the
	/// markers so they use the panels' final positions.
	/// </summary>
	IEnumerator CoroutineSetCareerModeConditionGuideWhenStart()
	{
		// 하나라도 커리어 UI 가이드 표현 가능한 미션이 존재하는지 확인.
		List<ConditionType> conditionList = ZpCareerManager.instance.GetShowAbleUIGuideConditionType();
		
		// 하나라도 있으면...
		if(conditionList != null && conditionList.Count > 0)
		{
			// Targets must be registered before the guide info below is built from them.
			SetCareerModeConditionGuideTargetObj();
			
			// touch ui 가 활성화 될 때까지 대기
			while (m_bUIEnable == false)
			{
				yield return null;
			}
			
			// touch ui 비활성 처리가 다 될 때까지 시간차이를 두고...
			yield return new WaitForSeconds(0.1f);
			
			Dictionary<GameObject, List<ConditionType>> dicConditionGuide = ZpCareerManager.instance.GetCareerModeConditionGuideInfo(conditionList, true, false);
			ZpCareerManager.instance.InstantiateCareerModeConditionGuide(m_Cam, dicConditionGuide);

			// The start-boost guide is shown before the race begins.
			ZpCareerManager.instance.ShowCareerModeConditionGuide(true, ZpCareerManager.instance.GetCareerConditionTypeList_StartBoost());
				
			// Steering guides wait until the race is actually running.
			while( ZpGameGlobals.m_ScriptGM.IsOnGame() != true )
				yield return null;
			
			List<ZpCareerMode_ConditionGuide> guideList = ZpCareerManager.instance.ShowCareerModeConditionGuide(true, ZpCareerManager.instance.GetCareerConditionTypeList_ControlDirection());
			
			if(guideList != null)
			{
				for(int i = 0; i < guideList.Count; ++i) {
					SetControlDirectionGuidePosition(guideList[i]);
				}
			}
		}
	}
	
	void SetControlDirectionGuidePosition(ZpCareerMode_ConditionGuide _guide)
	{
		// Guides can come back null; those are skipped.
		if(_guide == null)
		{
			return;
		}
		
		int _AControlType = PlayerPrefs.GetInt( "_INGAME_UI_CONTROL_TYPE_" , 1 );

		// Control type 1 moves the steering guide up 70 units; the other type leaves it where it
		// was placed.
		if ( _AControlType == 1 ) {
			Vector3 APos = _guide.transform.localPosition;
			
			APos.y += 70.0f;
			
			_guide.transform.localPosition = APos;
		}
	}
}
