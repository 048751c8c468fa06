/*
 * Drives the race HUD gauge and its item slot: a gauge value from 0 to 1 is split across three
 * progress segments, and a burning particle follows its tip, while the item icon cycles, settles
 * on a chosen item, upgrades and is consumed. One shared state field holds both the panel slide
 * (110 in, 120 out) and the gauge phases (1 cycling, 2 filling, 3 upgrade flash, 10 draining), all
 * advanced from Update, so starting a slide replaces whatever gauge phase was running. A typical
 * order is RandomItem, DeterminItem, optionally Upgraded, then UseItem, which drains the gauge.
 * Coroutines time the got-item blink, the item effect animation and the icon shrink.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGUIGauge : MonoBehaviour
{
    public GameObject levelUp;

    public Texture[] m_ArrayRaceItemIconTex;
	/// <summary>
	/// Icon sprite names indexed by item number; cur_item, the cycling in UpdateGaugeAni and
	/// PlayItemEffect all index this array, which holds 11 entries, 0 through 10.
	/// </summary>
	public string[] m_ArrayRaceItemIcon 		= { "nitro_level01", "misile_01", "hammer_01", "iceball_01", "turtle_01", "guard_01", "banna_01", "warp_01", "thunderbolt_01", "Paint_01", "Dragon" };
	/// <summary>
	/// Parallel to m_ArrayRaceItemIcon: StartGaugeUpgradeAni swaps in the entry at the same
	/// cur_item index, so both arrays must keep the same length and order.
	/// </summary>
	private string[] m_ArrayRaceItemIconUpgraded	= { "nitro_level03", "misile_02", "hammer_02", "iceball_02", "turtle_02", "guard_02", "banna_02_03", "warp_02", "thunderbolt_02", "Paint_02", "Dragon" };
	/// <summary>
	/// Selected by SetBananaIcon's index, so that index must be 0 to 2.
	/// </summary>
	private string[] m_ArrayRaceItemIconBanana	= { "banna_02_01", "banna_02_02", "banna_02_03" };

	public UISprite gotItem;
	
	private UISprite spr_leveUp;
	public GameObject item;
	public UISprite spr_item;
	
	public ParticleEmitter burningEffect, burningEffect2, gaugeFullEffect;
	
	public GameObject GaugeBg;
	/// <summary>
	/// Highest index the cycling icon reaches before wrapping to 0, matching the last entry of
	/// m_ArrayRaceItemIcon.
	/// </summary>
	private int MAX_NUM = 10;
	/// <summary>
	/// -1 means no item is held; RandomItem does nothing while it holds anything else, and UseItem
	/// only consumes values 0 to 14.
	/// </summary>
	public int cur_item = -1;
	
	public GameObject[] gauges = new GameObject[3];
	public GameObject[] gaugeTemps = new GameObject[3];
	public ParticleEmitter[] fullEffects = new ParticleEmitter[2];
	
	public GameObject PauseObject;
	
	private ZpGUIProgress3D m_Gauge1, m_Gauge2, m_Gauge3;
	private ZpGUIProgress3D m_GaugeTemp1, m_GaugeTemp2, m_GaugeTemp3;
	
	/// <summary>
	/// Chooses which particle follows the gauge tip: false routes SetGauge to _SetGauge and
	/// burningEffect, true routes it to _SetGauge2 and burningEffect2.
	/// </summary>
	private bool upgraded = false;
	private float startTime;
	/// <summary>
	/// Last value written by _SetGauge or _SetGauge2; the draining phase counts down from wherever
	/// it was left.
	/// </summary>
	private float gaugeValue;
	
	/// <summary>
	/// Start replaces both slide end points on screens narrower than 1024 pixels.
	/// </summary>
	private Vector3 OutPosition = new Vector3(820, 70, 0);
	private Vector3 InPosition = new Vector3(420, 70, 0);
	private Vector3 CurPosition = new Vector3(0, 0, 0);
	
	/// <summary>
	/// state is shared by ShowHideUpdate and UpdateGaugeAni; scale_state drives UpdateItemScaleAni
	/// on its own.
	/// </summary>
	private int state = 0, scale_state = 0;
	private float itemScale = 0;
	
	private int random_index;
	
	private float dx , dy;
	private float aniTime;


	/// <summary>
	/// Lerp speed for SetGaugeSmoothTemp, multiplied by elapsed real seconds.
	/// </summary>
	private float m_IncreaseRatio				= 5.0f;
	public float m_DecreaseRatio				= 1.0f;
	
	public float m_InputGauge					= 1.0f;

	// Gauge Particle
	public float m_GaugeParticleSizeNormal		= 0.03f;
	public float m_GaugeParticleSizeBoost		= 0.1f;

	public int m_GaugeIdx						= -1;

	private void OnDestroy()
	{
		ZpNotificationCenter.instance.RemoveObserver(this, "SETACTIONBTN");
	}

	private void OnEnable ()
	{
		ZpNotificationCenter.instance.AddObserver(this, new ZpNotificationCenter.NTCFunction(SetActionButtonPosition), "SETACTIONBTN");
	}
	
	// Use this for initialization
	void Start ()
	{
		ZpUtility.SetActiveSelf(gotItem.gameObject, false);
		
		// Placed before the narrow-screen override below, so that override only affects later Show
		// and Hide calls.
		gameObject.transform.localPosition = OutPosition;
		
		m_Gauge1 = gauges[0].GetComponent<ZpGUIProgress3D>();
		m_Gauge2 = gauges[1].GetComponent<ZpGUIProgress3D>();
		m_Gauge3 = gauges[2].GetComponent<ZpGUIProgress3D>();
		
		gauges[0].animation.Stop();
		gauges[1].animation.Stop();
		gauges[2].animation.Stop();
		
		burningEffect.emit = false;
		burningEffect2.emit = false;
		gaugeFullEffect.emit = false;
		
		StopGaugeFullAnimation();
		
		m_GaugeTemp1 = gaugeTemps[0].GetComponent<ZpGUIProgress3D>();
		m_GaugeTemp2 = gaugeTemps[1].GetComponent<ZpGUIProgress3D>();
		m_GaugeTemp3 = gaugeTemps[2].GetComponent<ZpGUIProgress3D>();
		
		SetGaugeTemp(0);
		// _SetGauge(0) also parks burningEffect at the 180 degree start of its arc.
		_SetGauge(0);
		
		cur_item = -1;
		state = scale_state = 0;

		m_ItemEffectAnimation.renderer.enabled = false;

		// Item icon
		m_RendererIcon.enabled = false;
		// Captured once so the icon animation and texture swaps can restore the authored scale.
		m_IconLocalScale = m_RendererIcon.transform.localScale;

		spr_item = item.GetComponent<UISprite>();
		spr_leveUp = levelUp.GetComponent<UISprite>();
		spr_leveUp.enabled = false;
		spr_item.enabled = false;
		
		m_GaugeGet.SetActive(false);


		if( Screen.width < 1024 )
		{
			InPosition = new Vector3( 390, -10, 0 );
			OutPosition = new Vector3( 800, -10, 0 );
		}
	}
	
	/// <summary>
	/// Enables the first InIndex icons and disables the rest, skipping null entries. InIndex must
	/// not exceed m_ArrayLevelIcon.Length, because the first loop reads every index below it.
	/// Example: with 5 icons and InIndex 2, icons 0 and 1 show and 2 to 4 hide.
	/// </summary>
	public void ShowGaugeLevelIcon( int InIndex )
	{
		int idx = 0;
		for( ; idx < InIndex ; ++idx )
		{
			if( m_ArrayLevelIcon[idx] )
			{
				m_ArrayLevelIcon[idx].renderer.enabled = true;
			}
		}

		for( ; idx < m_ArrayLevelIcon.Length ; ++idx )
		{
			if( m_ArrayLevelIcon[idx] )
			{
				m_ArrayLevelIcon[idx].renderer.enabled = false;
			}
		}
	}

	public void SetAType()
	{
		if( Screen.width >= 1024 )
		{
		}
	}
	
	public void SetBType()
	{
		if( Screen.width >= 1024 )
		{
		}
	}
	
	#region :   GAUGE    :
	
	#region :  ANIMATION   :
	
	void Update ()
	{
		ShowHideUpdate();
		UpdateGaugeAni();
		
		UpdateItemScaleAni();
	}

	public void PlayNewGaugeEffect()
	{
		StopCoroutine( "PlayNewGaugeEffect2" );
		StartCoroutine( "PlayNewGaugeEffect2" );
	}

	IEnumerator PlayNewGaugeEffect2()
	{
		yield break;
	}

	/// <summary>
	/// -1 empties the slot, stops every gauge effect and zeroes the gauge; 0 to 2 shows that banana
	/// sprite, sets the held item to 6, the index of the matching entry in the icon arrays, and
	/// fills the gauge.
	/// </summary>
	public void SetBananaIcon( int index )
	{
		//banana icon add..
		if (index == -1)
		{
			burningEffect.emit = false; 
			burningEffect2.emit = false;
			
			gaugeFullEffect.emit = false;
			StopGaugeFullAnimation();
			_SetGauge(0);
			cur_item = -1;
			spr_item.enabled = false; 
		} 
		else
		{
			cur_item = 6;
			spr_item.enabled = true;
			spr_item.spriteName = m_ArrayRaceItemIconBanana[index];
			SetMakePixcelHalf();
			_SetGauge(1);
		}
	}
	
	/// <summary>
	/// Sizes the item sprite to 80 percent of its atlas rectangle; a 100 by 80 sprite gets scale 80
	/// by 64. Call it after each spriteName change so the size follows the new sprite.
	/// </summary>
	public void SetMakePixcelHalf()
	{
		item.transform.localScale = new Vector3( item.GetComponent<UISprite>().GetAtlasSprite().outer.width * 0.8f,
			item.GetComponent<UISprite>().GetAtlasSprite().outer.height * 0.8f, 1 );
	}

	/// <summary>
	/// Converts the gauge's and the pause button's world positions to screen points through the GUI
	/// effect camera and derives a lower-left corner and a size for each from its atlas rectangle.
	/// </summary>
	private void SetActionButtonPosition( object n )
	{
		Vector3 ScreenPointToWorld = ZpGameGlobals.m_ScriptGUIEffect.camera.WorldToScreenPoint(m_Gauge1.transform.position);
		Rect GaugeImageOut = GaugeBg.GetComponent<UISprite>().GetAtlasSprite().outer;
		Vector3 v1 = new Vector3( ScreenPointToWorld.x - GaugeImageOut.width / 2, ScreenPointToWorld.y - GaugeImageOut.height / 2, 0 );
		Vector2[] ActionBtnRect = new Vector2[4];
		ActionBtnRect[0] = new Vector2( v1.x, v1.y );
		ActionBtnRect[1] = new Vector2( GaugeImageOut.width, GaugeImageOut.height );

		ScreenPointToWorld = ZpGameGlobals.m_ScriptGUIEffect.camera.WorldToScreenPoint(PauseObject.transform.position);
		Rect PauseBtnRect = PauseObject.GetComponent<UIImageButton>().target.GetAtlasSprite().outer;
		Vector3 v2 = new Vector3( ScreenPointToWorld.x - PauseBtnRect.width / 2, ScreenPointToWorld.y - PauseBtnRect.height / 2, 0 );
		ActionBtnRect[2] = new Vector2( v2.x, v2.y );
		ActionBtnRect[3] = new Vector2( PauseBtnRect.width, PauseBtnRect.height );
	}
	
	/// <summary>
	/// Each frame adds the full distance times deltaTime times 4 (in) or 2 (out), so over 0.25 or
	/// 0.5 seconds the sum is about one full distance; the end position is then set exactly to
	/// absorb frame-time error. Example: Out x 820 and In x 420 give dx -400, covered in about a
	/// quarter second.
	/// </summary>
	void ShowHideUpdate()
	{
		switch( state )
		{
		case 110:
			{
				aniTime += Time.deltaTime;
				float times = Time.deltaTime * 4;
				if( aniTime >= 0.25 ) {
					state = 0;
					gameObject.transform.localPosition = InPosition;
				}
				else {
					CurPosition.x += dx * times;
					CurPosition.y += dy * times;
					gameObject.transform.localPosition = CurPosition;
				}
			}
			break;
		case 120:
			{
				aniTime += Time.deltaTime;
				float times = Time.deltaTime * 2;
				if( aniTime >= 0.5 ) {
					state = 0;
					gameObject.transform.localPosition = OutPosition;
				}
				else {
					CurPosition.x += dx * times;
					CurPosition.y += dy * times;
					gameObject.transform.localPosition = CurPosition;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Starts at OutPosition; setting state here ends any gauge phase in progress.
	/// </summary>
	public void Show()
	{
		state = 110;
		aniTime = 0;
		dx = InPosition.x - OutPosition.x;
		dy = InPosition.y - OutPosition.y;
		
		CurPosition.x = OutPosition.x;
		CurPosition.y = OutPosition.y;
		
		gameObject.transform.localPosition = CurPosition;
	}
	
	/// <summary>
	/// Mirror of Show, running from InPosition to OutPosition over half a second.
	/// </summary>
	public void Hide()
	{
		state = 120;
		aniTime = 0;
		dx = OutPosition.x - InPosition.x;
		dy = OutPosition.y - InPosition.y;
		
		CurPosition.x = InPosition.x;
		CurPosition.y = InPosition.y;
		
		gameObject.transform.localPosition = CurPosition;
	}
	
	/// <summary>
	/// UpdateGaugeAni then changes the icon every frame until DeterminItem sets state back to 0.
	/// </summary>
	public void RandomItem()
	{
		if( cur_item != -1 ) return;

		upgraded = false;
		random_index = 0;
		state = 1;
		
		spr_item.enabled = true;
		spr_leveUp.enabled = false;
		
		ZpLog.Normal(ZpLog.E_Category.None, "RanDomItem():::");
		
		spr_item.spriteName = m_ArrayRaceItemIcon[0];
		SetMakePixcelHalf();
	}

	/// <summary>
	/// index must be valid for m_ArrayRaceItemIcon. Clearing upgraded makes later SetGauge calls
	/// move burningEffect again.
	/// </summary>
	public void DeterminItem(int index)
	{
		state = 0;
		upgraded = false;
		spr_item.enabled = true;
		
		cur_item = index;		
		spr_item.spriteName = m_ArrayRaceItemIcon[cur_item];
		SetMakePixcelHalf();
		StartGaugeIncreaseAni(1.0f);
	}
	
	/// <summary>
	/// cur_item must already hold a valid index, because StartGaugeUpgradeAni indexes the upgraded
	/// icon array with it.
	/// </summary>
	public void Upgraded()
	{
		upgraded = true;

		burningEffect.emit = false; 
		StartGaugeUpgradeAni();
		StartItemScaleAni();
	}

	public void BurningEffectOn( bool isTrue )
	{
		burningEffect.emit = isTrue;
	}

	public void SetGauge(float InGauge)
	{
		if( upgraded == false )
			_SetGauge( InGauge );
		else
			_SetGauge2( InGauge );
	}

	public void Reset()
	{
		// While draining (state 10) the value and burningEffect2 are left alone so the drain runs
		// to zero; otherwise the gauge is zeroed at once.
		if (state != 10)
		{
			state = 0;
			gaugeValue = 0;
			burningEffect2.emit = false;
			_SetGauge(0);
		} 
		
		burningEffect.emit = false;
		gaugeFullEffect.emit = false;
		StopGaugeFullAnimation();
		
		spr_item.enabled = false;
	}
	
	/// <summary>
	/// With 0.02 second slices and m_IncreaseRatio 5 the lerp factor is about 0.1, so each step
	/// closes roughly a tenth of the remaining gap until it is within 0.001; the final value is
	/// then committed to the main gauge. prevTime starts one slice back so the first step is not
	/// zero.
	/// </summary>
	IEnumerator SetGaugeSmoothTemp(float InTargetGauge)
	{
		const float TimeSlice = 0.02f;
		float prevTime = Time.realtimeSinceStartup - TimeSlice;

		for( ; ; )
		{
			m_CurrentGaugeTemp = Mathf.Lerp( m_CurrentGaugeTemp, InTargetGauge, (Time.realtimeSinceStartup - prevTime) * m_IncreaseRatio );

			prevTime = Time.realtimeSinceStartup;

			if( Mathf.Abs( m_CurrentGaugeTemp - InTargetGauge ) < 0.001f )
			{
				break;
			}

			SetGaugeTemp( m_CurrentGaugeTemp );
			yield return new WaitForSeconds( TimeSlice );
		}

		m_CurrentGaugeTemp = InTargetGauge;

		if( upgraded == false )
			_SetGauge( m_CurrentGaugeTemp );
		else
			_SetGauge2( m_CurrentGaugeTemp );
	}

	/// <summary>
	/// Only held items 0 to 14 are consumed, switching to the draining phase; the level-up sprite
	/// is hidden either way.
	/// </summary>
	public void UseItem()
	{
			if( cur_item >= 0 && cur_item < 15 )
			{
				cur_item = -1;
				spr_item.enabled = false;
				StartGaugeDecreaseAni();
			}
		spr_leveUp.enabled = false;
	}
	#endregion
	
	#region :  SCALE   :
	void StartItemScaleAni () {
		scale_state = 1;
	}
	
	/// <summary>
	/// Case 1 runs once per trigger; case 2 then resizes the item sprite to 80 percent of its atlas
	/// size every frame.
	/// </summary>
	void UpdateItemScaleAni () {
		switch (scale_state) {
		case 1:
			item.transform.localScale = new Vector3(0.9f, 0.9f, 1);
			itemScale = 0.8f;
			
			scale_state = 2;
			break;
		case 2:
			itemScale -= Time.deltaTime * 1.2f;
			
			item.transform.localScale = new Vector3( item.GetComponent<UISprite>().GetAtlasSprite().outer.width * 0.8f,
				item.GetComponent<UISprite>().GetAtlasSprite().outer.height * 0.8f, 1 );
			break;
		}
	}
	#endregion	
	
	#region :  INCREASE   :
	/// <summary>
	/// Resets the value to 0, turns burningEffect on and fires one burst from each full-effect
	/// emitter.
	/// </summary>
	public void StartGaugeIncreaseAni (float max) {
		state = 2;
		gaugeValue = 0;
		burningEffect.emit = true;
		burningEffect2.emit = false;
		
		fullEffects[0].minSize = 0.7f;
		fullEffects[0].maxSize = 0.7f;
		fullEffects[0].Emit();
		
		fullEffects[1].minSize = 0.1f;
		fullEffects[1].maxSize = 0.4f;
		fullEffects[1].Emit();
	}
	#endregion
	
	#region :  UPGRADE :
	
	/// <summary>
	/// Shows the level-up sprite, swaps in the upgraded icon, plays the full-gauge animations and
	/// starts gaugeFullEffect. startTime lets UpdateGaugeAni end the phase after 0.4 seconds.
	/// </summary>
	public void StartGaugeUpgradeAni () {
		state = 3;
		
		fullEffects[0].minSize = 0.7f;
		fullEffects[0].maxSize = 0.7f;
		fullEffects[0].Emit();
		
		fullEffects[1].minSize = 0.1f;
		fullEffects[1].maxSize = 0.4f;
		fullEffects[1].Emit();
		
		spr_leveUp.enabled = true;
		
		spr_item.spriteName = m_ArrayRaceItemIconUpgraded[cur_item];
		SetMakePixcelHalf();
		
		StartItemScaleAni();

		PlayGaugeFullAnimation();
		
		gaugeFullEffect.emit = true;
		// Stopping first restarts the 0.5 second timer when upgrades come in quick succession.
		StopCoroutine("FullGaugeAnimation");
		StartCoroutine("FullGaugeAnimation");
		
		startTime = Time.time;
	}
	
	IEnumerator FullGaugeAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		gaugeFullEffect.emit = false;
		yield return null;
	}
	
	public void StartGaugeTimeAttackAni () {
		StartItemScaleAni();
		startTime = Time.time;
	}
	
	/// <summary>
	/// burningEffect2 follows the tip while UpdateGaugeAni lowers the value.
	/// </summary>
	public void StartGaugeDecreaseAni () {
		state = 10;
		burningEffect.emit = false;
		burningEffect2.emit = true;
		
		gaugeFullEffect.emit = false;
		StopGaugeFullAnimation();
	}
	#endregion
	
	void UpdateGaugeAni () {
		switch (state) {
		case 1:		// 아이템 숫자가 마구 변하는..
			// Shows each of the 11 icons in turn, one per frame.
			spr_item.spriteName = m_ArrayRaceItemIcon[random_index];
			SetMakePixcelHalf();
			
			random_index ++;
			
			if (random_index > MAX_NUM) 
			{
				random_index = 0;
			}
			break;			
		case 2:		// 점차 차는 중..
			break;			
		case 3:		// 업그레이드!!!
			float ti = Time.time - startTime;
			if (ti >= 0.4f)
			{
				spr_leveUp.enabled = false;
				state = 0;
			}
			break;			
			case 10:	// 소모
			// Drains at 0.7 per second, so a full gauge empties in about 1.43 seconds; once the
			// value reaches 0 or below, the phase ends and the value is set to 0.
			float max = 0.7f;
			if (gaugeValue <= 0)
			{
				burningEffect2.emit = false;
				state = 0;
				gaugeValue = 0;
			}
			else
			{
				gaugeValue -= Time.deltaTime * max;
				_SetGauge2(gaugeValue);
			}
			break;
		}
	}
	
	#region :   GaugeTemp    :

	/// <summary>
	/// Scaled by 3, each segment shows its own third. Example: 0.5 becomes 1.5, so segment one is
	/// full, segment two half and segment three empty.
	/// </summary>
	public void SetGaugeTemp( float InGauge )
	{
		InGauge *= 3;
		m_GaugeTemp1.Value = Mathf.Clamp01( InGauge );
		m_GaugeTemp2.Value = Mathf.Clamp01( InGauge - 1 );
		m_GaugeTemp3.Value = Mathf.Clamp01( InGauge - 2 );
	}
	#endregion :   GaugeTemp    :


	#region :    GAUGE    :
	/// <summary>
	/// Places burningEffect on a 270 degree arc of radius 0.39 at angle 180 - 270 * value degrees.
	/// Value 0 gives 180 degrees, point (-0.39, 0); 0.5 gives 45 degrees, about (0.276, 0.276); 1
	/// gives -90 degrees, point (0, -0.39). The segments are then split as in SetGaugeTemp.
	/// </summary>
	void _SetGauge (float InGauge) {
		gaugeValue = InGauge;

		float gr = 180 - 270 * InGauge;
		float ra = gr * 3.141592f / 180;

		burningEffect.transform.localPosition = new Vector3( 0.39f * Mathf.Cos(ra), 0.39f * Mathf.Sin(ra), 0 );

		InGauge *= 3;
		
		m_Gauge1.Value = Mathf.Clamp01( InGauge );
		m_Gauge2.Value = Mathf.Clamp01( InGauge - 1 );
		m_Gauge3.Value = Mathf.Clamp01( InGauge - 2 );
	}
	
	/// <summary>
	/// Same mapping as _SetGauge but moves burningEffect2, used after an upgrade and while
	/// draining.
	/// </summary>
	void _SetGauge2 (float InGauge) {
		gaugeValue = InGauge;

		float gr = 180 - 270 * InGauge;
		float ra = gr * 3.141592f / 180;

		burningEffect2.transform.localPosition = new Vector3( 0.39f * Mathf.Cos(ra), 0.39f * Mathf.Sin(ra), 0 );
		
		InGauge *= 3;
		
		m_Gauge1.Value = Mathf.Clamp01( InGauge );
		m_Gauge2.Value = Mathf.Clamp01( InGauge - 1 );
		m_Gauge3.Value = Mathf.Clamp01( InGauge - 2 );
	}
	#endregion
	#endregion
	
	#region :   ITEM EFFet    :
	
	public void EmitItemEffect()
	{
		ZpUtility.EmitOneshotParticleArray( m_ArrayEffect );
	}
	
	public void PlayItemEffect( int index )
	{
		// Both run side by side; CoroutineItemEffect also hides the got-item sprite when the
		// animation ends.
		StartCoroutine( "CoroutineItemEffect2", index );
		StartCoroutine( "CoroutineItemEffect", index );
	}
	
	/// <summary>
	/// Visible for four end-of-frame waits, hidden for four, giving three visible pulses and ending
	/// hidden. index must be valid for m_ArrayRaceItemIcon.
	/// </summary>
	IEnumerator CoroutineItemEffect2( int index )
	{
		gotItem.spriteName = m_ArrayRaceItemIcon[index];
		
		ZpUtility.SetActiveSelf(gotItem.gameObject, true);
		gotItem.gameObject.GetComponent<UISprite>().MakePixelPerfect();
		
		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		
		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		
		ZpUtility.SetActiveSelf(gotItem.gameObject, false);

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		
		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		
		ZpUtility.SetActiveSelf(gotItem.gameObject, true);

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		ZpUtility.SetActiveSelf(gotItem.gameObject, false);

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		ZpUtility.SetActiveSelf(gotItem.gameObject, true);

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		ZpUtility.SetActiveSelf(gotItem.gameObject, false);
	}
	
	/// <summary>
	/// After the clip's length, hides the effect, fires the one-shot particles and lets the local
	/// vehicle use items again.
	/// </summary>
	IEnumerator CoroutineItemEffect( int index )
	{
		m_ItemEffectAnimation.renderer.enabled = true;
		float AnimationLength = m_ItemEffectAnimation.animation.clip.length;
		m_ItemEffectAnimation.animation.Play();
		
		yield return new WaitForSeconds(AnimationLength);
		ZpUtility.SetActiveSelf(gotItem.gameObject, false);
		m_ItemEffectAnimation.renderer.enabled = false;
		EmitItemEffect();
		ZpGameGlobals.GetVehicleLOCAL().StopPreventItemUse();
		
		yield break;
	}
	#endregion
	
	#region :   ITEM ICON     :

	public Renderer m_RendererIcon;
	public ParticleEmitter[] m_ArrayEffect;
	
	public GameObject m_ItemEffectAnimation;

	// 부스트 이펙트 -_-;
	public GameObject m_GaugeBurning;
	public ParticleEmitter m_ParticleGauge;

	public GameObject m_GaugeTempBurning;
	public ParticleEmitter m_ParticleGaugeTemp;



	Vector3 m_IconLocalScale;

	/// <summary>
	/// Acts only when the texture changes: restores the base scale, shows the renderer for a
	/// non-null texture and restarts the shrink; null hides it and stops any running shrink.
	/// </summary>
	public void SetItemIconTextureWithAnimation( Texture InTexture )
	{
		if( InTexture != m_RendererIcon.material.mainTexture )
		{
			m_RendererIcon.transform.localScale = m_IconLocalScale;

			m_RendererIcon.enabled = (InTexture != null) ? true : false;
			m_RendererIcon.material.mainTexture = InTexture;

			StopCoroutine( "AnimateItemIcon" );

			if( InTexture != null )
				StartCoroutine( "AnimateItemIcon" );
		}
	}

	float m_CurrentGaugeTemp = 0.0f;

	/// <summary>
	/// Shrinks from 1.35 times the base scale by one unit per real second, about 30 updates a
	/// second; at 0.2 seconds the factor is 1.15. After 0.35 seconds it snaps to the base scale and
	/// the renderer is hidden.
	/// </summary>
	IEnumerator AnimateItemIcon()
	{
		float AnimTime = 0.35f;
		float StartTime = Time.realtimeSinceStartup;

		for( ; ; )
		{
			float ElapsedTime = Time.realtimeSinceStartup - StartTime;

			m_RendererIcon.transform.localScale = m_IconLocalScale * (1.35f - ElapsedTime);

			if( ElapsedTime > AnimTime )
			{
				m_RendererIcon.transform.localScale = m_IconLocalScale;
				break;
			}
			yield return new WaitForSeconds( 0.033f );
		}

		m_RendererIcon.enabled = false;
	}

	#endregion
	
	#region :  FULL GAUGE ANIMATION    :
	
	public List<GameObject> m_ListAniGaugeFull	= new List<GameObject>();
	
	public GameObject m_GaugeGet;
	public Animation m_AnimationGaugeGet;

	public GameObject m_AdrenalineEffect;
	public GameObject m_AdrenalineUp;

	public GameObject[] m_ArrayLevelIcon;

	public void PlayGaugeFullAnimation()
	{
		foreach( GameObject GaugeAni in m_ListAniGaugeFull )
		{
			if( GaugeAni.animation )
			{
				GaugeAni.animation.Play();
			}
		}
	}

	/// <summary>
	/// Sets each material to mid-gray as its animation stops; entries without an Animation are left
	/// untouched.
	/// </summary>
	public void StopGaugeFullAnimation()
	{
		foreach( GameObject GaugeAni in m_ListAniGaugeFull )
		{
			if( GaugeAni.animation )
			{
				GaugeAni.animation.Stop();
				GaugeAni.renderer.material.color = new Color( 0.5f, 0.5f, 0.5f, 1.0f);
			}
		}
	}

	#endregion
}
