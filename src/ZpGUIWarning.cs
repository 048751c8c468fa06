/*
 * Pops up a warning sprite with a player photo that follows the local vehicle on screen. Start
 * caches the child sprite and texture, hides them, and records the default texture and the
 * starting scale. PopupWarning sets the photo from the vehicle in the given slot, shows both parts
 * with a bounce scale, restarts CoroutineWarning and plays a warning sound. CoroutineWarning
 * tracks the vehicle for 1.5 s, then fades every child over 0.25 s while still tracking. Finally
 * it hides both parts and restores their alpha and the default texture.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIWarning : MonoBehaviour {
	private const float m_ConstStartScale			= 0.1f;
	private const float m_ConstDisplayTime 			= 1.5f;
	private const float m_ConstDisapearTime 		= 0.25f;
	// Component
	private UISprite m_Sprite;
	private UITexture m_Picture;
	// Pos Base
	private Vector3 m_Scale;
    private Texture m_TextureDefault;
    private float m_AspectRatio;
	private Vector2 m_Offset = new Vector2(-300.0f, 100.0f);
	private Vector3 m_OffsetWorld 				= new Vector3(0.0f, 1.5f, 0.0f);
    private Vector3 m_OffsetScreen = new Vector3(-310.0f, -200.0f, 0.0f);

	// Use this for initialization
	void Start () {
		m_Sprite = GetComponentInChildren<UISprite>();
		m_Picture = GetComponentInChildren<UITexture>();
		m_Scale = transform.localScale;
		
		m_Sprite.enabled = false;
		m_Picture.enabled = false;
        m_TextureDefault = m_Picture.mainTexture;
        m_Offset *= Screen.height / ZpConst.SCREEN_HEIGHT;
		
		// Pos Base		
		m_AspectRatio = ZpNGUIUtility.GetScreenToNGUIScreen_MULTI((int)ZpConst.SCREEN_HEIGHT);
		m_OffsetScreen.x *= Screen.width / ZpConst.SCREEN_WIDTH * m_AspectRatio;
		m_OffsetScreen.y *= Screen.height / ZpConst.SCREEN_HEIGHT * m_AspectRatio;
	}

    void SetPicture(int InFromSlot)
    {
        if (ZpGameGlobals.m_ScriptGM == null)
        {
            return;
        }

        // If no vehicle matches the slot, the picture keeps its current texture, which
        // CoroutineWarning resets to the default after each popup.
        ZpVehicleBase fromVehivle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(InFromSlot);
        if (fromVehivle != null  && ZpGlobals.GlobalGUI != null)
        {
            fromVehivle.SetPlayerPhoto(ref m_Picture);
        }
    }
    // animation 
    public void PopupWarning(int InFromSlot)
    {
        this.SetPicture(InFromSlot);

        m_Sprite.enabled = true;
        m_Sprite.MakePixelPerfect();

        m_Picture.enabled = true;

        // The scale-in reuses the 0.25 s disappear time and grows from 10% of the scale cached in
        // Start.
        TweenScale ATween = TweenScale.Begin(this.gameObject, m_ConstDisapearTime, m_Scale);
        ATween.from = m_Scale * m_ConstStartScale;
        ATween.style = UITweener.Style.Once;
        ATween.method = UITweener.Method.BounceIn;

        Vector3 AWorldPosVehicle = ZpGameGlobals.m_ScriptVL.m_Transform.position;

        // Restarting mid-animation stops the old coroutine before its cleanup runs. Disabling the
        // leftover alpha tweens and resetting alpha to 1 keeps an earlier fade from hiding the new
        // popup.
        StopCoroutine( "CoroutineWarning" );
        foreach (TweenAlpha ATweenAlpha in gameObject.GetComponentsInChildren<TweenAlpha>()) {
            ATweenAlpha.enabled = false;
        }
        m_Sprite.alpha = 1.0f;
        m_Picture.alpha = 1.0f;
        StartCoroutine( "CoroutineWarning" );
		
        if(ZpGameGlobals.m_ScriptSC)
		{
            ZpGameGlobals.m_ScriptSC.PlayAttackWarning();
		}
    }
	
	// Disp Ani
    IEnumerator CoroutineWarning()
    {
		float ATimeAccum 	= 0.0f;
        do {
			// The elapsed time is checked before it is added to, so the loop keeps tracking until
			// the total exceeds 1.5 s; at 60 fps this is about 91 frames.
			if(ATimeAccum 				> m_ConstDisplayTime) {
				break;
			}
            ATimeAccum 					+= Time.deltaTime;
			
			ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleLOCAL();

		        Vector3 AWorldOffset = vehicle.m_Transform.TransformDirection(m_OffsetWorld);
                Vector2 AScreenPos = (Vector2)ZpGameGlobals.m_ScriptCamera.WorldToScreenPoint(vehicle.transform.localPosition + AWorldOffset);
		        AScreenPos *= m_AspectRatio;
		        AScreenPos += (Vector2)m_OffsetScreen;

		        transform.localPosition = new Vector3(AScreenPos.x, AScreenPos.y, 0.0f);
			
			yield return new WaitForEndOfFrame();
		} while(true);
		
        // GetComponentsInChildren includes the root's own Transform, so the root and every child
        // get their own alpha tween.
        Transform[] ArrayTransform = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform ATransform in ArrayTransform) {
            TweenAlpha.Begin(ATransform.gameObject, m_ConstDisapearTime, 0.0f);
		}
		
		ATimeAccum = 0.0f;
        do { 
			if(ATimeAccum 				> m_ConstDisapearTime) {
				break;
			}
            ATimeAccum 					+= Time.deltaTime;
			
			ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleLOCAL();

		        Vector3 AWorldOffset = vehicle.m_Transform.TransformDirection(m_OffsetWorld);
                Vector2 AScreenPos = (Vector2)ZpGameGlobals.m_ScriptCamera.WorldToScreenPoint(vehicle.transform.localPosition + AWorldOffset);
		        AScreenPos *= m_AspectRatio;
		        AScreenPos += (Vector2)m_OffsetScreen;

		        transform.localPosition = new Vector3(AScreenPos.x, AScreenPos.y, 0.0f);
			
			yield return new WaitForEndOfFrame();
		} while(true);

        // Alpha is reset to 1 so the next popup starts visible, and the photo returns to the
        // texture cached in Start.
        m_Sprite.alpha = 1.0f;
        m_Sprite.enabled = false;
        m_Picture.alpha = 1.0f;
        m_Picture.enabled = false;
        m_Picture.mainTexture = m_TextureDefault;
    }
}
