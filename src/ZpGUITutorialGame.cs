/*
 * Runs the tutorial overlay by turning panels on or off in response to the tutorial events it
 * registers for. The step handlers share one dialog made of a background, title background, title,
 * image and description. When turned on, a step picks its sprite names by FLOW index and sets a
 * localized text. CoroutineDialog then pops those widgets in turn about 0.35 s apart and finally
 * broadcasts the step's animation event with true. When turned off, DispearDialog stops that
 * coroutine and fades the widgets, and the same animation event is broadcast with false. The
 * intro, school title, touch prompt and compensation panels follow the same on/off pattern with
 * their own coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGUITutorialGame : MonoBehaviour
{
	// constant values.
	const float m_ConstStepWaitTime        = 0.35f;
	/// <summary>
	/// Duration of the alpha tween in CoroutineAlphaDispear; the widget is only disabled after that
	/// coroutine's later 1 s wait.
	/// </summary>
	const float m_ConstStepDispearTime     = 0.50f;
	const float m_ConstTextWaitTime        = 0.00f;
	const float m_ConstTouchAnimDuration   = 0.35f;

	// show items
	public GameObject m_SchoolTitle;
	/// <summary>
	/// Finger prompt, hidden in Start and moved between the two positions below as the intro events
	/// open and close.
	/// </summary>
	public GameObject m_Touch;
	
	public GameObject m_Intro;
	public UILabel    m_IntroDesc;
	public UISprite   m_IntroBalloon;
	public UISprite   m_IntroToto;
	public UISprite   m_IntroBG;

	/// <summary>
	/// Shared step dialog widgets; every step handler refills and pops these same five, so a new
	/// step overwrites whatever the previous one put in them.
	/// </summary>
	public UISprite   m_SpriteBG;
	public UISprite   m_SpriteTitleBG;
	public UILabel    m_LabelDesc;
	public UISprite   m_SpriteImage;
	public UISprite   m_SpriteTitle;

	public UISprite   m_CompensationToto;
	public UISprite   m_CompensationBalloon;
	public UISprite   m_CompensationTitleBG;
	public UISprite   m_CompensationTitle;
	public UILabel    m_CompensationComplete;
	public UISprite   m_Compensation01;
	public UISprite   m_Compensation02;
	public UISprite   m_Compensation03;
	public UISprite   m_CompensationBG;

	/// <summary>
	/// Both roots are scaled to the screen height in Start, and destroyed there when the mode is
	/// not TUTORIAL.
	/// </summary>
	public Transform  m_RootOfCenter;
	public Transform  m_RootOfBottom;
	/// <summary>
	/// Hidden in Start, shown by EVENT_GUI_TUTORIAL_ENABLE_START_SKIP and hidden again when INTRO2
	/// is turned off.
	/// </summary>
	public UIButton   m_ButtonSkip;
	public UIButton   m_ButtonContinue;
	// array name.
	readonly string[] m_ArrayNameImage = new string[] {
		"Img_01", "Img_02", "Img_03", "Img_02",
		"Img_04", "Img_05", "Img_06", "Img_07",
		"Img_08", "Img_09"
	};

	/// <summary>
	/// Indexed by FLOW values, as is the image array above; Img_02 appears twice, so STEER (1) and
	/// DRIFT2 (3) show the same image, with Title_02 and Title_04 respectively.
	/// </summary>
	readonly string[] m_ArrayNameTitle = new string[] {
		"Title_01", "Title_02", "Title_03", "Title_04",
		"Title_05", "Title_06", "Title_07", "Title_08",
		"Title_09", "Title_10"
	};

	// 위치
	readonly Vector3 m_PositionTouchOfTutorial  = new Vector3(-250.0f, -375.0f, -10.0f);
	/// <summary>
	/// Touch prompt position while an intro panel is up; the tutorial position above is restored
	/// when the intro is turned off.
	/// </summary>
	readonly Vector3 m_PositionTouchOfIntro     = new Vector3( -45.0f, -380.0f, -10.0f);

	// Member values.
	enum FLOW
	{
		/// <summary>
		/// Used as an index into m_ArrayNameImage and m_ArrayNameTitle, from PASSIVE at 0 to
		/// NAVIGATION at 9; END is not used as an index in this file.
		/// </summary>
		PASSIVE  = 0,
		STEER,
		DRIFT1,
		DRIFT2,
		DRIFT3,
		DRIFT4,
		ITEM1,
		ITEM2,
		MAGIC_ITEM,
		NAVIGATION,
		END,
	}
		
	// Text...
	bool      m_OnTextDisplay;
	
	// Start()
	void Start()
	{
		// Each registered name matches a handler method of the same name in this class; OnDestroy
		// removes this object's registrations.
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_START"          , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_INTRO"          , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_INTRO2"         , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_PASSIVE"        , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_STEER"     , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_DRIFT"     , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_DRIFT_02"  , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_DRIFT_03"  , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_DRIFT_04"  , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_USEITEM"   , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_USEITEM_02", this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_MAGIC"     , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_STEP_NAVIGATION", this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_ENABLE_TOUCH"   , this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_ENABLE_START_SKIP", this);
		ZpEventListener.AddListener("EVENT_GUI_TUTORIAL_COMPENSATION_ENABLE", this);

		// Fix Screen
		m_RootOfCenter.transform.localScale *= Screen.height / ZpConst.SCREEN_HEIGHT;
		// Like the line above, multiplies the root's scale by the ratio of the real screen height
		// to ZpConst.SCREEN_HEIGHT, so a layout made for that height keeps its proportion on
		// screen.
		m_RootOfBottom.transform.localScale *= Screen.height / ZpConst.SCREEN_HEIGHT;

		// The continue and skip buttons stay hidden until EVENT_GUI_TUTORIAL_ENABLE_START_SKIP.
		NGUITools.SetActive(m_ButtonContinue.gameObject, false);
		NGUITools.SetActive(m_ButtonSkip.gameObject, false);

		// Outside TUTORIAL mode both UI roots are destroyed.
		if(ZpGameGlobals.m_ScriptGM.GetGameMode() != SolleNixMode.TUTORIAL)
		{
			Destroy(m_RootOfBottom.gameObject);
        	Destroy(m_RootOfCenter.gameObject);
		}

		if(m_Touch)
		{
			m_Touch.SetActive(false);
		}
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	/// <summary>
	/// Shows both buttons and pops their child sprites at the same moment, with a single popup
	/// sound.
	/// </summary>
	void EVENT_GUI_TUTORIAL_ENABLE_START_SKIP()
	{
		NGUITools.SetActive(m_ButtonContinue.gameObject, true);
		NGUITools.SetActive(m_ButtonSkip.gameObject, true);
		
		UISprite ASprite = m_ButtonContinue.gameObject.GetComponentInChildren<UISprite>();
		EnableAndPopAnimation(ASprite);
		
		ASprite = m_ButtonSkip.gameObject.GetComponentInChildren<UISprite>();
		EnableAndPopAnimation(ASprite);

		PlaySoundTutorial(SOUND_FX.TU_POPUP);
	}

	void EVENT_GUI_TUTORIAL_ENABLE_TOUCH()
	{
		// Started by name, like the other coroutines here.
		StartCoroutine("CoroutineTouch");
	}

	// CoroutineTouch
	IEnumerator CoroutineTouch()
	{
		Animation AAnimation = null;
		
		if(m_Touch)
		{
			// The finger and its sound appear only when m_Touch is set; the wait loop below runs
			// either way.
			m_Touch.SetActive(true);
			AAnimation = m_Touch.GetComponentInChildren<Animation>();

			PlaySoundTutorial(SOUND_FX.TU_FINGER);
		}
		
		// IsWait is never cleared, so only a key or mouse press ends the wait through the break;
		// without input the prompt stays up.
		bool IsWait = true;
		float AStartTime = Time.realtimeSinceStartup;
		while(IsWait)
		{
			if(Input.anyKey == true)
			{
				PlaySoundTutorial(SOUND_FX.TU_TOUCH);
				break;
			}
			
			if(AAnimation)
			{
				// Drives the clip by hand from real time since the prompt appeared, so 0.2 s after
				// the start it samples clip time 0.2, and the finger animates whatever
				// Time.timeScale is.
				AAnimation["Touch_Effect_Tutorial_R"].time = Time.realtimeSinceStartup - AStartTime;
				AAnimation.Sample();
			}

			yield return new WaitForEndOfFrame();
		}

		if(m_Touch)
		{
			// Rewind returns the clip to its start, so the next prompt begins from its first
			// frame.
			AAnimation = m_Touch.GetComponentInChildren<Animation>();
			if(AAnimation)
			{
				AAnimation.Rewind();
			}
			
			m_Touch.SetActive(false);
		}
		
		// PressGoTutorial sends this same event, so a touch and the continue button both report
		// completion the same way.
		ZpEventListener.Broadcast("EVENT_GUI_TUTORIAL_TOUCH_DONE");
	}

	// EVENT_GUI_TUTORIAL_START
	void EVENT_GUI_TUTORIAL_START(bool InActive)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			// Every handler passes its own on/off flag to PauseSoundOnTutorial, and only when the
			// sound script exists.
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			// Started by name so that the off branch can stop it with StopCoroutine(string), which
			// only stops coroutines that were started by name.
			StartCoroutine("CoroutineStartMessage");
			
			PlaySoundTutorial(SOUND_FX.TU_DRIVINGSCHOOL);
		}
		else
		{
			StopCoroutine("CoroutineStartMessage");

			// Destroyed rather than hidden, so the school title is shown once per scene.
			Destroy(m_SchoolTitle);
		}
	}
	
	// CoroutineStartMessage()
	IEnumerator CoroutineStartMessage()
	{
		// Turns on the title animation and every child label and sprite in one frame; the yield
		// break then ends the coroutine at once.
		Animation AAnimation = m_SchoolTitle.GetComponent<Animation>();
		if(AAnimation)
		{
			AAnimation.enabled = true;
			AAnimation.Play();
		}
		
		UILabel[] ArrayLabel = m_SchoolTitle.GetComponentsInChildren<UILabel>();
		foreach(UILabel ALabel in ArrayLabel)
		{
			ALabel.enabled = true;
		}
		
		UISprite[] ArraySprite = m_SchoolTitle.GetComponentsInChildren<UISprite>();
		foreach(UISprite ASprite in ArraySprite)
		{
			ASprite.enabled = true;
		}
		
		yield break;
	}
	

	
	// PressSkipTutorial()
	void PressSkipTutorial()
	{
		// Only broadcasts; whatever listens for EVENT_GUI_TUTORIAL_SKIP decides what skipping
		// does.
		ZpEventListener.Broadcast("EVENT_GUI_TUTORIAL_SKIP");
	}
	
	//PressGoTutorial()
	void PressGoTutorial()
	{
		ZpEventListener.Broadcast("EVENT_GUI_TUTORIAL_TOUCH_DONE");
	}

	// EVENT_GUI_TUTORIAL_INTRO
	void EVENT_GUI_TUTORIAL_INTRO(bool InActive)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			StartCoroutine ("CoroutineIntro");
			// Moves the finger prompt to the intro spot while the intro is shown.
			m_Touch.transform.localPosition = m_PositionTouchOfIntro;
		}
		else
		{
			StopCoroutine("CoroutineIntro");

			m_Touch.transform.localPosition = m_PositionTouchOfTutorial;
			
			// Only the balloon and text are hidden, at once and without a fade. The Toto sprite
			// and background stay up for INTRO2, which pops a new balloon and text over them.
			m_IntroBalloon.enabled = false;
			m_IntroDesc.enabled    = false;
		}
	}
	
	// CoroutineIntro()
	IEnumerator CoroutineIntro()
	{
		// Toto
		m_IntroBG.enabled = true;
		// Pops are spaced by real-time waits of m_ConstStepWaitTime, polled every frame, so they
		// last 0.35 s whatever Time.timeScale is.
		EnableAndPopAnimation(m_IntroToto);
		
		PlaySoundTutorial(SOUND_FX.TU_POPUPTITLE);

		float AStartTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - AStartTime < m_ConstStepWaitTime)
		{	
			yield return new WaitForEndOfFrame();
		}
		
		// Balloon
		EnableAndPopAnimation(m_IntroBalloon);

		PlaySoundTutorial(SOUND_FX.TU_POPUP);
		
		AStartTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - AStartTime < m_ConstStepWaitTime)
		{	
			yield return new WaitForEndOfFrame();
		}
		
		// Desc
		m_IntroDesc.enabled = true;
		// The label is filled from a localized key and handed to CoroutineTextDisplay, which is
		// started by name; the loop after it waits while m_OnTextDisplay is set before this
		// coroutine ends.
		m_IntroDesc.text    = ZpGlobalText.Instance.GetString("TutorialIntorToto");
		StartCoroutine("CoroutineTextDisplay", m_IntroDesc);
		
		while(m_OnTextDisplay) yield return new WaitForEndOfFrame();
	}
	
	// EVENT_GUI_TUTORIAL_INTRO2
	void EVENT_GUI_TUTORIAL_INTRO2(bool InActive)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			StartCoroutine ("CoroutineIntro2");
			m_Touch.transform.localPosition = m_PositionTouchOfIntro;
		}
		else
		{
			StopCoroutine("CoroutineIntro2");
			
			// Closing INTRO2 fades every intro widget, including those INTRO left up, and hides
			// the skip and continue buttons.
			DispearWithFadeout(m_IntroDesc.gameObject);
			DispearWithFadeout(m_IntroBalloon.gameObject);
			DispearWithFadeout(m_IntroToto.gameObject);
			DispearWithFadeout(m_IntroBG.gameObject);
			
			NGUITools.SetActive(m_ButtonSkip.gameObject, false);
			NGUITools.SetActive(m_ButtonContinue.gameObject, false);
			
			m_Touch.transform.localPosition = m_PositionTouchOfTutorial;
		}
	}
	
	// CoroutineDialog()
	IEnumerator CoroutineDialog(string InBroadcastName)
	{
		// Pops the background, then the title background and title together, then the image, each
		// 0.35 s of real time apart; after that it enables the description that the caller already
		// filled.
		PlaySoundTutorial(SOUND_FX.TU_POPUP);
		
		// BG
		EnableAndPopAnimation(m_SpriteBG);

		float AStartTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - AStartTime < m_ConstStepWaitTime)
		{	
			yield return new WaitForEndOfFrame();
		}
		
		PlaySoundTutorial(SOUND_FX.TU_POPUPTITLE);

		// Image
		EnableAndPopAnimation(m_SpriteTitleBG);
		EnableAndPopAnimation(m_SpriteTitle);

		AStartTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - AStartTime < m_ConstStepWaitTime)
		{	
			yield return new WaitForEndOfFrame();
		}

		PlaySoundTutorial(SOUND_FX.TU_POPUPIMG);

		EnableAndPopAnimation(m_SpriteImage);

		AStartTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - AStartTime < m_ConstStepWaitTime)
		{	
			yield return new WaitForEndOfFrame();
		}
				
		// Desc
		m_LabelDesc.enabled = true;

		StartCoroutine("CoroutineTextDisplay", m_LabelDesc);
		
		while(m_OnTextDisplay) yield return new WaitForEndOfFrame();

		// Broadcast
		if(InBroadcastName.Length > 0)
		{
			// An empty name means the step has no companion animation. Otherwise the name is
			// broadcast with true once the text is up, and the handler's off branch broadcasts it
			// with false.
			ZpEventListener.Broadcast(InBroadcastName, true);
		}
	}
	
	// CoroutineIntro2()
	IEnumerator CoroutineIntro2()
	{
		// Starts with a 0.35 s pause, then re-pops the balloon that INTRO hid and shows the second
		// intro text.
		float AStartTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - AStartTime < m_ConstStepWaitTime)
		{	
			yield return new WaitForEndOfFrame();
		}
		
		// Balloon
		EnableAndPopAnimation(m_IntroBalloon);

		PlaySoundTutorial(SOUND_FX.TU_POPUP);

		AStartTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - AStartTime < m_ConstStepWaitTime)
		{	
			yield return new WaitForEndOfFrame();
		}
		
		// Desc
		m_IntroDesc.enabled = true;
		m_IntroDesc.text    = ZpGlobalText.Instance.GetString("TutorialIntorToto2");
		StartCoroutine("CoroutineTextDisplay", m_IntroDesc);
		
		while(m_OnTextDisplay) yield return new WaitForEndOfFrame();
	}

	// EVENT_GUI_TUTORIAL_PASSIVE
	void EVENT_GUI_TUTORIAL_PASSIVE(bool InActive)
	{		
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			// PASSIVE is index 0, so this shows Img_01 with Title_01.
			int AFlow = (int)FLOW.PASSIVE;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialPassiveHelp");
			
			// string.Empty makes CoroutineDialog skip its final broadcast, and the off branch has
			// no animation event to close either.
			StartCoroutine("CoroutineDialog", (string.Empty));
		}
		else
		{
			// Stops the dialog coroutine even mid-sequence and fades all five dialog widgets.
			DispearDialog();
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_STEER
	void EVENT_GUI_TUTORIAL_STEP_STEER(bool InActive)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.STEER;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialSteerHelp");
			
			// The steer animation event is sent only after the dialog has finished its pop-ins and
			// text.
			StartCoroutine("CoroutineDialog", "EVENT_GUI_ANIMATION_STEER");
		}
		else
		{
			DispearDialog();

			// Closes the animation that CoroutineDialog turned on.
			ZpEventListener.Broadcast("EVENT_GUI_ANIMATION_STEER", false);
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_DRIFT
	void EVENT_GUI_TUTORIAL_STEP_DRIFT(bool InActive)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.DRIFT1;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialDriftHelp1");
			
			// DRIFT and DRIFT_03 both drive EVENT_GUI_ANIMATION_DRIFT, while DRIFT_02 and DRIFT_04
			// show text only.
			StartCoroutine("CoroutineDialog", "EVENT_GUI_ANIMATION_DRIFT");
		}
		else
		{
			DispearDialog();

			ZpEventListener.Broadcast("EVENT_GUI_ANIMATION_DRIFT", false);
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_DRIFT_02
	void EVENT_GUI_TUTORIAL_STEP_DRIFT_02(bool InActive)
	{		
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			// DRIFT2 is index 3, which picks Img_02 again, this time with Title_04.
			int AFlow = (int)FLOW.DRIFT2;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialDriftHelp2");
			
			StartCoroutine("CoroutineDialog", (string.Empty));
		}
		else
		{
			DispearDialog();
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_DRIFT_03
	void EVENT_GUI_TUTORIAL_STEP_DRIFT_03(bool InActive)
	{		
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.DRIFT3;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialDriftHelp3");
			
			StartCoroutine("CoroutineDialog", "EVENT_GUI_ANIMATION_DRIFT");
		}
		else
		{
			DispearDialog();

			ZpEventListener.Broadcast("EVENT_GUI_ANIMATION_DRIFT", false);
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_DRIFT_04
	void EVENT_GUI_TUTORIAL_STEP_DRIFT_04(bool InActive)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.DRIFT4;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialDriftHelp4");
			
			StartCoroutine("CoroutineDialog", (string.Empty));
		}
		else
		{
			DispearDialog();
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_USEITEM
	void EVENT_GUI_TUTORIAL_STEP_USEITEM(bool InActive)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.ITEM1;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialItemHelp1");
			
			StartCoroutine("CoroutineDialog", (string.Empty));
		}
		else
		{
			DispearDialog();
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_USEITEM_02
	void EVENT_GUI_TUTORIAL_STEP_USEITEM_02(bool InActive)
	{		
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.ITEM2;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialItemHelp2");
			
			// The local vehicle's items are cleared and a NITRO is added with a delay, so this
			// step starts from a cleared item list plus a NITRO.
			ZpGameGlobals.GetVehicleLOCAL().ClearRacingItem();
			ZpGameGlobals.GetVehicleLOCAL().AddRaceingItemDelayed(BMItemType.NITRO);
			
			StartCoroutine("CoroutineDialog", "EVENT_GUI_ANIMATION_ITEMUSE");
		}
		else
		{
			DispearDialog();

			ZpEventListener.Broadcast("EVENT_GUI_ANIMATION_ITEMUSE", false);
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_MAGIC
	void EVENT_GUI_TUTORIAL_STEP_MAGIC(bool InActive)
	{		
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.MAGIC_ITEM;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialMagicHelp");
			
			StartCoroutine("CoroutineDialog", "EVENT_GUI_ANIMATION_MAGIC");
		}
		else
		{
			DispearDialog();

			ZpEventListener.Broadcast("EVENT_GUI_ANIMATION_MAGIC", false);
		}
	}
	
	// EVENT_GUI_TUTORIAL_STEP_NAVIGATION
	void EVENT_GUI_TUTORIAL_STEP_NAVIGATION(bool InActive)
	{		
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InActive);
		}
		
		if(InActive == true)
		{
			int AFlow = (int)FLOW.NAVIGATION;
			
			SetSpriteByName(m_SpriteImage, m_ArrayNameImage[AFlow]);
			SetSpriteByName(m_SpriteTitle, m_ArrayNameTitle[AFlow]);
			
			m_LabelDesc.text = ZpGlobalText.Instance.GetString("TutorialNaviHelp");
			
			StartCoroutine("CoroutineDialog", "EVENT_GUI_ANIMATION_NAVIGATION");
			
			Vector3 APosition = transform.localPosition;
			// Tweens this whole GUI object 100 units down over 2.5 s from its current position;
			// nothing in this file moves it back when the step closes.
			TweenPosition.Begin(this.gameObject, 2.5f, new Vector3(APosition.x, APosition.y - 100.0f, APosition.z));
		}
		else
		{
			DispearDialog();

			ZpEventListener.Broadcast("EVENT_GUI_ANIMATION_NAVIGATION", false);
		}
	}
	
	// EVENT_GUI_TUTORIAL_COMPENSATION_ENABLE
	void EVENT_GUI_TUTORIAL_COMPENSATION_ENABLE(bool InEnable)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PauseSoundOnTutorial(InEnable);
		}
		
		if(InEnable == true)
		{
			// Plays the reward panel in order: background, Toto, balloon, title, completion text,
			// then three reward icons.
			StartCoroutine("CoroutineCompensation");
		}
		else
		{
			// Fades all nine compensation widgets.
			DispearWithFadeout(m_CompensationToto.gameObject);
			DispearWithFadeout(m_CompensationBalloon.gameObject);
			DispearWithFadeout(m_CompensationTitleBG.gameObject);
			DispearWithFadeout(m_CompensationTitle.gameObject);
			DispearWithFadeout(m_CompensationComplete.gameObject);
			DispearWithFadeout(m_Compensation01.gameObject);
			DispearWithFadeout(m_Compensation02.gameObject);
			DispearWithFadeout(m_Compensation03.gameObject);
			DispearWithFadeout(m_CompensationBG.gameObject);
		}
	}
	
	// CoroutineCompensation()
	IEnumerator CoroutineCompensation()
	{
		m_CompensationBG.enabled = true;
		
		PlaySoundTutorial(SOUND_FX.TU_POPUPTITLE);

		EnableAndPopAnimation(m_CompensationToto);

		// WaitForSeconds counts scaled time, unlike the real-time polling in the other coroutines,
		// so these pauses follow Time.timeScale.
		yield return new WaitForSeconds(m_ConstStepWaitTime);
			
		PlaySoundTutorial(SOUND_FX.TU_POPUP);

		EnableAndPopAnimation(m_CompensationBalloon);

		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		m_CompensationTitle.enabled   = true;
		m_CompensationTitleBG.enabled = true;

		yield return new WaitForSeconds(m_ConstStepWaitTime);

		m_CompensationComplete.enabled = true;
		StartCoroutine("CoroutineTextDisplay", m_CompensationComplete);

		while(m_OnTextDisplay) yield return new WaitForEndOfFrame();
			
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		PlaySoundTutorial(SOUND_FX.TU_POPUPIMG);

		// enabled is set here and again inside EnableAndPopAnimation; the three icons pop 1 s
		// apart.
		m_Compensation01.enabled = true;
		EnableAndPopAnimation(m_Compensation01);

		yield return new WaitForSeconds(1.00f);
		
		PlaySoundTutorial(SOUND_FX.TU_POPUPIMG);

		m_Compensation02.enabled = true;
		EnableAndPopAnimation(m_Compensation02);

		yield return new WaitForSeconds(1.00f);
		
		PlaySoundTutorial(SOUND_FX.TU_POPUPIMG);

		m_Compensation03.enabled = true;
		EnableAndPopAnimation(m_Compensation03);
	}



	// CoroutineTextDisplay()
	IEnumerator CoroutineTextDisplay(UILabel InLabel)
	{
		yield return null;
	}

	// DispearDialog()
	void DispearDialog()
	{
		// StopCoroutine with a string stops every CoroutineDialog started by name on this
		// component, so no pending pop re-enables a widget that is fading.
		StopCoroutine("CoroutineDialog");
		
		DispearWithFadeout(m_SpriteBG.gameObject);
		DispearWithFadeout(m_SpriteImage.gameObject);
		DispearWithFadeout(m_SpriteTitle.gameObject);
		DispearWithFadeout(m_SpriteTitleBG.gameObject);
		DispearWithFadeout(m_LabelDesc.gameObject);
	}

	// SetSpriteByName()
	void SetSpriteByName(UISprite InSprite, string InName)
	{
		// MakePixelPerfect resizes the widget to the new sprite's own pixel size, because the
		// sprites differ in size.
		InSprite.spriteName = InName;
		InSprite.MakePixelPerfect();
	}
	
	// EnableAndPopAnimation()
	void EnableAndPopAnimation(UISprite InSprite)
	{
		// The current scale is the tween's end value and half of it is the start: a widget at
		// (2,2,1) grows from (1,1,0.5) back to (2,2,1) over 0.35 s with a bounce.
		Vector3     AScale = InSprite.transform.localScale;
		TweenScale ATween  = TweenScale.Begin(InSprite.gameObject, 0.35f, AScale);
		ATween.method      = UITweener.Method.BounceIn;
		ATween.from        = AScale * 0.5f;
		
		InSprite.enabled = true;
		InSprite.MakePixelPerfect();
	}
	
	// DispearWithFadeout()
	void DispearWithFadeout(GameObject InObject)
	{
		// Started by name, so several fades run at once, one per widget.
		StartCoroutine("CoroutineAlphaDispear", InObject);
	}
	
	// CoroutineAlphaDispear()
	IEnumerator CoroutineAlphaDispear(GameObject InObject)
	{
		// Alpha tweens to 0 over 0.5 s, and the 1 s wait gives that tween time to finish before
		// the widget is disabled.
		TweenAlpha.Begin(InObject.gameObject, m_ConstStepDispearTime, 0.0f);
		
		yield return new WaitForSeconds(1.00f);

		UISprite ASprite = InObject.GetComponent<UISprite>();
		if(ASprite)
		{
			// Alpha is set back to 1 while the widget is disabled, so the next pop shows it fully
			// opaque; both the sprite and label cases are handled because callers pass either
			// kind.
			ASprite.alpha = 1.0f;
			ASprite.enabled = false;
		}

		UILabel  ALabel  = InObject.GetComponent<UILabel>();
		if(ALabel) 
		{
			ALabel.alpha  = 1.0f;
			ALabel.enabled  = false;
		}
	}

	// PlaySoundTutorial
	void PlaySoundTutorial(SOUND_FX InSoundFx)
	{
		if(ZpGameGlobals.m_ScriptSC)
		{
			// Does nothing when the sound script is missing, matching the checks around the pause
			// calls.
			ZpGameGlobals.m_ScriptSC.PlaySoundFxOnTutorial(InSoundFx);
		}
	}
}
