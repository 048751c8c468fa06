/*
 * Runs the screen side of the intro tutorial. Each step has a GUI_*_STATE(bool) method: passing
 * true starts a coroutine by name that stages the step's visuals, Toto's bubble and the typed
 * system message, and passing false stops it and undoes what it showed. Most step coroutines wait
 * for m_SystemMsg to finish typing and then start m_Touch's prompt with the step's index. The
 * start and in-game-complete steps broadcast TUTORIAL_TOUCH_DONE themselves. The drift-gauge steps
 * share CoroutineDriftGaugeUp and wait on m_IsCompleteGaugeUp.
 */
using UnityEngine;
using System.Collections;

public class ZpGUITutorial_INTRO : ZpGUITutorial_ANIM
{
	//------------------------
	//	Const Define.
	//------------------------
	private const float m_ConstStartAniTime			= 0.50f;
	/// <summary>
	/// Pause between the select-mode message finishing and the Continue/Skip buttons popping in.
	/// </summary>
	private const float m_ConstSelectWaitTime		= 0.50f;
	private const float m_ConstTouchAnimWait		= 0.75f;
	/// <summary>
	/// Used only by the reward step, before the reward icons pop in.
	/// </summary>
	private const float m_ConstStepLongWaitTime		= 0.75f;
	
	//------------------------
	//	Components.
	//------------------------
	public ZpGUITutorial_INTRO_SYSMSG m_SystemMsg;
	public ZpGUITutorial_INTRO_TOTO m_Toto;
	/// <summary>
	/// Each step coroutine ends by calling EnableTouchAni on this with its own index, from 3 (move)
	/// to 8 (boost), in step order.
	/// </summary>
	public ZpGUITutorial_TOUCH m_Touch;
	
	//------------------------
	//	Background UI Objects.
	//------------------------
	public GameObject m_Background;
	public GameObject m_StartAniRoot;
	public GameObject m_InGameRoot;	
	public GameObject m_NitroItemRoot;
	
	//------------------------
	//	NGUI Objects.
	//------------------------
	public UISprite m_SpriteTitle;
	public UISprite m_SpriteArrow_L;
	public UISprite m_SpriteArrow_R;
	public UISprite m_SpriteDrift;
	public UISprite m_SpriteItemFrame;
	public UISprite m_SpriteItemNitro;
	public ParticleEmitter m_EmitterItemEffect;
	
	public GameObject m_DriftGaugeRoot;
	public UISprite m_SpriteDriftGaugeBG;
	public UISprite m_SpriteDriftGauge;
	public UISprite m_SpriteBoostIcon;
	public UISprite m_SpriteSeperator;
	public ParticleEmitter m_EmitterDriftGaugeLine;
	public Animation m_AnimGaugeGain;
	/// <summary>
	/// Pixel height of the gauge sprite, cached in Awake; multiplied by the fill amount to lift the
	/// emitter line to the top of the fill.
	/// </summary>
	private float m_GaugeHeight;
	/// <summary>
	/// Set false when CoroutineDriftGaugeUp starts and true only after its gain animation ends; the
	/// gauge and boost steps poll it.
	/// </summary>
	private bool m_IsCompleteGaugeUp;
	/// <summary>
	/// Set the first time the fill passes 0.5, and nothing here clears it, so the boost icon reveal
	/// and its sound happen once per component lifetime.
	/// </summary>
	private bool m_IsCompleteBoostActive;
	/// <summary>
	/// Starting local position of the gauge emitter; the y offset in CoroutineDriftGaugeUp is
	/// always added to this, never to the current position.
	/// </summary>
	private Vector3 m_EmitterDriftGaugePos;
	
	public GameObject m_RewardRoot;
	public GameObject m_RewardItemRoot_L;
	public GameObject m_RewardItemRoot_C;
	public GameObject m_RewardGoodsRoot;
	public UISprite m_SpriteRewardItemIcon_L;
	public UISprite m_SpriteRewardItemText_L;
	public UISprite m_SpriteRewardItemIcon_C;
	public UISprite m_SpriteRewardItemText_C;
	public UISprite m_SpriteRewardGoodsIcon;
	public UISprite m_SpriteRewardGoodsText;
	
	public UIButton m_ButtonSkip;
	public UIButton m_ButtonContinue;
	public UIButton m_ButtonComplete;
	

	//------------------------
	//	Private Member Variables.
	//------------------------
	private Vector3 m_OrgScaleByAction;
	

	/// <summary>
	/// Hides every root, button and reward piece so each step reveals only its own parts, and
	/// starts the gauge empty with its emitter off.
	/// </summary>
	private void Awake()
	{
		NGUITools.SetActive(m_StartAniRoot, false);		
		NGUITools.SetActive(m_ButtonSkip.gameObject, false);	
		NGUITools.SetActive(m_ButtonContinue.gameObject, false);

		NGUITools.SetActive(m_SpriteItemNitro.gameObject, false);
		NGUITools.SetActive(m_SpriteBoostIcon.gameObject, false);
		m_SpriteDriftGauge.fillAmount = 0.0f;
		m_EmitterDriftGaugeLine.emit = false;
		// For example, with an outer height of 200 and a fill of 0.5, the emitter sits 100 units
		// above its cached start.
		m_GaugeHeight = m_SpriteDriftGauge.GetAtlasSprite().outer.height;
		m_EmitterDriftGaugePos = m_EmitterDriftGaugeLine.transform.localPosition;		
		
		m_InGameRoot.SetActive(false);
		m_StartAniRoot.SetActive(false);
		m_ButtonSkip.gameObject.SetActive(false);
		m_ButtonContinue.gameObject.SetActive(false);
		m_SpriteTitle.gameObject.SetActive(false);
		
		m_RewardRoot.SetActive(false);
		m_ButtonComplete.gameObject.SetActive(false);	
		
		m_RewardItemRoot_L.SetActive(false);	
		m_SpriteRewardItemIcon_L.gameObject.SetActive(false);			
		m_SpriteRewardItemText_L.gameObject.SetActive(false);	

		m_RewardItemRoot_C.SetActive(false);	
		m_SpriteRewardItemIcon_C.gameObject.SetActive(false);			
		m_SpriteRewardItemText_C.gameObject.SetActive(false);	
		
		m_RewardGoodsRoot.SetActive(false);	
		m_SpriteRewardGoodsIcon.gameObject.SetActive(false);			
		m_SpriteRewardGoodsText.gameObject.SetActive(false);
	}
	
	
	private void OnDestroy()
	{
		// Drops this object's registrations from ZpEventListener so none outlive the destroyed
		// GUI.
		ZpEventListener.RemoveListener(this);
	}	
	
	
	//------------------------
	//	GUI Update. for GUI State Machine.
	//------------------------
	private void GUI_START_STATE(bool isActive)
	{
		// Coroutines are started and stopped by name, because Unity's StopCoroutine(string) only
		// stops coroutines started with the string overload; every state method below relies on
		// this pairing.
		if(isActive)
		{			
			StartCoroutine("CoroutineStartState");			
		}
		else
		{
			StopCoroutine("CoroutineStartState");
			
			EnableDrivingSchoolAnimation(false);
		}		
	}
	
	
	/// <summary>
	/// Waits 0.25 s, plays the opening book animation, then after 2 s more broadcasts
	/// TUTORIAL_TOUCH_DONE itself instead of waiting for a press.
	/// </summary>
	private IEnumerator CoroutineStartState()
	{	
		yield return new WaitForSeconds(0.25f);
		
		EnableDrivingSchoolAnimation(true);
	
		// 0.5 × 4 gives the animation 2 s on screen.
		yield return new WaitForSeconds(m_ConstStartAniTime * 4f);
		
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_TOUCH_DONE.ToString());
	}
	
	
	private void GUI_SELECT_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineSelectState");
		}
		else
		{	
			StopCoroutine("CoroutineSelectState");
			
			// Leaving also passes NONE, which clears the message and fades out the reward goods
			// sprite shown in select mode.
			EnableSelectButton(false);
			m_Toto.EnableSpeechBubbleSelectMode(false);			
			m_SystemMsg.SetSystemMessageSelectMode(ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	/// <summary>
	/// Brings in the message panel, title and Toto together, then the select bubble, then the typed
	/// text. It ends by showing the Continue/Skip buttons instead of a touch prompt.
	/// </summary>
	private IEnumerator CoroutineSelectState()
	{		
		m_SystemMsg.EnableSystemMessage(true);	
		EnableTitle(true);							
		m_Toto.EnableToto(true);						

		yield return new WaitForSeconds(m_ConstStepDispearTime);
		
		m_Toto.EnableSpeechBubbleSelectMode(true);

		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		m_SystemMsg.SetSystemMessageSelectMode(ZpTutorial_INTRO.E_Step.SELECT);

		// SetSystemMessage resets the flag to false for a real step, so this loop cannot pass on
		// the previous message's completion.
		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstSelectWaitTime);
			
		EnableSelectButton(true);
	}
	
	
	private void GUI_MOVE_ACTION_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineMoveDescState");
		}
		else
		{
			StopCoroutine("CoroutineMoveDescState");

			EnableMoveArrowAnimation(false);			
			m_Toto.EnableSpeechBubble(false, ZpTutorial_INTRO.E_Step.NONE);						
			m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	/// <summary>
	/// The in-game screenshot shown here stays up through every later in-game step; only
	/// GUI_INGAME_COMPLETE_STATE(false) fades it out.
	/// </summary>
	private IEnumerator CoroutineMoveDescState()
	{	
		EnableInGameScreenShot(true);
		
		yield return new WaitForSeconds (m_ConstStepDispearTime + 0.1f);
			
		m_Toto.EnableSpeechBubble(true, ZpTutorial_INTRO.E_Step.MOVE_ACTION);
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		EnableMoveArrowAnimation(true);		
		
		m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.MOVE_ACTION);

		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);

		// Touch prompt for this step; the following steps use 4 to 8 in the same way.
		m_Touch.EnableTouchAni(3, true, true);		
	}
	
	
	private void GUI_DRIFT_ACTIVE_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineDriftActiveState");
		}
		else
		{
			StopCoroutine("CoroutineDriftActiveState");
			
			// Passing "Drift_L" puts the sprite back to that name as its scale is restored, while
			// the active phase shows "Drift_L_02".
			EnableDriftAnimation(false, "Drift_L");		
			m_Toto.EnableSpeechBubble(false, ZpTutorial_INTRO.E_Step.NONE);
			m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	private IEnumerator CoroutineDriftActiveState()
	{		
		yield return new WaitForSeconds(m_ConstStepDispearTime + 0.1f);
			
		m_Toto.EnableSpeechBubble(true, ZpTutorial_INTRO.E_Step.DRIFT_ACTIVE);
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);		
		EnableDriftAnimation(true, "Drift_L_02");		
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.DRIFT_ACTIVE);

		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}

		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		m_Touch.EnableTouchAni(4, true, true);		
	}
	
	
	private void GUI_ITEM_GET_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineItemGetState");
		}
		else
		{
			// Leaving only clears the message: the item frame, nitro sprite and Toto's bubble stay
			// up for the item-use step that follows.
			StopCoroutine("CoroutineItemGetState");

			m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	/// <summary>
	/// The item frame appears with Toto's bubble, and the nitro sprite follows one step-wait later.
	/// </summary>
	private IEnumerator CoroutineItemGetState()
	{		
		yield return new WaitForSeconds(m_ConstStepDispearTime + 0.1f);
			
		m_Toto.EnableSpeechBubble(true, ZpTutorial_INTRO.E_Step.ITEM_GET);
	
		NGUITools.SetActive(m_SpriteItemFrame.gameObject, true);
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		NGUITools.SetActive(m_SpriteItemNitro.gameObject, true);
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.ITEM_GET);

		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		m_Touch.EnableTouchAni(5, true, true);		
	}
	
	
	private void GUI_ITEM_USE_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineItemUseState");
		}
		else
		{
			// Leaving stops the pulse, restores the item's scale and hides the nitro sprite with a
			// particle burst and the item-enter sound.
			StopCoroutine("CoroutineItemUseState");
				
			EnableItemScaleAnimation(false);
			EnableItemEffect(false);
			m_Toto.EnableSpeechBubble(false, ZpTutorial_INTRO.E_Step.NONE);

			//	Enter Nitro Effect Sound.
			ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.ITEM_ENTER);
			
			m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	/// <summary>
	/// Shows no new bubble; it pulses the nitro item and types the item-use message.
	/// </summary>
	private IEnumerator CoroutineItemUseState()
	{			
		EnableItemScaleAnimation(true);
		
		yield return new WaitForSeconds(m_ConstStepDispearTime);
		
		m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.ITEM_USE);

		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);

		m_Touch.EnableTouchAni(6, true, true);
	}
	
	
	private void GUI_DRIFT_GAUGE_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineDriftGaugeState");
		}
		else
		{
			StopCoroutine("CoroutineDriftGaugeState");

			m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	/// <summary>
	/// Swaps the nitro item for the drift gauge, then fills the gauge in two climbs, to one third
	/// and then two thirds, with a sound before each.
	/// </summary>
	private IEnumerator CoroutineDriftGaugeState()
	{	
		DisableFadeOutAnimation(m_NitroItemRoot);
		EnableFadeInAnimation(m_DriftGaugeRoot);
		
		yield return new WaitForSeconds(m_ConstStepDispearTime + 0.1f);
			
		m_Toto.EnableSpeechBubble(true, ZpTutorial_INTRO.E_Step.DRIFT_GAUGE);
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
			
		yield return new WaitForSeconds(m_ConstStepWaitTime);
			
		NGUITools.SetActive(m_SpriteDriftGauge.gameObject, true);
		m_SpriteDriftGauge.fillAmount = 0.0f;
		m_EmitterDriftGaugeLine.emit = true;
		
		//	Gauge Get Sound.
		ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.GAUGE_GET);
		
		// StartCoroutine runs CoroutineDriftGaugeUp up to its first yield before returning, so
		// m_IsCompleteGaugeUp is already false when the loop below tests it.
		StartCoroutine("CoroutineDriftGaugeUp", 0.333333f);
		
		while(!m_IsCompleteGaugeUp)
		{			
			yield return null;
		}
		
		//	Gauge Get Sound.
		ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.GAUGE_GET);
		
		// The second climb, from about 0.333 to 0.667, crosses 0.5 and so reveals the boost icon.
		StartCoroutine("CoroutineDriftGaugeUp", 0.666666f);
		
		while(!m_IsCompleteGaugeUp)
		{			
			yield return null;
		}		

		m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.DRIFT_GAUGE);

		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);

		m_Touch.EnableTouchAni(7, true, true);
	}
	
	
	private void GUI_BOOST_ACTIVE_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineBoostActiveState");
		}
		else
		{
			StopCoroutine("CoroutineBoostActiveState");
			// Drains the gauge back to empty on leaving. Nothing waits on it, and stopping the
			// boost coroutine does not stop this separately started one.
			StartCoroutine("CoroutineDriftGaugeUp", 0.0f);			
			
			NGUITools.SetActive(m_SpriteBoostIcon.gameObject, false);
			
			m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	/// <summary>
	/// Fills the gauge to full and waits for that to finish before typing the boost message and
	/// starting touch prompt 8.
	/// </summary>
	private IEnumerator CoroutineBoostActiveState()
	{	
		//	Gauge Get Sound.
		ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.GAUGE_GET);
		StartCoroutine("CoroutineDriftGaugeUp", 1.0f);
		
		while(!m_IsCompleteGaugeUp)
		{			
			yield return null;
		}
		
		m_SystemMsg.SetSystemMessage(ZpTutorial_INTRO.E_Step.BOOST_ACTIVE);

		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);

		m_Touch.EnableTouchAni(8, true, true);	
	}
	
	
	//	대행수를 1초로 했으니 30프레임 잡고 나누자. 20은 힘들다...
	private IEnumerator CoroutineDriftGaugeUp(float nextPercent)
	{
		// Each frame adds one thirtieth of the remaining gap, so steps shrink as the fill nears
		// the target. From 0 toward 0.333, the first frame adds about 0.011, and the gap falls by
		// 29/30 per frame, getting within 0.01 after about 104 frames. At 30 fps the 3 s cap
		// (about 90 frames) ends the loop first, leaving the fill about 0.016 short.
		m_IsCompleteGaugeUp = false;		

		float limitTime = 0.0f;
		while(Mathf.Abs(m_SpriteDriftGauge.fillAmount - nextPercent) > 0.01f)
		{
			m_SpriteDriftGauge.fillAmount += (nextPercent - m_SpriteDriftGauge.fillAmount) / 30f;
			m_EmitterDriftGaugeLine.transform.localPosition = new Vector3(m_EmitterDriftGaugePos.x, m_EmitterDriftGaugePos.y + m_GaugeHeight * m_SpriteDriftGauge.fillAmount, m_EmitterDriftGaugePos.z);
			
			// Checked inside the loop, so a climb that never exceeds 0.5 never reveals the icon.
			if(m_SpriteDriftGauge.fillAmount > 0.5f && !m_IsCompleteBoostActive)
			{
				NGUITools.SetActive(m_SpriteBoostIcon.gameObject, true);
				//	Gauge Full Get Sound.
				ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.ITEM_GET);
				
				m_IsCompleteBoostActive = true;
			}			
			
			
			//특정범위안에 거의들어왔는데 0.01f에 중간이 걸려서 while에서 나가지 못해도 해결 할 수 있도록 임시방편 유지시간 체크.
			limitTime += Time.deltaTime;
			if(limitTime > 3.0f)
			{
				break;
			}
			yield return null;
		}

		// After the climb, the gain animation plays for its full clip length and is then hidden.
		// Only then is completion flagged, so waiters see both the fill and the animation finish.
		float AAnimLength = m_AnimGaugeGain.clip.length;
		
		m_AnimGaugeGain.gameObject.SetActive(true);		
		m_AnimGaugeGain.Rewind();
		m_AnimGaugeGain.Play();
		
		yield return new WaitForSeconds(AAnimLength);
		
		m_AnimGaugeGain.Stop();
		m_AnimGaugeGain.gameObject.SetActive(false);
		
		m_IsCompleteGaugeUp = true;
	}
	
	
	private void GUI_INGAME_COMPLETE_STATE(bool isActive)
	{
		if(isActive)
		{
			StartCoroutine("CoroutineInGameCompleteState");
		}
		else
		{
			StopCoroutine("CoroutineInGameCompleteState");
				
			EnableInGameScreenShot(false);
			m_Toto.EnableSpeechBubble(false, ZpTutorial_INTRO.E_Step.NONE);
		}
	}
	
	
	/// <summary>
	/// Waits one frame, then advances by broadcasting TUTORIAL_TOUCH_DONE without showing a prompt.
	/// </summary>
	private IEnumerator CoroutineInGameCompleteState()
	{
		yield return null;
				
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_TOUCH_DONE.ToString());
	}		
		
		
	/// <summary>
	/// Public, with no matching off call. isSkiped picks both the reward layout and the message.
	/// </summary>
	public void GUI_REWARD_STATE(bool isSkiped)
	{
		StartCoroutine("CoroutineRewardState", isSkiped);
	}
	
	
	private IEnumerator CoroutineRewardState(bool isSkiped)
	{
		EnablePopupAnimation(m_RewardRoot);				
		EnableRewardItemFrame(isSkiped);
		
		yield return new WaitForSeconds(m_ConstStepDispearTime + 0.1f);
			
		m_Toto.EnableSpeechBubble(true, ZpTutorial_INTRO.E_Step.REWARD);
		
		yield return new WaitForSeconds(m_ConstStepLongWaitTime);
		
		EnableRewardItem(isSkiped);
		
		// A skipped tutorial types the REWARD_SKIP text; otherwise the REWARD text.
		m_SystemMsg.SetSystemMessage(isSkiped == true ? ZpTutorial_INTRO.E_Step.REWARD_SKIP : ZpTutorial_INTRO.E_Step.REWARD);

		while(!m_SystemMsg.IsCompleteTyping())
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		// The final step; pressing this button broadcasts TUTORIAL_COMPLETE.
		EnableCompleteButton(true);
	}
	
	
	//------------------------
	//	NGUI Action Functions.
	//------------------------
	private void EnableDrivingSchoolAnimation(bool isActive)
	{
		// Turning on the root alone is not all: the book sound, the root's animation if present,
		// and every child UILabel and UISprite are also switched on.
		NGUITools.SetActive(m_StartAniRoot, isActive);		
		
		if(isActive)
		{
			//	Book Open Sound.
			ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.TU_DRIVINGSCHOOL);
			
			Animation animScene = m_StartAniRoot.GetComponent<Animation>();
			if(animScene)
			{
				animScene.enabled = true;
				animScene.Play();
			}
			
			UILabel[] labels = m_StartAniRoot.GetComponentsInChildren<UILabel>();
			for(int i = 0 ; i < labels.Length ; i++)
			{
				labels[i].enabled = true;
			}
			
			UISprite[] sprites = m_StartAniRoot.GetComponentsInChildren<UISprite>();
			for(int i = 0 ; i < sprites.Length ; i++)
			{
				sprites[i].enabled = true;
			}
		}
	}


	private void EnableSelectButton(bool isActive)
	{
		NGUITools.SetActive(m_ButtonContinue.gameObject, isActive);	
		NGUITools.SetActive(m_ButtonSkip.gameObject, isActive);			
		
		if(isActive)
		{
			// The popup is played on each button's child sprite rather than on the button object.
			UISprite sprite = m_ButtonContinue.gameObject.GetComponentInChildren<UISprite>();
			EnablePopupAnimation(sprite.gameObject);
			
			sprite = m_ButtonSkip.gameObject.GetComponentInChildren<UISprite>();
			EnablePopupAnimation(sprite.gameObject);
			
			ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.TU_POPUP);
		}
	}
	
	
	/// <summary>
	/// Passing false only stops the button taking presses; it stays visible.
	/// </summary>
	private void EnableCompleteButton(bool isActive)
	{
		if(isActive)
		{
			m_ButtonComplete.isEnabled = true;
			m_ButtonComplete.gameObject.SetActive(true);
		}
		else
		{
			m_ButtonComplete.isEnabled = false;
		}
	}
	
	
	private void EnableMoveArrowAnimation(bool isActive)
	{
		if(isActive)
		{
			// m_OrgScaleByAction is shared by the arrow, drift and item animations, and each
			// enable overwrites it. Each enable must be undone by its own disable before another
			// enable runs, as the step order here keeps. Only the left arrow's scale is saved and
			// put back.
			m_OrgScaleByAction = m_SpriteArrow_L.transform.localScale;			
			m_SpriteArrow_L.spriteName = "LeftArrow_Active";
			m_SpriteArrow_R.spriteName = "RightArrow_Active";
			
			EnableScalePingPongAnimation(m_SpriteArrow_L.gameObject);
			EnableScalePingPongAnimation(m_SpriteArrow_R.gameObject);
		}
		else
		{			
			m_SpriteArrow_L.transform.localScale = m_OrgScaleByAction;
			m_SpriteArrow_L.spriteName = "LeftArrow";
			m_SpriteArrow_R.spriteName = "RightArrow";
			
			DisableScalePingPongAnimation(m_SpriteArrow_L.gameObject);
			DisableScalePingPongAnimation(m_SpriteArrow_R.gameObject);
		}
	}
	
	
	private void EnableDriftAnimation(bool isActive, string spriteName)
	{
		if(isActive)
		{
			m_OrgScaleByAction = m_SpriteDrift.transform.localScale;			
			m_SpriteDrift.spriteName = spriteName;
						
			EnableScalePingPongAnimation(m_SpriteDrift.gameObject);
		}
		else
		{
			m_SpriteDrift.transform.localScale = m_OrgScaleByAction;
			m_SpriteDrift.spriteName = spriteName;
			
			DisableScalePingPongAnimation(m_SpriteDrift.gameObject);
		}
	}
	
	
	/// <summary>
	/// The particle burst is emitted on both show and hide.
	/// </summary>
	private void EnableItemEffect(bool isActive)
	{
		NGUITools.SetActive(m_SpriteItemNitro.gameObject, isActive);
		m_EmitterItemEffect.Emit();
		
		if(isActive)
		{
			EnablePopupAnimation(m_SpriteItemNitro.gameObject);		
		}
	}
	
	
	private void EnableItemScaleAnimation(bool isActive)
	{
		if(isActive)
		{
			m_OrgScaleByAction = m_NitroItemRoot.transform.localScale;			
			EnableScalePingPongAnimation(m_NitroItemRoot);
		}
		else
		{
			m_NitroItemRoot.transform.localScale = m_OrgScaleByAction;
			
			DisableScalePingPongAnimation(m_NitroItemRoot);
		}
	}
	
	
	private void EnableInGameScreenShot(bool isActive)
	{
		if(isActive)
		{
			EnablePopupAnimation(m_InGameRoot);	
		}
		else
		{
			DisableFadeOutAnimation(m_InGameRoot);
		}
	}
	
	
	/// <summary>
	/// Skipped shows only the centre item frame; finished shows the left item frame plus the goods
	/// frame.
	/// </summary>
	private void EnableRewardItemFrame(bool isSkiped)
	{
		if(isSkiped)
		{
			NGUITools.SetActive(m_RewardItemRoot_C, true);
			NGUITools.SetActive(m_RewardItemRoot_L, false);
			NGUITools.SetActive(m_RewardGoodsRoot, false);
		}
		else
		{
			NGUITools.SetActive(m_RewardItemRoot_C, false);
			NGUITools.SetActive(m_RewardItemRoot_L, true);
			NGUITools.SetActive(m_RewardGoodsRoot, true);
		}
	}
	
	
	/// <summary>
	/// Pops in the icon and text for whichever layout EnableRewardItemFrame chose, then plays one
	/// popup sound for the set.
	/// </summary>
	private void EnableRewardItem(bool isSkiped)
	{
		if(isSkiped)
		{
			EnablePopupAnimation(m_SpriteRewardItemIcon_C.gameObject);
			EnablePopupAnimation(m_SpriteRewardItemText_C.gameObject);
		}
		else
		{
			EnablePopupAnimation(m_SpriteRewardItemIcon_L.gameObject);		
			EnablePopupAnimation(m_SpriteRewardItemText_L.gameObject);
			EnablePopupAnimation(m_SpriteRewardGoodsIcon.gameObject);
			EnablePopupAnimation(m_SpriteRewardGoodsText.gameObject);
		}
		
		ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.TU_POPUPIMG);
	}

	private void EnableTitle(bool isActive)
	{
		if(isActive)
		{
			EnablePopupAnimation(m_SpriteTitle.gameObject);				
		}
		else
		{
			DisableFadeOutAnimation(m_SpriteTitle.gameObject);
		}
	}
	
	//------------------------
	//	NGUI Callback Functions.
	//------------------------
	private void OnPressTutorialSkip()
	{
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INTRO_SKIP.ToString());
	}
	
	
	private void OnPressTutorialContinue()
	{
		// Sends the same event that the start and in-game-complete steps broadcast on their own.
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_TOUCH_DONE.ToString());
	}	
	
	
	private void OnPressTutorialComplete()
	{
		// Turned off before the broadcast so the button stops accepting presses.
		m_ButtonComplete.isEnabled = false;
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_COMPLETE.ToString());
	}
}
