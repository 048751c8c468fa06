/*
 * Plays the HUD sequence for passive consumable items at race start, and the brief pop-up shown
 * when one of them triggers later. The start event fills the slot icons and pops them in one after
 * another, left to right. CoroutinePassiveConsumeEnd then shrinks the panel, fires a particle
 * burst at the local vehicle and destroys the icons. The four message handlers share one
 * restartable coroutine that flashes a single sprite. The scale read in Start is the target for
 * every tween and reset of the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGUIPassiveConsume : MonoBehaviour
{
	public UISprite[]	m_ArrayEvenSlot = null;
	public UISprite[]	m_ArrayOddSlot = null;
	
	public UISprite m_DemagedBooster = null;
	public UISprite m_LastSpurt = null;
	public UISprite m_LapBooster = null;
	public UISprite m_SlipStream = null;
	
	public UISprite	m_TextPopup = null;
	public GameObject	m_PassiveParticle = null;
	
	public GameObject m_RootEmpty = null;
	public UISprite m_SpriteEmptyBG = null;
	public UILabel m_LabelEmptyTitle = null;
	public UILabel m_LabelEmptyMessage = null;
	
	private Vector3 m_LocalScale = Vector3.one;
	
	/// <summary>
	/// Indexed by the integer value of ZpConsumeItems.TYPE, so the order here must follow that
	/// enum.
	/// </summary>
	string[] m_ArrayNameIcon = { "Start_Icon", "StatUp_Icon", "Hit_Icon", "Last_Icon", "Rara_Icon", "Slipstream_Icon", "Lap_Icon" };
	
	void Start()
	{		
		ZpEventListener.AddListener( "EVENT_UI_PASSIVE_CONSUME_ON_START", this );
		ZpEventListener.AddListener( "EVENT_UI_PASSIVE_CONSUME_ON_START_EMPTY", this );
		
		ZpEventListener.AddListener( "EVENT_UI_PASSIVE_MESSAGE_DEMAGEBOOSTER", this );
		ZpEventListener.AddListener( "EVENT_UI_PASSIVE_MESSAGE_LASTSPURT", this );
		ZpEventListener.AddListener( "EVENT_UI_PASSIVE_MESSAGE_LAPBOOSTER", this );
		ZpEventListener.AddListener( "EVENT_UI_PASSIVE_MESSAGE_SLIPSTREAM", this );
		
		m_LocalScale = transform.localScale;
	}
		
	private void OnDestroy() {
		ZpEventListener.RemoveListener( this );
	}
	
	void EVENT_UI_PASSIVE_CONSUME_ON_START_EMPTY()
	{
	}
	
	/// <summary>
	/// Bounces the empty-panel root in from three quarters of its size and shows the title. After
	/// 0.4 s it swaps in a random message with its own bounce. After another 4 s it shrinks the
	/// root to zero over 0.25 s and destroys it.
	/// </summary>
	IEnumerator CoroutineOnEmpty()
	{
		TweenScale ATween = TweenScale.Begin( m_RootEmpty, 0.25f, m_RootEmpty.transform.localScale );
		ATween.from = m_RootEmpty.transform.localScale * 0.75f;
		ATween.method = UITweener.Method.BounceIn;
		
		m_LabelEmptyTitle.enabled = true;
		m_SpriteEmptyBG.enabled = true;
		m_LabelEmptyMessage.enabled = true;
		
		if (ZpGameGlobals.m_ScriptSC) {
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SHOW_PASSIVE_ICON);
		}

		m_LabelEmptyTitle.text = ZpGlobalText.Instance.GetString("GUIPassiveItemEmptyDesc");
		
		m_LabelEmptyMessage.text = string.Empty;

		Vector3 vMessageLabelScale = m_LabelEmptyMessage.transform.localScale;
		// The original scale is kept as the later tween's target; setting the scale to one now
		// gives that bounce its starting size.
		m_LabelEmptyMessage.transform.localScale = Vector3.one;

		yield return new WaitForSeconds(0.4f);
		
		if (ZpGameGlobals.m_ScriptSC) {
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SHOW_PASSIVE_ICON);
		}
		// Gives a key suffix from 0 to 9; for example, 123456789 % 10 = 9 selects
		// GUIPassiveItemEmptyDescRandom9. A null lookup falls back to suffix 0.
		int ARandom = Random.Range(0, int.MaxValue) % 10;
		m_LabelEmptyMessage.text = ZpGlobalText.Instance.GetString("GUIPassiveItemEmptyDescRandom" + ARandom.ToString());
		if (m_LabelEmptyMessage.text == null)
			m_LabelEmptyMessage.text = ZpGlobalText.Instance.GetString("GUIPassiveItemEmptyDescRandom0");
		
		ATween = TweenScale.Begin( m_LabelEmptyMessage.gameObject, 0.25f, vMessageLabelScale );
		ATween.method = UITweener.Method.BounceIn;
		
		
		yield return new WaitForSeconds(4.0f);
		
		ATween = TweenScale.Begin( m_RootEmpty, 0.25f, Vector3.zero );
		ATween.method = UITweener.Method.EaseOut;
		yield return new WaitForSeconds(0.25f);
		Destroy( m_RootEmpty );
		yield break;
	}
	
	void EVENT_UI_PASSIVE_CONSUME_ON_START( ZpConsumeItems.TYPE[] ArrayType )
	{
		System.Collections.ArrayList ArrayActiveSlot = new System.Collections.ArrayList();
		for( int Index = 0; Index < ArrayType.Length; Index++ )
		{	
			ZpConsumeItems.TYPE ATypeCurrent = ArrayType[Index];		
			if ( ATypeCurrent != ZpConsumeItems.TYPE.END ) {
				// Whether the array length is even or odd picks the slot set, and Index addresses
				// that set directly, so each set needs at least as many sprites as the array has
				// entries. END entries leave their slot untouched.
				UISprite[] ArrayIcon = ArrayType.Length % 2 == 0 ? m_ArrayEvenSlot : m_ArrayOddSlot;				
				ArrayIcon[Index].spriteName = m_ArrayNameIcon[(int)ATypeCurrent];
				ArrayIcon[Index].enabled = true;		
				ArrayActiveSlot.Add( ArrayIcon[Index] );
			}
		}
		
		m_TextPopup.enabled = true;
		
		SpriteComparer AComparer = new SpriteComparer();
		// Sorting by x makes the pop-in run left to right, whatever order the types arrived in.
		ArrayActiveSlot.Sort( AComparer );

		int i = 0;
		foreach ( UISprite ASprite in ArrayActiveSlot ) {
			// Each icon starts 0.25 s after the previous one: three icons appear at 0, 0.25 and
			// 0.5 s.
			StartCoroutine( CoroutinePassiveConsume( ASprite, 0.25f * i++ ) );
		}
		
		if ( ZpGameGlobals.m_ScriptSC ) {
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.SYSV_INGAME_PASSIVE  );
		}
		// Runs alongside the icon coroutines and begins closing the panel 2.5 s in.
		StartCoroutine("CoroutinePassiveConsumeEnd");
	}
	
	public class SpriteComparer : IComparer
	{
		
		int IComparer.Compare(object x, object y)
		{
		 	UISprite ASpriteX = x as UISprite;
			UISprite ASpriteY = y as UISprite;
			// Orders sprites by their local x position, smallest first.
			return ASpriteX.transform.localPosition.x < ASpriteY.transform.localPosition.x ? -1 : 1;

		}
	}
	
	IEnumerator CoroutinePassiveConsume( UISprite InSprite, float InDelay )
	{
		// Hidden at once so a delayed icon does not show before its turn.
		InSprite.enabled = false;	
				
		yield return new WaitForSeconds(InDelay);
		
		if ( ZpGameGlobals.m_ScriptSC ) {
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.SHOW_PASSIVE_ICON  );
		}
		
		InSprite.enabled = true;
		
		TweenScale ATween = TweenScale.Begin( InSprite.gameObject, 0.25f, InSprite.transform.localScale  );
		ATween.from = InSprite.transform.localScale * 0.75f;
		ATween.method = UITweener.Method.BounceIn;
		
		yield break;
	}
	
	IEnumerator CoroutinePassiveConsumeEnd()
	{	
		yield return new WaitForSeconds(2.5f);
		
		TweenScale ATween = TweenScale.Begin( gameObject, 0.25f, Vector3.zero  );
		ATween.method = UITweener.Method.Linear;
		
		
		// Detached so it keeps its place while the panel shrinks and the icons are destroyed; it
		// is placed half a unit above the local vehicle along the vehicle's up axis.
		m_PassiveParticle.transform.parent = null;
		m_PassiveParticle.transform.position = ZpGameGlobals.GetVehicleLOCAL_OBJECT().transform.position + ZpGameGlobals.GetVehicleLOCAL_OBJECT().transform.up * 0.5f;
		
		if ( ZpGameGlobals.m_ScriptSC ) {
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.PASSIVE_ICON_IN  );
		}
		
		yield return new WaitForSeconds(0.5f);
			
		if ( ZpGameGlobals.m_ScriptSC ) {
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.PASSIVE_EFFECT  );
		}
		
		// Every emitter under the particle object starts emitting; the icons and popup text are
		// then destroyed, and the particle object is removed 3 s later.
		ParticleEmitter[] ArrayEmitter = m_PassiveParticle.GetComponentsInChildren<ParticleEmitter>();
		foreach ( ParticleEmitter AEmitter in ArrayEmitter ) {
			AEmitter.emit = true;
		}
			
		foreach ( UISprite ASprite in m_ArrayEvenSlot )		
			Destroy( ASprite.gameObject );
	
		foreach ( UISprite ASprite in m_ArrayOddSlot )
			Destroy( ASprite.gameObject );
		
		Destroy( m_TextPopup.gameObject );
		
		yield return new WaitForSeconds(3.0f);
		
		Destroy( m_PassiveParticle );
		// Restores the panel scale that was tweened to zero, so the message pop-ups start from the
		// saved size.
		transform.localScale = m_LocalScale;
		
		yield break;
	}
	
	/// <summary>
	/// Single-coroutine form of the start sequence. After 0.5 s it fills the slots and bounces the
	/// panel in. After 2 s it fires the particles and shrinks the panel to 1%. After 2.3 s more it
	/// destroys the icons and particles.
	/// </summary>
	IEnumerator CoroutinePassiveConsume1( ZpConsumeItems.TYPE[] ArrayType )
	{	
		yield return new WaitForSeconds(0.5f);

		for( int Index = 0; Index < ArrayType.Length; Index++ )
		{	
			ZpConsumeItems.TYPE ATypeCurrent = ArrayType[Index];
		
			if ( ATypeCurrent != ZpConsumeItems.TYPE.END ) {
				UISprite[] ArrayIcon = ArrayType.Length % 2 == 0 ? m_ArrayEvenSlot : m_ArrayOddSlot;				
				ArrayIcon[Index].enabled = true;				
				ArrayIcon[Index].spriteName = m_ArrayNameIcon[(int)ATypeCurrent];
			}
		}
		
		TweenScale ATween = TweenScale.Begin( gameObject, 0.25f, m_LocalScale  );
		ATween.from = m_LocalScale * 0.75f;
		ATween.method = UITweener.Method.BounceIn;
		
		yield return new WaitForSeconds(2.0f);
		
		ParticleEmitter[] ArrayEmitter = m_PassiveParticle.GetComponentsInChildren<ParticleEmitter>();
		foreach ( ParticleEmitter AEmitter in ArrayEmitter ) {
			AEmitter.emit = true;
		}
		
		ATween = TweenScale.Begin( gameObject, 0.25f, Vector3.one * 0.01f  );
		ATween.method = UITweener.Method.Linear;
		
		yield return new WaitForSeconds(2.3f);
		
		
		
		foreach ( UISprite ASprite in m_ArrayEvenSlot )		
			Destroy( ASprite.gameObject );
	
		foreach ( UISprite ASprite in m_ArrayOddSlot )
			Destroy( ASprite.gameObject );
		
		Destroy( m_PassiveParticle );
		transform.localScale = m_LocalScale;
		yield break;
	}
	
	void EVENT_UI_PASSIVE_MESSAGE_DEMAGEBOOSTER()	{

		// StopCoroutine by name only halts coroutines started by name, so the start below uses the
		// string form; a new message cuts off the one still showing.
		StopCoroutine("CoroutinePassiveConsumeEvent");
		StartCoroutine("CoroutinePassiveConsumeEvent", ZpConsumeItems.TYPE.INSTANT_BOOST );
	}
	
	void EVENT_UI_PASSIVE_MESSAGE_LASTSPURT()	{

		StopCoroutine("CoroutinePassiveConsumeEvent");
		StartCoroutine("CoroutinePassiveConsumeEvent", ZpConsumeItems.TYPE.LAST_SPURT);
	}
	
	void EVENT_UI_PASSIVE_MESSAGE_LAPBOOSTER()	{

		StopCoroutine("CoroutinePassiveConsumeEvent");
		StartCoroutine("CoroutinePassiveConsumeEvent", ZpConsumeItems.TYPE.LAP_BOOSTER);
	}
	
	void EVENT_UI_PASSIVE_MESSAGE_SLIPSTREAM() {

		StopCoroutine("CoroutinePassiveConsumeEvent");
		StartCoroutine("CoroutinePassiveConsumeEvent", ZpConsumeItems.TYPE.SLIP_STREAM);	
	}


	IEnumerator CoroutinePassiveConsumeEvent( ZpConsumeItems.TYPE InType )
	{
		float AAlpha = 1.0f;
		UISprite ASpriteTarget = null;
		
		// Any type other than these four ends the coroutine at once without touching the panel.
		switch ( InType ) {
		case ZpConsumeItems.TYPE.INSTANT_BOOST: {
			ASpriteTarget = m_DemagedBooster;
			AAlpha = 1.0f;
			}
			break;
		case ZpConsumeItems.TYPE.LAST_SPURT: {
			ASpriteTarget = m_LastSpurt;
			AAlpha = 1.0f;
			}
			break;
		case ZpConsumeItems.TYPE.SLIP_STREAM: {
			ASpriteTarget = m_SlipStream;
			AAlpha = 1.0f;
			}
			break;
		case ZpConsumeItems.TYPE.LAP_BOOSTER: {
			ASpriteTarget = m_LapBooster;
			AAlpha = 1.0f;
			}
			break;
		default:
			yield break;
		}
				
		ASpriteTarget.alpha = AAlpha;
		ASpriteTarget.MakePixelPerfect();
		
		// The whole panel bounces up from a tenth of its saved scale. After 1 s the sprite fades
		// to transparent over 0.25 s, and after another second it is disabled and the panel scale
		// is reset.
		TweenScale ATween = TweenScale.Begin( gameObject, 0.25f, m_LocalScale  );
		ATween.from = m_LocalScale * 0.1f;
		ATween.method = UITweener.Method.BounceIn;

		ASpriteTarget.enabled = true;
		
		yield return new WaitForSeconds(1.0f);
		
		TweenAlpha ATweenAlpha = TweenAlpha.Begin( ASpriteTarget.gameObject, 0.25f, 0.0f );
		ATweenAlpha.from = AAlpha;
		
		yield return new WaitForSeconds(1.0f);
		
		ASpriteTarget.enabled = false;
		
		transform.localScale = m_LocalScale;
		
		yield break;
	}
}
