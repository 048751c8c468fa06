/*
 * Handles an item box that a vehicle picks up by driving into it. When an active box is touched
 * during ON_GAME by a vehicle not already flagged m_OnItemBox, it goes inactive and starts
 * CoroutineRespawn. That coroutine hides the box through Enable(false), waits m_RespawnTime of
 * real time, then shows it again. A local vehicle gets the pickup sound and DetermineItem, and an
 * AI vehicle with no race item gets DetermineItemAI. The box listens for the EVNET_DESTROY_ITEMBOX
 * event and destroys itself when it fires.
 */
using UnityEngine;
using System.Collections;
using NMSSSV;

/// <summary>
/// 아이템박스
/// </summary>
public class ZpTriggerItemBox : ZpTrigger
{
	/// <summary>
	/// Renderers that Enable switches on and off. If the array is empty, Enable falls back to this
	/// object's own Renderer.
	/// </summary>
	public Renderer[] m_ArrayRenderer;
	public float m_ItemInvenTime = 0.5f;
	private bool m_TirggerActive = true;
	/// <summary>
	/// Seconds the box stays hidden, counted against Time.realtimeSinceStartup in CoroutineRespawn.
	/// </summary>
	private float m_RespawnTime = 2.5f;
	public BMItemType m_ItemType_ = BMItemType.END;
	/// <summary>
	/// The item type is kept in this NmssSvByte wrapper and is only read or written through the
	/// m_ItemType property below.
	/// </summary>
	private NmssSvByte ItemType = new NmssSvByte ((byte)BMItemType.END);
	public byte m_ItemType { get { return ItemType.get(); } set{ ItemType.set(value); } }

	void Awake()
	{
		//BMItemType 타입이 결정되면 Awake()에서 그 때 ItemType 를 변경시킨다...
		m_ItemType = (byte)m_ItemType_;
		// Registered here and removed in OnDestroy, so the listener stops holding this box once it
		// is gone.
		ZpEventListener.AddListener("EVNET_DESTROY_ITEMBOX", this);	
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	/// <summary>
	/// This method has the same name as the event registered in Awake, and it destroys the box's
	/// whole GameObject.
	/// </summary>
	void EVNET_DESTROY_ITEMBOX()
	{
		Destroy(gameObject);
	}

	// Use this for initialization
	void Start()
	{
		// Plays the Animation on this object if there is one; otherwise it plays the first
		// Animation found in the children.
		if (animation != null)
		{
			animation.Play();
		}
		else
		{
			Animation AInChile = GetComponentInChildren<Animation>();
			if (AInChile)
			{
				AInChile.animation.Play();
			}			
		}
		
		m_Timing = EffectTiming.ON_TRIGGER_ENTER;
		m_strCullingCheckObjName = "itembox_new_rm_b01";
		m_strPrefabName_HighLightPointObj = "prefabHighLightPoint";
		
		// Adds the ITEM_GET_COUNT guide condition. Enable only toggles the highlight object when
		// this condition is present.
		AddCareerConditionForGuide( ConditionType.ITEM_GET_COUNT , true );
	}
	
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name='InColliider'>
	/// In colliider.
	/// </param>
	public void OnTriggerEnter( Collider InColliider )
	{
		if(m_TirggerActive == false)			// Activate 실행중인데 다시 Activate 방지.....
			return;
		
		if(!ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME))
			return;
				
		// The collider must have an attached Rigidbody. Colliders whose GameObject maps to no
		// vehicle script are ignored.
		ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript(InColliider.attachedRigidbody.gameObject);
		if(!AVehicleScript)
			return;
		
		if(AVehicleScript.m_OnItemBox)
			return;

		// Clearing the flag first stops any further enter or stay callback from handing out a
		// second item before the respawn timer runs.
		m_TirggerActive = false;
		DeactiveItemBox();
		AVehicleScript.CollisionItemBox();
		
		if (ZpGameGlobals.m_ScriptSC && AVehicleScript.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ITEM_GET);
		}		
		
		// On enter, a local vehicle always gets DetermineItem. The stay handler below also
		// requires CheckRaceItemNull.
		if(AVehicleScript.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptGM.DetermineItem((BMItemType)m_ItemType);
			
			if (ZpCareerManager.IsCareerModeGame())
			{
				ZpCareerManager.instance.UpdateConditionData(ConditionType.ITEM_GET_COUNT, transform.position, false);
			}
		}
		else if(AVehicleScript.IsPlayerTypeAI() && AVehicleScript.CheckRaceItemNull())				// AI는 Local Item은 없음.
		{
			ZpGameGlobals.m_ScriptGM.DetermineItemAI(AVehicleScript, (BMItemType)m_ItemType);
		}
		
		base.OnTriggerEnter(InColliider);
	}

	
	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name='InColliider'>
	/// In colliider.
	/// </param>
	public void OnTriggerStay( Collider InColliider )
	{
		if(m_TirggerActive == false)			// Activate 실행중인데 다시 Activate 방지.....
			return;
		
		if(!ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME))
			return;
		
		ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript( InColliider.attachedRigidbody.gameObject );
		if(!AVehicleScript)
			return;
		
		if(AVehicleScript.m_OnItemBox)
			return;
		
		m_TirggerActive = false;
		DeactiveItemBox();
		AVehicleScript.CollisionItemBox();
		
		if (ZpGameGlobals.m_ScriptSC && AVehicleScript.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ITEM_GET);
		}
		
		// Unlike OnTriggerEnter, a local vehicle that already holds a race item gets nothing here,
		// although the box is still used up.
		if(AVehicleScript.IsVehicleLocal() && AVehicleScript.CheckRaceItemNull())
		{
			ZpGameGlobals.m_ScriptGM.DetermineItem((BMItemType)m_ItemType);
		}
		else if(AVehicleScript.IsPlayerTypeAI() && AVehicleScript.CheckRaceItemNull())			// AI는 Local Item은 없음.
		{
			ZpGameGlobals.m_ScriptGM.DetermineItemAI(AVehicleScript, (BMItemType)m_ItemType);
		}
		// Stay hands off to the base enter handling, so the base class reacts the same way to both
		// paths.
		base.OnTriggerEnter(InColliider);
	}

	IEnumerator CoroutineRespawn()
	{			
		float StartTime = Time.realtimeSinceStartup;

		// Disable
		Enable(false);

		while (true)
		{
			if (Time.realtimeSinceStartup - StartTime > m_RespawnTime)
			{
				break;
			}

			// The elapsed time is polled every 0.1 s, so with m_RespawnTime 2.5 the box reappears
			// between roughly 2.5 and 2.6 s after pickup.
			yield return new WaitForSeconds(0.1f);
		}

		// Enable
		Enable(true);
	}

	/// <summary>
	/// Shows or hides the box and sets m_TirggerActive to match, so a hidden box cannot be picked
	/// up.
	/// </summary>
	void Enable(bool InEnable)
	{
		m_TirggerActive = InEnable;
		
		if (m_ArrayRenderer.Length == 0)
		{
			Renderer ARenderer = GetComponent<Renderer>();
			ARenderer.enabled = InEnable;	
		}
		else
		{
			foreach (Renderer R in m_ArrayRenderer)
			{
				if (R != null)
				{
					R.enabled = InEnable;	
				}
			}			
		}
		
		// Passes the same on/off state to the base class target array.
		ActivateTargetArray( InEnable );
		
		if( IsContainConditionType( ConditionType.ITEM_GET_COUNT ) )
		{
			EnableHighLightObj(InEnable);
		}
	}

	void DeactiveItemBox()			// 아이템박스 비활성화	
	{
		// Stopping by name before starting resets any respawn timer that is already running, so
		// only one countdown is active at a time.
		StopCoroutine("CoroutineRespawn");
		StartCoroutine("CoroutineRespawn");
	}
}
