/*
 * Listens for four UI events and, outside tutorial mode, shows one of four sprites near the local
 * vehicle with a bounce-in scale and a fade-out. The max speed, accel and turbo messages are
 * started only while m_OnMessage is false, and only after a random roll whose chance grows with
 * the vehicle's matching stat total. The excellent-start message skips both checks. Each wrapper
 * coroutine sets m_OnMessage, waits its own delay, then starts CoroutineMessageDisplay, which
 * clears the flag when the sprite is hidden. As a result, a stat message cannot start while
 * another message is queued or showing.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIUpgradeMessage : MonoBehaviour {
	/// <summary>
	/// A stat total must be strictly above this value before its stat message can be rolled at all.
	/// </summary>
	public const float m_ConstMessageDisplayStatMIN 	= 7.5f;
	public const float m_ConstMaxSpeedCheckPeriod 		= 0.6f;
	private float m_MaxSpeedMessageDelay;
	public UISprite m_MaxSpeed;
	public UISprite m_Accel;
	public UISprite m_Turbo;
	public UISprite m_ExcellentStart;
	/// <summary>
	/// Set at the start of every message coroutine, before its delay, and cleared only at the end
	/// of CoroutineMessageDisplay; the three stat handlers do nothing while it is true.
	/// </summary>
	private bool m_OnMessage;
	// Pos Base
	private float m_AspectRatio;
    /// <summary>
    /// Given in reference-resolution units and rescaled once in Start to the current screen and
    /// NGUI scale.
    /// </summary>
    public Vector3 m_OffsetScreen 				= new Vector3(-170.0f, -160.0f, 0.0f);
	private Vector3 m_OffsetWorld 				= new Vector3(0.0f, 1.5f, 0.0f);
	// MESSAGE PERCENT
	private float m_PercentMaxSpeed				= 0.05f;
	private float m_PercentTurbo				= 0.1f;
	private float m_PercentAccel				= 0.05f;
	// MESSAGE DISPLAY DELAY
	private float m_AccelMessageDelay 			= 1.0f;
	private float m_TurboMessageDelay 			= 0.9f;
	// Pet stat Percent
	private float m_IncreasePercentPetStat		= 0.002f;

	void Start () {
		ZpEventListener.AddListener("EVENT_UI_MAXSPEED_MESSAGE", this);
		ZpEventListener.AddListener("EVENT_UI_ACCEL_MESSAGE", this);
		ZpEventListener.AddListener("EVENT_UI_TURBO_MESSAGE", this);
		ZpEventListener.AddListener("EVENT_UI_START_EXCELLENT", this);
		
		// The offset is multiplied by the ratio of the real screen size to the ZpConst reference
		// size and by the NGUI factor, so the pixel offset matches the projected positions
		// computed in CoroutineMessageDisplay.
		m_AspectRatio = ZpNGUIUtility.GetScreenToNGUIScreen_MULTI((int)ZpConst.SCREEN_HEIGHT);
		m_OffsetScreen.x *= Screen.width / ZpConst.SCREEN_WIDTH * m_AspectRatio;
		m_OffsetScreen.y *= Screen.height / ZpConst.SCREEN_HEIGHT * m_AspectRatio;
	}
	void OnDestroy() {
		ZpEventListener.RemoveListener(this);
	}
	/// <summary>
	/// No m_OnMessage check here, so this message can start while a stat message is queued or
	/// showing.
	/// </summary>
	void EVENT_UI_START_EXCELLENT() {
		if(ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.TUTORIAL)) {
			return;
		}
		
		StartCoroutine("CoroutineStartExcellent");
	}

	void EVENT_UI_MAXSPEED_MESSAGE() {
		if(ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.TUTORIAL)) {
			return;
		}
		
		if(m_OnMessage == false) {
			float AAddPercent = 0.0f;
			ZpVehicleStats AScriptVehicleStat = ZpGameGlobals.m_ScriptVL.GetComponent<ZpVehicleStats>();
			if(AScriptVehicleStat) {
				// The stat total both gates the message (it must be above 7.5) and raises the
				// chance, e.g. speed 8 gives 0.05 + 8 * 0.002 = 0.066.
				float AStat = AScriptVehicleStat.m_ArrayStatTotal[ (int)ZpVehicleStats.RM_PARAMETER.SPEED ];
				AAddPercent = AStat * m_IncreasePercentPetStat;
				if( AStat > m_ConstMessageDisplayStatMIN && ZpUtility.RandomPercent(m_PercentMaxSpeed+AAddPercent) ) {
					StartCoroutine("CoroutineMaxSpeedMessage");
				}
			}
		}
	}

	void EVENT_UI_ACCEL_MESSAGE() {
        if (ZpGameGlobals.m_ScriptGM == null)
        {
            return;
        }

		if(ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.TUTORIAL)) {
			return;
		}
		
		
		if(m_OnMessage == false) {
			float AAddPercent = 0.0f;
			ZpVehicleStats AScriptVehicleStat = ZpGameGlobals.m_ScriptVL.GetComponent<ZpVehicleStats>();
			if(AScriptVehicleStat) {
				float AStat = AScriptVehicleStat.m_ArrayStatTotal[ (int)ZpVehicleStats.RM_PARAMETER.ACCEL ];
				AAddPercent = AStat * m_IncreasePercentPetStat;
				if( AStat > m_ConstMessageDisplayStatMIN && ZpUtility.RandomPercent(m_PercentAccel+AAddPercent) ) {
					StartCoroutine("CoroutineAccelMessage");
				}
			}
		}
	}
	void EVENT_UI_TURBO_MESSAGE() {
        if (ZpGameGlobals.m_ScriptGM == null)
        {
            return;
        }

		if(ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.TUTORIAL)) {
			return;
		}
		
		if(m_OnMessage == false) {
			float AAddPercent = 0.0f;
			ZpVehicleStats AScriptVehicleStat = ZpGameGlobals.m_ScriptVL.GetComponent<ZpVehicleStats>();
			if(AScriptVehicleStat) {
				float AStat = AScriptVehicleStat.m_ArrayStatTotal[ (int)ZpVehicleStats.RM_PARAMETER.TURBO ];
				AAddPercent = AStat * m_IncreasePercentPetStat;
				if( AStat > m_ConstMessageDisplayStatMIN && ZpUtility.RandomPercent(m_PercentTurbo+AAddPercent) ) {
					StartCoroutine("CoroutineTurboMessage");
				}
			}
		}
	}

	/// <summary>
	/// Fixed 0.5 s wait; the other wrappers use their per-message delay fields instead.
	/// </summary>
	IEnumerator CoroutineStartExcellent() {
		m_OnMessage = true;
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine("CoroutineMessageDisplay", m_ExcellentStart);
	}

	IEnumerator CoroutineMaxSpeedMessage() {
		m_OnMessage = true;
					
		yield return new WaitForSeconds(m_MaxSpeedMessageDelay);
		// The level-up sound plays as soon as the display coroutine starts, not after the sprite
		// finishes.
		StartCoroutine("CoroutineMessageDisplay", m_MaxSpeed);
        if (ZpGameGlobals.m_ScriptSC)
		{
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.LEVELUP);
		}
	}
	IEnumerator CoroutineAccelMessage() {
		m_OnMessage = true;
			
		yield return new WaitForSeconds(m_AccelMessageDelay);
		StartCoroutine("CoroutineMessageDisplay", m_Accel);
        if (ZpGameGlobals.m_ScriptSC)
		{
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.LEVELUP);
		}
	}
	IEnumerator CoroutineTurboMessage() {
		m_OnMessage = true;
		
		yield return new WaitForSeconds(m_TurboMessageDelay);
		StartCoroutine("CoroutineMessageDisplay", m_Turbo);
        if (ZpGameGlobals.m_ScriptSC)
		{
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.LEVELUP);
		}
	}
    //	Message Disp
	IEnumerator CoroutineMessageDisplay( UISprite InSprite ) {
		// The sprite's current scale is the tween's end value, and the tween starts from 10% of
		// it, so repeated displays return to the same size.
		Vector3 ALocalScale = InSprite.transform.localScale;
		ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleLOCAL();
		
		// Places the sprite above the vehicle: a 1.5-unit offset in the vehicle's own frame is
		// projected to screen pixels, converted to NGUI units by m_AspectRatio, then shifted by
		// m_OffsetScreen.
		Vector3 AWorldOffset = vehicle.m_Transform.TransformDirection( m_OffsetWorld );
		Vector2 AScreenPos = ZpGameGlobals.m_ScriptCamera.WorldToScreenPoint( vehicle.transform.localPosition + AWorldOffset );
		AScreenPos *= m_AspectRatio;
		AScreenPos += (Vector2)m_OffsetScreen;
		InSprite.transform.localPosition = new Vector3(AScreenPos.x, AScreenPos.y, 0.0f);
		
		InSprite.alpha = 1.0f;
		InSprite.enabled = true;
		
		TweenScale ATween = TweenScale.Begin(InSprite.gameObject, 0.25f, ALocalScale);
		ATween.from = ALocalScale * 0.1f;
		ATween.method = UITweener.Method.BounceIn;
		InSprite.enabled = true;
		
		// Timeline: the sprite is fully visible for 1 s, fades over 0.25 s, and is hidden at 2 s.
		// The accel message therefore holds m_OnMessage for about 1.0 + 2.0 = 3 s.
		yield return new WaitForSeconds(1.0f);
		TweenAlpha ATweenAlpha = TweenAlpha.Begin(InSprite.gameObject, 0.25f, 0.0f);
		ATweenAlpha.from = 1.0f;
		
		yield return new WaitForSeconds(1.0f);
		InSprite.enabled = false;
		m_OnMessage = false;
		yield return null;
	}
}
