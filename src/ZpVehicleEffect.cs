/*
 * Drives a vehicle's visual effects from vehicle notifications, speed, floor type and collisions.
 * On Awake it expands a base list of effect names with side suffixes, finds the child components
 * that carry those names, and groups them in m_Effects under keys built from the condition tokens
 * in each name; nothing can be toggled until ResetEffects has filled that table. Events from the
 * notification center, the wind and floor polling coroutines, Update's timers and OnCollisionEnter
 * all end in ProceedEffect. ProceedEffect adds a STARTUP_ prefix while the vehicle is not yet
 * driving, then plays or stops every component under a key and starts its _ONESHOT, _SMOKESHOT and
 * _STREAMSHOT companions. Remote vehicles use a narrower handler, and a quality table can suppress
 * single effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[AddComponentMenu("BM-Script/ZpVehicleEffect")]
public class ZpVehicleEffect : MonoBehaviour
{
    /// <summary>
    /// Tokens that survive when ResetEffects turns a child name into a key; every other token
    /// (DUST, FLAME, FL, L, R2 and so on) is dropped. The side and position suffixes are not
    /// listed, so all variants of one effect name land under the same key.
    /// </summary>
    public List<string> CONDITIONS = new List<string>
    {
        "STARTUP",
        "OVERSMOKESPD",
        "LESSSMOKESPD",
        "COLLISIONENTER",
        "ACCELON",
        "ACCELOFF",
        "STONE",
        "WOOD",
        "SAND",
        "SOIL",
        "GRASS",
        "WATER",
        "LANDING",
        "BOOSTON",
        "DRIFTON",
        "DRIFT1",
        "DRIFT2",
        "DRIFT3",
        "MISSILELAUNCH",
        "GOAL",
        "FLYDANCE",
        "SLIPSTREAMIN",
        "WATERSTREAM",
        "SLIPSTREAMACTIVE",
        "SIDEDASHLEFT",
        "SIDEDASHRIGHT",
        "FLY",
        "WINDEFFECT",
        "BOOSTWIND",
        "AFTERIMAGE",
        "LEVEL1",
        "LEVEL2",
        "LEVEL3",
        "SMOKESHOT",
        "STREAMSHOT",
        "ONESHOT",
        "TRIGGERRALPH",
        "GROUNDEFFECT",
        "SNOW1",
        "LEAF1",
        "WATER1",
        "SAND1"
        };
    public static string m_ConstEffectBodyName = "EFFECT_BODY";
    public static string m_ConstEffectMufflerName = "EFFECT_MUFFLER";
    /// <summary>
    /// Combined with "VehicleEffect/" to form the Resources path of the shared defence prefab.
    /// </summary>
    public static string m_ConstDefenceEffectName = "EFFECT_DEFENCE";
    /// <summary>
    /// Speed threshold for both polling coroutines: below it the wind level is 0 and the floor
    /// counts as NONE.
    /// </summary>
    public const float m_ConstSlamGroundedSpeed = 25;


	/// <summary>
	/// Filled in Awake from m_OriListOfEffects; each base name yields thirteen lookup names.
	/// </summary>
	[HideInInspector]
	public List<string> m_ListOfEffects;
	/// <summary>
	/// Base effect names. Each one is matched against child object names, with and without
	/// suffixes, so editing this list in the inspector changes which children are indexed.
	/// </summary>
	public List<string> m_OriListOfEffects = new List<string>
        {
            "STARTUP_ACCELON_ONESHOT_FLAME",
            "STARTUP_ACCELON_FLAME",
            "ACCELON_SMOKESHOT_EXHAUST",
            "OVERSMOKESPD_EXHAUST",
            "LESSSMOKESPD_EXHAUST",
            "OVERSMOKESPD_STONE_DUST_FL",
            "OVERSMOKESPD_STONE_DUST_FR",
            "OVERSMOKESPD_STONE_DUST_RL",
            "OVERSMOKESPD_STONE_DUST_RR",
            "OVERSMOKESPD_WOOD_DUST_FL",
            "OVERSMOKESPD_WOOD_DUST_FR",
            "OVERSMOKESPD_WOOD_DUST_RL",
            "OVERSMOKESPD_WOOD_DUST_RR",
            "OVERSMOKESPD_SAND_DUST_FL",
            "OVERSMOKESPD_SAND_DUST_FR",
            "OVERSMOKESPD_SAND_DUST_RL",
            "OVERSMOKESPD_SAND_DUST_RR",
            "OVERSMOKESPD_SOIL_DUST_FL",
            "OVERSMOKESPD_SOIL_DUST_FR",
            "OVERSMOKESPD_SOIL_DUST_RL",
            "OVERSMOKESPD_SOIL_DUST_RR",
            "OVERSMOKESPD_GRASS_DUST_FL",
            "OVERSMOKESPD_GRASS_DUST_FR",
            "OVERSMOKESPD_GRASS_DUST_RL",
            "OVERSMOKESPD_GRASS_DUST_RR",
            "OVERSMOKESPD_WATER_DUST_FL",
            "OVERSMOKESPD_WATER_DUST_FR",
            "OVERSMOKESPD_WATER_DUST_RL",
            "OVERSMOKESPD_WATER_DUST_RR",
            "LANDING_ONESHOT_SMOG",
            "LANDING_ONESHOT_SPARK",
            "COLLISIONENTER_LEVEL1_ONESHOT_SPARK",
            "COLLISIONENTER_LEVEL1_ONESHOT_SPLASH",
            "COLLISIONENTER_LEVEL2_ONESHOT_SPARK",
            "COLLISIONENTER_LEVEL2_ONESHOT_SPLASH",
            "COLLISIONENTER_LEVEL3_ONESHOT_SPARK",
            "COLLISIONENTER_LEVEL3_ONESHOT_SPLASH",
            "BOOSTON_LEVEL1_FLAME",
            "BOOSTON_LEVEL2_FLAME",
            "BOOSTON_LEVEL3_FLAME",
            "BOOSTON_LEVEL2_LOOP_START",
            "BOOSTON_LEVEL2_LOOP_STARTSUB",
            "BOOSTON_LEVEL3_ONESHOT_START",
            "BOOSTON_LEVEL3_ONESHOT_STARTSUB",
            "BOOSTON_LEVEL3_LOOP_START",
            "BOOSTON_LEVEL3_LOOP_STARTSUB",
            "BOOSTON_LEVEL3_LOOP_STARTSUB1",
            "BOOSTON_LEVEL3_WINDBODY",
            "BOOSTON_LEVEL3_WINDFRONT",
            "BOOSTON_LEVEL3_WINDSUB",
            "BOOSTON_ONESHOT_FLAME",
            "BOOSTON_ONESHOT_FLAME_SUB",
            "BOOSTON_LEVEL1_ONESHOT_FLAME",
            "BOOSTON_LEVEL2_ONESHOT_FLAME",
            "BOOSTON_LEVEL3_ONESHOT_FLAME",
            "BOOSTON_LEVEL1_AFTERIMAGE",
            "BOOSTON_LEVEL2_AFTERIMAGE",
            "BOOSTON_LEVEL3_AFTERIMAGE",
            "BOOSTON_TIREFLAME3",
            "BOOSTON_ONESHOT",
            "TRIGGERRALPH_RALPHEFFECT1",
            "TRIGGERRALPH_RALPHEFFECT2",
            "BOOSTWIND_WINDBODY",
            "BOOSTWIND_WINDFRONT",
            "DRIFTON_TIREFLAME_L",
            "DRIFTON_TIREFLAME_R",
            "DRIFTON_TIREFLAMEINSIDE_L",
            "DRIFTON_TIREFLAMEINSIDE_R",
            "DRIFTON_TIREFLAMESUB_L",
            "DRIFTON_TIREFLAMESUB_R",
            "DRIFTON_TIRE_L",
            "DRIFTON_TIRE_R",
            "DRIFT1_FLAME",
            "DRIFT1_CHARGING",
            "DRIFT2_FLAME",
            "DRIFT2_CHARGING",
            "DRIFT3_FLAME",
            "DRIFT3_CHARGING",
            "MISSILELAUNCH_ONESHOT",
            "SLIPSTREAMIN_LEFT",
            "SLIPSTREAMIN_RIGHT",
            "SLIPSTREAMIN_MIDDLE",
            "SLIPSTREAMACTIVE_STREAMSHOT_LEFT",
            "SLIPSTREAMACTIVE_STREAMSHOT_MIDDLE",
            "SLIPSTREAMACTIVE_STREAMSHOT_RIGHT",
            "SLIPSTREAMACTIVE_STREAMSHOT_ROUND",
            "WATERSTREAM",
            "SIDEDASHLEFT_ONESHOT_SUB",
            "SIDEDASHLEFT_TIREFLAME3_WIND",
            "SIDEDASHRIGHT_ONESHOT_SUB",
            "SIDEDASHRIGHT_TIREFLAME3_WIND",
            "WINDEFFECT_LEVEL1_BODY",
            "WINDEFFECT_LEVEL2_BODY",
            "WINDEFFECT_LEVEL3_BODY",
            "GROUNDEFFECT_LEAF1",
            "GROUNDEFFECT_SNOW1",
            "GROUNDEFFECT_WATER1",
            "GROUNDEFFECT_SAND1"
        };

    /// <summary>
    /// Seconds after a driving ACCEL_ON before Update stops every SMOKESHOT key.
    /// </summary>
    public float m_ControlTimeSmokeShot = 1.0f;
    /// <summary>
    /// Seconds after SLIP_STREAM_ON before STREAMSHOT keys are stopped, by Update for the local
    /// vehicle and by CoroutineSlipStreamOffRemote for remote ones.
    /// </summary>
    public float m_ControlTimeSlipStream = 0.5f;

    /// <summary>
    /// Time since the last driving ACCEL_ON; Update's smoke-shot cutoff fires in the frame this
    /// crosses m_ControlTimeSmokeShot.
    /// </summary>
    private float m_ElapsedAccelEffect;
    /// <summary>
    /// Time since the last local SLIP_STREAM_ON; compared against m_ControlTimeSlipStream the same
    /// way.
    /// </summary>
    private float m_ElapsedSlipStreamTime; 

	private ZpVehicleBase m_ScriptTarget = null;

    public float m_DriveSmokeVelocityPerHour = 5f;
    public float m_GroundMaxEmitSpeed = 125f;

    // Strength: The amplitude of the shake. A larger value shakes the camera harder.
    public float m_CameraShakeStrengthOnCollideDrop = 0.4f;

    /// <summary>
    /// Maps a child's full effect name to the minimum m_CurrentQuality at which it may play; names
    /// missing here are always allowed.
    /// </summary>
    private Dictionary<string, int> m_DicOptionalEffect = new Dictionary<string, int>();
	/// <summary>
	/// Compared against m_DicOptionalEffect in IsEnabled; at the default of 4 every listed effect
	/// still plays.
	/// </summary>
	public int m_CurrentQuality = 4;	
	/// <summary>
	/// Key such as "BOOSTON_LEVEL2" to every indexed component whose name reduces to that key;
	/// rebuilt from scratch by ResetEffects.
	/// </summary>
	private Dictionary<string, List<Component>> m_Effects = new Dictionary<string, List<Component>>();

    /// <summary>
    /// Drift level last played, so the next DRIFT_ON event can stop it first; starts at 1.
    /// </summary>
    private int m_DriftType = 1;

    private List<string> m_GroundTypes = new List<string>();

    private bool m_Smoking = false;
    /// <summary>
    /// Raised by CoroutineDustEffect for the hide time passed to HideDustEffect, then lowered
    /// again.
    /// </summary>
    private bool m_HideDust = false;
	private GameObject m_EffectDefense;
	/// <summary>
	/// Static, so the defence prefab is loaded once and shared by every vehicle instance.
	/// </summary>
	public static GameObject ms_PrefabDefenceEffect = null;



/// <summary>
/// Receives every VEHICLE_NOTIFICATION broadcast, registered in Awake, so it keeps only those whose
/// m_GameObject is this vehicle. Remote-player vehicles go to ProcessVehicleEventRemote, and
/// everything else, including when m_ScriptTarget is missing, goes to ProcessVehicleEvent.
/// </summary>
public void OnVehicleNoti (object n)
	{
		ZpVehicleNotify c = n as ZpVehicleNotify;

		if (c.m_GameObject == this.gameObject)
		{
			if (m_ScriptTarget && m_ScriptTarget.IsPlayerTypeRemote ())
			{
				ProcessVehicleEventRemote(c.m_Event);
			}

			else
			ProcessVehicleEvent(c.m_Event);
		}
	}
	
	/// <summary>
	/// Removes the observer added in Awake so the notification center stops calling OnVehicleNoti
	/// on a destroyed component.
	/// </summary>
	void OnDestroy () 
	{
		ZpNotificationCenter.instance.RemoveObserver (this, "VEHICLE_NOTIFICATION");
	}

    /// <summary>
    /// Order matters here: m_ScriptTarget must be set before ResetEffects searches its children,
    /// and both name tables are filled first. The observer is added only after m_Effects is built,
    /// so any notification it delivers finds the effects already indexed.
    /// </summary>
    private void Awake()
	{
		m_ScriptTarget = GetComponent(typeof(ZpVehicleBase)) as ZpVehicleBase;

		m_ListOfEffects = new List<string>();

		// For example "DRIFT1_FLAME" also yields "DRIFT1_FLAME_L", "DRIFT1_FLAME_R3",
		// "DRIFT1_FLAME_Z4" and so on, so a vehicle may carry several copies of one effect on
		// different sides.
		for(int i = 0 ; i < m_OriListOfEffects.Count; i++)
		{
			m_ListOfEffects.Add(m_OriListOfEffects[i]);
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_L");
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_L2");
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_L3");
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_L4");
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_R");
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_R2");
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_R3");
			m_ListOfEffects.Add(m_OriListOfEffects[i] + "_R4");
            m_ListOfEffects.Add(m_OriListOfEffects[i] + "_Z");
            m_ListOfEffects.Add(m_OriListOfEffects[i] + "_Z2");
            m_ListOfEffects.Add(m_OriListOfEffects[i] + "_Z3");
            m_ListOfEffects.Add(m_OriListOfEffects[i] + "_Z4");
		}
		
		// IsEnabled looks entries up by the child's exact name, so side variants such as the _L
		// and _R startup flames have to be listed one by one.
		m_DicOptionalEffect.Add("WINDEFFECT_LEVEL1_BODY", 4);
		m_DicOptionalEffect.Add("WINDEFFECT_LEVEL2_BODY", 4);
		m_DicOptionalEffect.Add("WINDEFFECT_LEVEL3_BODY", 4);
		
		
		m_DicOptionalEffect.Add("STARTUP_ACCELON_ONESHOT_FLAME_L", 4);
		m_DicOptionalEffect.Add("STARTUP_ACCELON_ONESHOT_FLAME_R", 4);
		m_DicOptionalEffect.Add("STARTUP_ACCELON_FLAME_L", 4);
		m_DicOptionalEffect.Add("STARTUP_ACCELON_FLAME_R", 4);

		ResetEffects(); //<-이펙트 초기화부분 완료
		ZpNotificationCenter.instance.AddObserver (this, OnVehicleNoti, "VEHICLE_NOTIFICATION");

        InstantiateDefence();
	}
    
    /// <summary>
    /// Both timers start at zero, so each Update cutoff also fires once shortly after the start.
    /// The polling coroutines run only for the local vehicle and are started by name, which lets
    /// OffWindEffect stop the wind one by name.
    /// </summary>
    private void Start()
    {
        m_ElapsedAccelEffect = 0.0f;
        m_ElapsedSlipStreamTime = 0.0f;

        if ((m_ScriptTarget)
            && m_ScriptTarget.IsVehicleLocal())
        {
            StartCoroutine("CoroutineWindEffect");
            StartCoroutine("CoroutineFloorEffect");
        }
        // On low-spec settings every legacy ParticleEmitter under this object is cut to a quarter
        // once; for example an emission range of 40–80 becomes 10–20.
        if(ZpSingleton<ZpSettingManager>.instance.LOWSPEC == Setting.ON)
        {
            ParticleEmitter[] emiter = this.gameObject.GetComponentsInChildren<ParticleEmitter>();
            foreach (ParticleEmitter pe in emiter)
            {
                pe.minEmission = pe.minEmission * 0.25f;
                pe.maxEmission = pe.maxEmission * 0.25f;
            }
        }
    }
    
	/// <summary>
	/// Loads the prefab from Resources only when the static cache is empty, then gives this vehicle
	/// its own instance, parented one unit above the vehicle's origin with no local rotation.
	/// ITEM_DEFENSE_EFFECT later emits its one-shot children.
	/// </summary>
	private void InstantiateDefence()
	{
		if (!ms_PrefabDefenceEffect)
		{
			string path ="VehicleEffect/" + m_ConstDefenceEffectName;
			ms_PrefabDefenceEffect = Resources.Load(path) as GameObject;
		}
		
		m_EffectDefense = Instantiate(ms_PrefabDefenceEffect) as GameObject;
		m_EffectDefense.transform.parent = this.transform;
		m_EffectDefense.transform.localPosition = new Vector3(0f, 1f, 0f);
		m_EffectDefense.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Public, so it can be called again to rebuild m_Effects, for example after effect children
	/// change. Each ZpEffectAttach runs Attach with this vehicle before the search, so the lookup
	/// sees the hierarchy as it is after attaching. It reads from m_ScriptTarget, so Awake must set
	/// that first.
	/// </summary>
	public void ResetEffects()
	{
		ZpEffectAttach[] attacheds = this.gameObject.GetComponentsInChildren<ZpEffectAttach>();
		foreach( ZpEffectAttach attached in attacheds )
			attached.Attach(this.gameObject);

		m_Effects = new Dictionary<string, List<Component>>();
		// The order in which types are gathered decides which component stands for a name. The
		// first match wins, so a child that has both a ParticleEmitter and a Transform is indexed
		// as the emitter. Transform catches every named child that has none of the earlier types,
		// and only one component is taken per name.
		List<Component> children = new List<Component>();
		
		Component[] comps;
		comps = m_ScriptTarget.GetComponentsInChildren<ParticleEmitter>();
		foreach(Component comp in comps){
			children.Add(comp);
		}
		
		comps = m_ScriptTarget.GetComponentsInChildren<ZpEffect>();
		foreach(Component comp in comps){
			children.Add(comp);
		}
		
		comps = m_ScriptTarget.GetComponentsInChildren<ParticleSystem>();
		foreach(Component comp in comps){	
			children.Add(comp);
		}

		comps = m_ScriptTarget.GetComponentsInChildren<ZpSerialAnimation>();
		foreach(Component comp in comps){	
			children.Add(comp);
		}

		comps = m_ScriptTarget.GetComponentsInChildren<TrailRenderer>();
		foreach(Component comp in comps){	
			children.Add(comp);
		}

		comps = m_ScriptTarget.GetComponentsInChildren<Transform>();
		foreach(Component comp in comps){
			children.Add(comp);
		}

		comps = m_ScriptTarget.GetComponentsInChildren<Animation>();
		foreach(Component comp in comps){
			children.Add(comp);
		}
		// init before effects in data.
		foreach(string effect in m_ListOfEffects)
		{
			Component target = null;
			// search child by name.
			foreach(Component child in children)
			{
				if (child.name == effect){
					target = child;
					break;
				}
			}	
			
			// Names that no child carries are skipped, so a vehicle only gets keys for the effects
			// it actually has.
			if (target == null) continue;
			// Worked example: "OVERSMOKESPD_STONE_DUST_FL_R2" splits into six tokens, and only
			// OVERSMOKESPD and STONE are conditions, giving key "OVERSMOKESPD_STONE".
			// "COLLISIONENTER_LEVEL2_ONESHOT_SPARK" gives "COLLISIONENTER_LEVEL2_ONESHOT".
			string[] tokens = effect.ToUpper().Split('_');
            List<string> keyTokens = new List<string>(tokens);
			
			for	(int k = 0; k < keyTokens.Count; k++)
			{
				if (!CONDITIONS.Contains(keyTokens[k]))
                {
                    // Steps k back after removing, so the token that slides into slot k is checked
                    // as well.
                    keyTokens.RemoveAt(k--);
				}
			}		
			string key = string.Empty;
            foreach(string token in keyTokens)
			{
				key +=  token + "_";
			}
			
			// Drops the trailing underscore left by the join loop.
			key = key.Remove(key.Length-1);
			
			if ( ! this.m_Effects.ContainsKey(key) )
			{
				this.m_Effects[key] = new List<Component>();
			}
		
			this.m_Effects[key].Add(target);
		}
	}
	
	/// <summary>
	/// With startupCheck set and the vehicle not yet driving, an on-request plays only the
	/// STARTUP_-prefixed key, while an off-request stops both the plain and the prefixed key. For
	/// example, ACCELON while waiting reaches "STARTUP_ACCELON" and, through the companion step,
	/// "STARTUP_ACCELON_ONESHOT". Callers that loop over m_Effects.Keys pass startupCheck false so
	/// the full key is used as it stands.
	/// </summary>
	void ProceedEffect(string name, bool state = true, bool startupCheck = true, bool ShotOnly = false)
	{
		if( startupCheck && !m_ScriptTarget.m_OnDriving )
		{
			if( state == false )
			{
				_ProceedEffect(name, state, startupCheck, ShotOnly);
			}
			
			name = "STARTUP_" + name;
		}
		
		_ProceedEffect(name, state, startupCheck, ShotOnly);
	}
	
	/// <summary>
	/// Uses the name as given whatever the driving state, so no STARTUP_ prefix is ever added.
	/// </summary>
	void ProceedEffectForWaitingState(string name, bool state = true, bool startupCheck = true, bool ShotOnly = false)
	{
        _ProceedEffect(name, state, startupCheck, ShotOnly);
	}
    
	/// <summary>
	/// The first block switches every component under name on or off, unless ShotOnly is set. The
	/// second block runs only when turning on, and starts the _ONESHOT, _SMOKESHOT and _STREAMSHOT
	/// companion keys. Companions are never stopped here; callers stop them by passing the full
	/// companion key with state false, as Update and CoroutineSlipStreamOffRemote do.
	/// </summary>
	void _ProceedEffect(string name, bool state = true, bool startupCheck = true, bool ShotOnly = false)
	{
		if( !ShotOnly && this.m_Effects.ContainsKey(name))
		{
			List<Component> effects = this.m_Effects[name];
            ZpSerialAnimation ANIM;
			foreach(Component effect in effects)
			{
				// Dispatch is on the component's runtime type, and each branch asks IsEnabled with
				// the component's own name, so quality can switch off single side variants.
				if(effect is ZpEffect )
				{
					if( state && IsEnabled(effect.name) )
						(effect as ZpEffect).EffectPlay();
					else
						(effect as ZpEffect).EffectStop();
				}
				else if( effect is ParticleSystem )
				{
					if( state && IsEnabled(effect.name) )
						(effect as ParticleSystem).Play();
					else
						(effect as ParticleSystem).Stop();
				}
				else if( effect is ParticleEmitter )
				{
					(effect as ParticleEmitter).emit = state && IsEnabled(effect.name);
				}
				else if( effect is ZpSerialAnimation )
				{
                    // The serial animation's object is activated whether it is playing or
                    // stopping; only Play and Stop follow state and quality.
                    ANIM = effect.GetComponent<ZpSerialAnimation>();
                    effect.gameObject.SetActive(true);
					if( state && IsEnabled(effect.name) )
					    ANIM.Play();
					else
						ANIM.Stop();
				}
				else if( effect is Animation )
				{
					// Activation and the renderer follow state and quality together, but Play and
					// Stop follow state alone.
					effect.gameObject.SetActive(state && IsEnabled(effect.name));
					(effect as Animation).renderer.enabled = effect.gameObject.activeSelf;
					if( state )
						(effect as Animation).Play();
					else
						(effect as Animation).Stop();
				}
				else if( effect is Transform )
				{
					// Plain objects are shown or hidden by activation and by enabling each child
					// renderer to match; any legacy animation on the object follows the same flag.
					effect.gameObject.SetActive(state && IsEnabled(effect.name));
					
					Renderer[] renderers = effect.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers)
					{
						renderer.enabled = effect.gameObject.activeSelf;
					}

					if (effect.gameObject.animation)
					{
						effect.gameObject.animation.enabled = effect.gameObject.activeSelf;
						
						if( state )
						effect.gameObject.animation.Play();
						else
						effect.gameObject.animation.Stop();
					}
				}
				else if( effect is TrailRenderer )
				{
					effect.gameObject.SetActive(state && IsEnabled(effect.name));
					(effect as TrailRenderer).renderer.enabled = effect.gameObject.activeSelf;
					if (effect.gameObject.animation)
					{
						effect.gameObject.animation.enabled = effect.gameObject.activeSelf;
						
						if( state )
						effect.gameObject.animation.Play();
						else
						effect.gameObject.animation.Stop();
					}
				}
			}
		}
		
		if( state )
		{
			if( this.m_Effects.ContainsKey(name + "_ONESHOT"))
			{
				List<Component> effects = this.m_Effects[name + "_ONESHOT"];
				foreach(Component effect in effects)
				{
					if( !IsEnabled(effect.name) )
						continue;
					
					// Activated first, because a component on an inactive object cannot play or
					// emit.
					effect.gameObject.SetActive(state);
					if( effect as ParticleSystem )
					{
						(effect as ParticleSystem).Play();
					}
					else if( effect is ParticleEmitter )
					{
						(effect as ParticleEmitter).Emit();
					}
				}
			}
			if( this.m_Effects.ContainsKey(name + "_SMOKESHOT"))
			{
				List<Component> effects = this.m_Effects[name + "_SMOKESHOT"];
				foreach(Component effect in effects)
				{
					if( !IsEnabled(effect.name) )
						continue;
					
					effect.gameObject.SetActive(state);
					if( effect as ParticleSystem )
					{
						(effect as ParticleSystem).Play();
					}
					else if( effect is ParticleEmitter )
					{
						(effect as ParticleEmitter).emit = true;
					}
				}
			}
			if( this.m_Effects.ContainsKey(name + "_STREAMSHOT"))
			{
				List<Component> effects = this.m_Effects[name + "_STREAMSHOT"];
				foreach(Component effect in effects)
				{
					if( !IsEnabled(effect.name) )
						continue;
					
					effect.gameObject.SetActive(state);
					if( effect as ParticleSystem )
					{
						(effect as ParticleSystem).Play();
					}
					else if( effect is ParticleEmitter )
					{
						(effect as ParticleEmitter).emit = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Handles events for non-remote vehicles and does nothing while this component is disabled.
	/// Most cases stop the opposite key before playing the new one, so only one of each pair is
	/// shown.
	/// </summary>
	void ProcessVehicleEvent(ZpVehicleEvent InEvent)
	{
		if (!enabled)
		{
			return;
		}		

		switch (InEvent.m_Type)
		{
		// Restarts ACCELON by stopping it before playing. The pending timer is stopped before a
		// new one starts, so only one 0.6 s shutoff is ever waiting; the string must match the
		// coroutine method name exactly.
		case ZpVehicleEvent.Type.VEHICLE_WAITING_EFFECT:
			ProceedEffect("ACCELON", false);
			StopCoroutine("CorouineAccelOFF");
			ProceedEffect("ACCELON", true);
			StartCoroutine("CorouineAccelOFF");
			break;
		case ZpVehicleEvent.Type.ACCEL_ON:
            {
                ProceedEffect("ACCELOFF", false);
                ProceedEffect("ACCELON", true);
                // Resetting the elapsed time re-arms Update's cutoff, so SMOKESHOT keys such as
                // "ACCELON_SMOKESHOT" stop m_ControlTimeSmokeShot seconds after this press.
                if (m_ScriptTarget.m_OnDriving)
                {
                    m_ElapsedAccelEffect = 0.0f;
                }
            }

			break;	
		
		case ZpVehicleEvent.Type.ACCEL_OFF:
			ProceedEffect("ACCELON", false);
			ProceedEffect("ACCELOFF", true);
			break;

		case ZpVehicleEvent.Type.BOOST_START:
			ProceedEffect("BOOSTOFF", false);
			ProceedEffect("BOOSTON", true);
			break;
		case ZpVehicleEvent.Type.BOOST_ON:
			ProceedEffect("BOOSTOFF", false);
			ProceedEffect("BOOSTON", true);
			
			// The default case covers level 1 and any other value. Level flames play only on the
			// local vehicle when not in low-spec mode, while afterimages play on every vehicle.
			switch (InEvent.m_ValueINT)
			{
			default:
                {
                    if (m_ScriptTarget.IsVehicleLocal() && ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON)
                        ProceedEffect("BOOSTON_LEVEL1");

                    ProceedEffect("BOOSTON_LEVEL1_AFTERIMAGE");
                }
				break;
			case 2:
                {
                    if (m_ScriptTarget.IsVehicleLocal() && ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON)
                        ProceedEffect("BOOSTON_LEVEL2");

                    ProceedEffect("BOOSTON_LEVEL2_AFTERIMAGE");
                }
				break;
			case 3:
                {
                    // The wind is added only when m_ValueINT1 is 2; the BOOST_OFF level-3 case
                    // applies the same check when stopping it.
                    if (InEvent.m_ValueINT1 == 2)
                    {
                        ProceedEffect("BOOSTWIND");
                    }

                    ProceedEffect("BOOSTON_LEVEL3_AFTERIMAGE");

                    if (m_ScriptTarget.IsVehicleLocal() && ZpSingleton<ZpSettingManager>.instance.LOWSPEC != Setting.ON)
                        ProceedEffect("BOOSTON_LEVEL3");
                }
                break;
			}
			
			break;
		case ZpVehicleEvent.Type.TRIGGER_RALPH:
			ProceedEffect("BOOSTON_LEVEL1"); 
			ProceedEffect("TRIGGERRALPH");
			break;
		case ZpVehicleEvent.Type.BOOST_OFF:
			// The default case, for any value other than 1–3, tears down every boost level, base
			// boost, wind and TRIGGERRALPH. Cases 1–3 stop only that level and its afterimage.
			switch (InEvent.m_ValueINT)
			{
			default:
				for(int i = 1; i <= 3; i++)
				{
					ProceedEffect("BOOSTON_LEVEL" + i, false);
					ProceedEffect("BOOSTON_LEVEL" + i + "_AFTERIMAGE", false);
				}
				ProceedEffect("BOOSTON", false);
				ProceedEffect("BOOSTOFF");
				ProceedEffect("BOOSTWIND",false);
				ProceedEffect("TRIGGERRALPH",false);
				break;
			case 1:
				ProceedEffect("BOOSTON_LEVEL1", false);
				ProceedEffect("BOOSTON_LEVEL1_AFTERIMAGE", false);
				break;
			case 2:
				ProceedEffect("BOOSTON_LEVEL2", false);
				ProceedEffect("BOOSTON_LEVEL2_AFTERIMAGE", false);
				break;
			case 3:
                if (InEvent.m_ValueINT1 == 2)
                {
                    ProceedEffect("BOOSTWIND", false);
                }
				ProceedEffect("BOOSTON_LEVEL3", false);
				ProceedEffect("BOOSTON_LEVEL3_AFTERIMAGE", false);
				break;
			}		
			break;
		
		// REMOTE PLAYER's.... EFFECT......
		case ZpVehicleEvent.Type.BOOST_REMOTE_ON:
				ProceedEffect("BOOSTON_LEVEL1_AFTERIMAGE",false);
				ProceedEffect("BOOSTON_LEVEL1_AFTERIMAGE");
			break;
		
		case ZpVehicleEvent.Type.BOOST_REMOTE_OFF:
			for(int i = 1; i <= 3; i++)
			{
				ProceedEffect("BOOSTON_LEVEL" + i + "_AFTERIMAGE", false);
			}
			ProceedEffect("BOOSTOFF");
			
			break;
		case ZpVehicleEvent.Type.DRIFT_SPEED_UP:
			// With ShotOnly set and startupCheck cleared, the persistent BOOSTON components are
			// left alone and only companions such as "BOOSTON_ONESHOT" fire, whatever the driving
			// state.
			ProceedEffect("BOOSTON", true, false, true);
			break;
		case ZpVehicleEvent.Type.DRIFT_ON:
			ProceedEffect("DRIFTOFF", false);
			ProceedEffect("DRIFTON");
			break;
		
		case ZpVehicleEvent.Type.DRIFT_ON1:
			// Stops the level recorded last, plays the new one and records it, so only one drift
			// level stays on. For example, DRIFT_ON2 followed by DRIFT_ON3 stops DRIFT2 and plays
			// DRIFT3.
			ProceedEffect("DRIFT" + m_DriftType, false);
			
			ProceedEffect("DRIFT1", true, true, false);
			m_DriftType = 1;
			break;
		
		case ZpVehicleEvent.Type.DRIFT_ON2:
			ProceedEffect("DRIFT" + m_DriftType, false);
			
			ProceedEffect("DRIFT2", true, true, false);
			m_DriftType = 2;
			break;
		
		case ZpVehicleEvent.Type.DRIFT_ON3:
			ProceedEffect("DRIFT" + m_DriftType, false);
			
			ProceedEffect("DRIFT3", true, true, false);
			m_DriftType = 3;
			break;
			
		case ZpVehicleEvent.Type.DRIFT_OFF:
			// Stops all three levels rather than just m_DriftType, so nothing is left on whatever
			// the earlier order was.
			for(int i = 1; i <= 3; i++)
			{
				ProceedEffect("DRIFT" + i, false);
			}
			ProceedEffect("DRIFTON", false);
			ProceedEffect("DRIFTOFF");
			break;
		case ZpVehicleEvent.Type.DRIFT_SLIP_OFF:
			for(int i = 1; i <= 3; i++)
			{
				ProceedEffect("DRIFT" + i, false);
			}
			break;
		case ZpVehicleEvent.Type.JUMP:
			ProceedEffect("BOOSTON", true);
			break;
		case ZpVehicleEvent.Type.COLLIDE:
			ProceedEffect("BOOSTON", false);
			// The event's integer carries a CollisionEvent value.
			ProcessVehicleEventCollide((CollisionEvent)InEvent.m_ValueINT);
			break;
        case ZpVehicleEvent.Type.GOAL:
            ProceedEffect("GOAL");
            break;
        case ZpVehicleEvent.Type.STATE_ACTIVATED:
			// A value of 4 stops every key containing STARTUP, and 8 stops every other key.
			// startupCheck is false so the keys are not prefixed again. The loop only reads
			// m_Effects, so it is never changed while being enumerated.
			if (InEvent.m_ValueINT == 4)
			{
				foreach(string effect in m_Effects.Keys)
				{
					if (effect.Contains("STARTUP"))
						ProceedEffect(effect, false, false);
				}		
			}
			else if (InEvent.m_ValueINT == 8)
			{
				foreach(string effect in m_Effects.Keys)
				{
					if (!effect.Contains("STARTUP"))
						ProceedEffect(effect, false, false);
				}
			}
			break;
		case ZpVehicleEvent.Type.SLIP_STREAM_EFFECT_ON:
			if (m_ScriptTarget && m_ScriptTarget.IsVehicleLocal())
			{ProceedEffect("SLIPSTREAMIN");}
			break;
		case ZpVehicleEvent.Type.SLIP_STREAM_EFFECT_OFF:
			if (m_ScriptTarget && m_ScriptTarget.IsVehicleLocal())
			{ProceedEffect("SLIPSTREAMIN", false);}
			break;
		case ZpVehicleEvent.Type.SLIP_STREAM_ON:
			// Playing SLIPSTREAMACTIVE also starts "SLIPSTREAMACTIVE_STREAMSHOT" through the
			// companion step. The timer reset lets Update stop it m_ControlTimeSlipStream seconds
			// later.
			ProceedEffect("SLIPSTREAMACTIVE");
            m_ElapsedSlipStreamTime = 0.0f;
            ProceedEffect("BOOSTON");

            if (m_ScriptTarget
                && m_ScriptTarget.IsVehicleLocal()
                && ZpCareerManager.IsCareerModeGame())
            {
                ZpCareerManager.instance.UpdateConditionData(ConditionType.SLIPSTREEM_COUNT);
            }
            
			break;
		case ZpVehicleEvent.Type.SLIP_STREAM_OFF:
			ProceedEffect("SLIPSTREAMACTIVE", false);
			ProceedEffect("BOOSTON", false);
			break;
		case ZpVehicleEvent.Type.ITEM_MISSILE_HITTED:			
			// Needs ZpVehicleAnimation on the same object; dust stays hidden for the length of the
			// named clip in this object's Animation.
			ZpVehicleAnimation javm = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;
			
			if (javm)
			{
				HideDustEffect(animation[javm.m_AnimMissileHit1].length);
			}
			
			break;
		case ZpVehicleEvent.Type.ITEM_MISSILE_UPGRADE_HITTED:			
			ZpVehicleAnimation javm2 = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;
			
			if (javm2)
			{	
				HideDustEffect(animation[javm2.m_AnimMissileHit2].length);
			}
			
			break;
		case ZpVehicleEvent.Type.ITEM_BANANA_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COLLIDE:			
			ZpVehicleAnimation javb = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;
			
			if (javb)
			{
				HideDustEffect(animation[javb.m_AnimBananaCollide1].length);
			}
			
			break;
		case ZpVehicleEvent.Type.ITEM_DEFENSE_EFFECT:
			if(m_EffectDefense)
			{
				ZpUtility.EmitOneShotChildren(m_EffectDefense);
			}			
			break;
		}
	}
	
/// <summary>
/// Started by name from VEHICLE_WAITING_EFFECT; it stops ACCELON 0.6 s later unless it is restarted
/// first.
/// </summary>
private IEnumerator CorouineAccelOFF()
{
	yield return new WaitForSeconds(0.6f); 
	ProceedEffect("ACCELON", false);
}

/// <summary>
/// Handles only the effects shown on other players' vehicles. Boost levels, drift, acceleration and
/// collision events are ignored here, so a remote vehicle shows its afterimages, slipstream, hit
/// dust and defence burst.
/// </summary>
void ProcessVehicleEventRemote(ZpVehicleEvent InEvent)
	{
		if (!enabled)
		{
			return;
		}		
		
		switch (InEvent.m_Type)
		{
		// REMOTE PLAYER's.... EFFECT......
		case ZpVehicleEvent.Type.BOOST_REMOTE_ON:
				ProceedEffect("BOOSTON_LEVEL1_AFTERIMAGE",false);
				ProceedEffect("BOOSTON_LEVEL1_AFTERIMAGE");
			break;
		
		case ZpVehicleEvent.Type.BOOST_REMOTE_OFF:
			for(int i = 1; i <= 3; i++)
			{
				ProceedEffect("BOOSTON_LEVEL" + i + "_AFTERIMAGE", false);
			}
			ProceedEffect("BOOSTOFF");			
			break;
			
		case ZpVehicleEvent.Type.SLIP_STREAM_ON:
			ProceedEffect("SLIPSTREAMACTIVE");
			// Update's slipstream cutoff runs only when IsLocalSimulate is true, so this coroutine
			// gives the same timed stop. Each SLIP_STREAM_ON starts another one, and each of them
			// stops all STREAMSHOT keys after its delay.
			StartCoroutine("CoroutineSlipStreamOffRemote");
			break;
		
		case ZpVehicleEvent.Type.SLIP_STREAM_OFF:
			ProceedEffect("SLIPSTREAMACTIVE", false);
			break;
		
		case ZpVehicleEvent.Type.ITEM_MISSILE_HITTED:			
			ZpVehicleAnimation javm = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;
			
			if (javm)
			{
				HideDustEffect(animation[javm.m_AnimMissileHit1].length);
			}
			
			break;
		case ZpVehicleEvent.Type.ITEM_MISSILE_UPGRADE_HITTED:			
			ZpVehicleAnimation javm2 = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;
			
			if (javm2)
			{	
				HideDustEffect(animation[javm2.m_AnimMissileHit2].length);
			}
			
			break;
		case ZpVehicleEvent.Type.ITEM_BANANA_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COLLIDE:			
			ZpVehicleAnimation javb = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;
			
			if (javb)
			{
				HideDustEffect(animation[javb.m_AnimBananaCollide1].length);
			}
			
			break;
		case ZpVehicleEvent.Type.ITEM_DEFENSE_EFFECT:
			if(m_EffectDefense)
			{
				ZpUtility.EmitOneShotChildren(m_EffectDefense);
			}			
			break;
		}
	}

    

    /// <summary>
    /// Every 0.25 s the speed is mapped to a wind level: below 25 gives 0, below 80 gives 1, below
    /// 105 gives 2, otherwise 3. For example, 90 gives level 2. IsBreak is never set, so the loop
    /// runs until OffWindEffect stops it or the object is disabled. Starting at level 0 means
    /// nothing is toggled while the vehicle stays slow.
    /// </summary>
    private System.Collections.IEnumerator CoroutineWindEffect()
    {
        bool IsBreak = false;
        int  AWindLevelCurrent = 0;
        while (!IsBreak)
        {
            int AWindLevelPrev = AWindLevelCurrent;
            if (m_ScriptTarget.m_CurrentSpeedPerHour < m_ConstSlamGroundedSpeed)
            {
                AWindLevelCurrent = 0;
            }
            else if (m_ScriptTarget.m_CurrentSpeedPerHour < 80.0f)
            {
                AWindLevelCurrent = 1;
            }
            else if (m_ScriptTarget.m_CurrentSpeedPerHour < 105.0f)
            {
                AWindLevelCurrent = 2;
            }
            else
            {
                AWindLevelCurrent = 3;
            }

            // Inside a slipstream the wind is forced off whatever the speed.
            if (m_ScriptTarget.m_InSlipStreamSpace)
            {
                AWindLevelCurrent = 0;
            }

            // Effects are touched only when the level changes, so a steady speed costs no calls.
            if (AWindLevelCurrent != AWindLevelPrev)
            {
                if (AWindLevelCurrent == 0)
                {                    
                     ProceedEffect("WINDEFFECT_LEVEL1", false, true, false);
                     ProceedEffect("WINDEFFECT_LEVEL2", false, true, false);
                     ProceedEffect("WINDEFFECT_LEVEL3", false, true, false);
                }
                else if (AWindLevelCurrent == 1)
                {

                     ProceedEffect("WINDEFFECT_LEVEL1", true , true, false);
                     ProceedEffect("WINDEFFECT_LEVEL2",false, true, false);
                     ProceedEffect("WINDEFFECT_LEVEL3", false, true, false);
                }
                else if (AWindLevelCurrent == 2)
                {

                     ProceedEffect("WINDEFFECT_LEVEL1", false , true, false);
                     ProceedEffect("WINDEFFECT_LEVEL2", true, true, false);
                     ProceedEffect("WINDEFFECT_LEVEL3", false, true, false);
                }
                else
                {

                     ProceedEffect("WINDEFFECT_LEVEL1", false, true, false);
                     ProceedEffect("WINDEFFECT_LEVEL2", false, true, false);
                     ProceedEffect("WINDEFFECT_LEVEL3", true, true, false);
                }
            }

            yield return new WaitForSeconds(0.25f);

        }
    }

    /// <summary>
    /// Polls every 0.25 s in the same way: below the threshold the floor counts as NONE, otherwise
    /// it follows m_RoadState. The matching ground effect is switched on and the others off, but
    /// only when the result differs from the previous poll.
    /// </summary>
    private IEnumerator CoroutineFloorEffect()
    {
        bool IsBreak = false;
        ZpRoadPlane.FloorState currentfloor = ZpRoadPlane.FloorState.NONE;
        while (!IsBreak)
        {
            ZpRoadPlane.FloorState ALevelPrev = currentfloor;
            ZpRoadPlane.FloorState PlaneState = m_ScriptTarget.m_RoadState;
            if (m_ScriptTarget.m_CurrentSpeedPerHour < m_ConstSlamGroundedSpeed)
            {
                currentfloor = ZpRoadPlane.FloorState.NONE;
            }
            else
            {
                // Floor states not listed here leave currentfloor at its previous value, so the
                // ground effect shown stays unchanged.
                switch (PlaneState)
                {
                    case ZpRoadPlane.FloorState.PLANT:
                        currentfloor = ZpRoadPlane.FloorState.PLANT;
                        break;
                    case ZpRoadPlane.FloorState.WATER:
                        currentfloor = ZpRoadPlane.FloorState.WATER;
                        break;
                    case ZpRoadPlane.FloorState.SNOW:
                        currentfloor = ZpRoadPlane.FloorState.SNOW;
                        break;
                    case ZpRoadPlane.FloorState.SAND:
                        currentfloor = ZpRoadPlane.FloorState.SAND;
                        break;
                    case ZpRoadPlane.FloorState.BASIC:
                        currentfloor = ZpRoadPlane.FloorState.BASIC;
                        break;
                }
            }

            if (currentfloor != ALevelPrev)
            {
                switch (currentfloor)
                {
                    // NONE and BASIC both turn every ground effect off.
                    case ZpRoadPlane.FloorState.NONE:
                        ProceedEffect("GROUNDEFFECT_SNOW1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_LEAF1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_WATER1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_SAND1", false, true, false);
                    	break;
                    case ZpRoadPlane.FloorState.BASIC:
                        ProceedEffect("GROUNDEFFECT_SNOW1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_LEAF1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_WATER1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_SAND1", false, true, false);
                        break;
                    case ZpRoadPlane.FloorState.PLANT:
                        ProceedEffect("GROUNDEFFECT_SNOW1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_LEAF1", true, true, false);
                        ProceedEffect("GROUNDEFFECT_WATER1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_SAND1", false, true, false);
                        break;
                    case ZpRoadPlane.FloorState.WATER:
                        ProceedEffect("GROUNDEFFECT_SNOW1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_LEAF1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_WATER1", true, true, false);
                        ProceedEffect("GROUNDEFFECT_SAND1", false, true, false);
                        break;
                    case ZpRoadPlane.FloorState.SNOW:
                        ProceedEffect("GROUNDEFFECT_SNOW1", true, true, false);
                        ProceedEffect("GROUNDEFFECT_LEAF1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_WATER1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_SAND1", false, true, false);
                        break;
                    case ZpRoadPlane.FloorState.SAND:
                        ProceedEffect("GROUNDEFFECT_SNOW1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_LEAF1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_WATER1", false, true, false);
                        ProceedEffect("GROUNDEFFECT_SAND1", true, true, false);
                        break;
                }
            }

            yield return new WaitForSeconds(0.25f);

        }
    }
    
	/// <summary>
	/// Stops every key containing STREAMSHOT m_ControlTimeSlipStream seconds after a remote
	/// SLIP_STREAM_ON.
	/// </summary>
	private IEnumerator CoroutineSlipStreamOffRemote()
	{
		yield return new WaitForSeconds(m_ControlTimeSlipStream);
		
		foreach(string effect in m_Effects.Keys)
		{
			if (effect.Contains("STREAMSHOT"))
			{
				ProceedEffect(effect, false, false);
			}
		}
	}
	
	
	/// <summary>
	/// The range tests rely on the numeric order in which CollisionEvent's members are declared,
	/// and only the first matching range plays. A value may also match the switch below; for
	/// example C3L1_FENCE lies in the C3R1–C3L1 fence range and also hides dust. Values in no range
	/// play nothing here.
	/// </summary>
	void ProcessVehicleEventCollide(CollisionEvent InType)
	{		
		if ((int)InType >= (int)CollisionEvent.C1F_VEHICLE && (int)InType <= (int)CollisionEvent.C1B_VEHICLE)
		{
            ProceedEffect("COLLISIONENTER_LEVEL1", true, true, false);
		}
		else if ((int)InType >= (int)CollisionEvent.C2F_FENCE && (int)InType <= (int)CollisionEvent.C2B_FENCE)
		{
            ProceedEffect("COLLISIONENTER_LEVEL2", true, true, false);
		}
		else if ((int)InType >= (int)CollisionEvent.C3_VEHICLE_L && (int)InType <= (int)CollisionEvent.C3_VEHICLE_R)
		{
            ProceedEffect("COLLISIONENTER_LEVEL3", true, true, false);
		}
		else if ((int)InType >= (int)CollisionEvent.C1F_FENCE && (int)InType <= (int)CollisionEvent.C1B_FENCE)
		{
            ProceedEffect("COLLISIONENTER_LEVEL1", true, true, false);
		}
		else if ((int)InType >= (int)CollisionEvent.C3R1_FENCE && (int)InType <= (int)CollisionEvent.C3L1_FENCE)
		{
            ProceedEffect("COLLISIONENTER_LEVEL3", true, true, false);
		}
        switch (InType)
        {
            case CollisionEvent.C_DROP1:
                ProceedEffect("LANDING", true, true, false);
                if (ZpGameGlobals.m_ScriptGM
                    && m_ScriptTarget
                    && m_ScriptTarget.IsVehicleLocal())
                {
                    // Mathf.Lerp clamps its factor to 0–1, so a vertical speed of 7.5 or less
                    // gives volume 0.75, 25 or more gives 1, and 16.25 gives (16.25 − 7.5) / 17.5
                    // = 0.5, so 0.875.
                    float a = Mathf.Lerp(0.75f, 1f, (Mathf.Abs(rigidbody.velocity.y) - 7.5f) / 17.5f);
                    if (ZpGameGlobals.m_ScriptSC)
                    {
                        ZpGameGlobals.m_ScriptSC.PlaySoundCrash(a);
                    }
                }
                // Shake direction is upward with up to 0.1 of sideways jitter on x and z.
                Vector3 direction;
                direction.x = UnityEngine.Random.Range(-0.1f, 0.1f);
                direction.y = UnityEngine.Random.Range(1.0f, 0.5f);
                direction.z = UnityEngine.Random.Range(-0.1f, 0.1f);

                if (m_ScriptTarget.IsVehicleLocal())
                {
                    ZpGameGlobals.m_ScriptCamera.Shake(m_CameraShakeStrengthOnCollideDrop, direction);
                }
                
                break;

            case CollisionEvent.C3L1_FENCE:
                ZpVehicleAnimation javm = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;

                if (javm)
                {
                    HideDustEffect(animation[javm.m_AnimFenceCollide3L1].length);
                }
                break;
            case CollisionEvent.C3R1_FENCE:
                ZpVehicleAnimation javm2 = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;

                if (javm2)
                {
                    HideDustEffect(animation[javm2.m_AnimFenceCollide3R1].length);
                }
                break;
            case CollisionEvent.C4_FENCE:
                ZpVehicleAnimation javm3 = GetComponent(typeof(ZpVehicleAnimation)) as ZpVehicleAnimation;

                if (javm3)
                {
                    HideDustEffect(animation[javm3.m_AnimFenceCollide4].length);
                }
                break;
        }
	}

    /// <summary>
    /// Runs only for a locally simulated vehicle while a game master exists. The accelerate key
    /// plays a sound during waiting, countdown or goal-in, and two timers stop SMOKESHOT and
    /// STREAMSHOT keys once each after their reset.
    /// </summary>
    private void Update()
    {
        if (!m_ScriptTarget || !m_ScriptTarget.IsLocalSimulate())
        {
            return;
        }

        if (!ZpGameGlobals.m_ScriptGM)
        {
            return;
        }
		// True during WAITING, START_COUNT or GOAL_IN.
		bool isWatingOrStart = (ZpGameGlobals.m_ScriptGM.GetGameState() == ZpGameMaster.GameState.WAITING
			|| ZpGameGlobals.m_ScriptGM.GetGameState() == ZpGameMaster.GameState.START_COUNT
			|| ZpGameGlobals.m_ScriptGM.GetGameState() == ZpGameMaster.GameState.GOAL_IN);

		bool keydown =  ZpGameGlobals.m_ScriptGM && m_ScriptTarget.IsVehicleLocal() && (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W));

        // Play Sound when accel is comp
        if (keydown
            && isWatingOrStart
			&& ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.PlayAccel();
        }

        // Fires only in the frame where elapsed time crosses the limit, and the sum must strictly
        // exceed it. For example, elapsed 0.98 plus a frame of 0.03 gives 1.01 > 1.0, so the
        // cutoff fires once; later frames start above the limit and skip it.
        if ((m_ElapsedAccelEffect < m_ControlTimeSmokeShot)
            && (m_ElapsedAccelEffect + Time.deltaTime) > m_ControlTimeSmokeShot)
        {
            foreach (string effect in m_Effects.Keys)
            {
                if (effect.Contains("SMOKESHOT"))
                {
                    ProceedEffect(effect, false, false);
                }
            }
        }
        if ((m_ElapsedSlipStreamTime < m_ControlTimeSlipStream)
            && ( m_ElapsedSlipStreamTime+ Time.deltaTime) > m_ControlTimeSlipStream)
        {

            foreach (string effect in m_Effects.Keys)
            {
                if (effect.Contains("STREAMSHOT"))
                {
                    ProceedEffect(effect, false, false);
                }
            }
        }
        // Both timers keep growing after their cutoff and are only reset by ACCEL_ON and
        // SLIP_STREAM_ON.
        m_ElapsedAccelEffect += Time.deltaTime;
        m_ElapsedSlipStreamTime += Time.deltaTime;
    }
    
    void OnBoostActiveEvent()
    {
           
    }
	
	void OnTriggerEnter(Collider InCollider)
	{
		if (!enabled)
		{
			return;
		}
	}
	
	void OnTriggerExit(Collider InCollider)
	{
		if (!enabled)
		{
			return;
		}
	}
	
	/// <summary>
	/// Runs only for the local vehicle while this component is enabled. Hits on fence, vehicle or
	/// track-object layers move the impact emitters and may throw sparks. Hits on anything but road
	/// layers play a crash sound scaled by impact, and career games count fence and track-object
	/// hits.
	/// </summary>
	void OnCollisionEnter(Collision InCollisionInfo)
	{
        if (!enabled)
        {
            return;
        }
        if (m_ScriptTarget == null || !m_ScriptTarget.IsVehicleLocal())
        {
            return;
        }
        if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerFence ||
            InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerVehicle ||
            InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerTrackObject)
        {
            // Every legacy emitter under the three collision one-shot keys is moved to the first
            // contact point; other component types stay where they are.
            if (m_Effects.ContainsKey("COLLISIONENTER_LEVEL1_ONESHOT"))
            {
                List<Component> effects = this.m_Effects["COLLISIONENTER_LEVEL1_ONESHOT"];
                foreach( Component effect in effects )
                {
                    if(effect is ParticleEmitter)
                        (effect as ParticleEmitter).transform.position = InCollisionInfo.contacts[0].point;
                }
            }
            if (m_Effects.ContainsKey("COLLISIONENTER_LEVEL2_ONESHOT"))
            {
                List<Component> effects = this.m_Effects["COLLISIONENTER_LEVEL2_ONESHOT"];
                foreach (Component effect in effects)
                {
                    if (effect is ParticleEmitter)
                        (effect as ParticleEmitter).transform.position = InCollisionInfo.contacts[0].point;
                }
            }
            if (m_Effects.ContainsKey("COLLISIONENTER_LEVEL3_ONESHOT"))
            {
                List<Component> effects = this.m_Effects["COLLISIONENTER_LEVEL3_ONESHOT"];
                foreach (Component effect in effects)
                {
                    if (effect is ParticleEmitter)
                        (effect as ParticleEmitter).transform.position = InCollisionInfo.contacts[0].point;
                }
            }
            // Sparks need more than a fifth of the default top speed; with a top speed of 150 that
            // means above 30. They come after the emitters are moved, so the burst is at this
            // contact.
            if (m_ScriptTarget.m_CurrentSpeedPerHour >
                m_ScriptTarget.GetMaxSpeedKPHDefault() / 5.0f)
            {
                ProceedEffect("COLLISIONENTER_LEVEL1", true, true, false);
            }
        }
        if (ZpGameGlobals.m_ScriptGM &&
            InCollisionInfo.gameObject.layer != ZpGameGlobals.m_LayerRoad &&
            InCollisionInfo.gameObject.layer != ZpGameGlobals.m_LayerRoadSide)
        {
        	// Impact strength is the relative velocity along the contact normal, converted by
        	// ZpUtility and divided by the default top speed, then clamped to 0.35–1. For example,
        	// a converted 90 against a top speed of 150 gives 0.6, which is above 0.4, so the
        	// crash voice also plays. Anything at or below 52.5 is raised to 0.35.
        	Vector3 projectVec = Vector3.Project(InCollisionInfo.relativeVelocity, InCollisionInfo.contacts[0].normal);
            float relativeVelocityNormal = ZpUtility.ConvertMeterPerSecondToKMPerHour(projectVec.magnitude) / m_ScriptTarget.GetMaxSpeedKPHDefault();
            relativeVelocityNormal = Mathf.Clamp(relativeVelocityNormal, 0.35f, 1f);
            if (ZpGameGlobals.m_ScriptSC)
            {
                if (InCollisionInfo.gameObject.layer != ZpGameGlobals.m_LayerTrackObject)
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundCrash(relativeVelocityNormal);
                }
                else
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundCrashObject(relativeVelocityNormal);
                }
                if (relativeVelocityNormal > 0.4f)
                {
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ScriptTarget.m_ClassSound,
                        SOUND_FX.BOY_FENCECRASH, 0.2f);
                }
            }
        }
        if (ZpCareerManager.IsCareerModeGame())
        {
            if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerFence ||
                InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerTrackObject)
            {
                ZpCareerManager.instance.UpdateConditionData(ConditionType.FENCE_COLLIDE_COUNT);
            }
        }
	}
	
	/// <summary>
	/// Names missing from the table get −1, so they pass for any quality of −1 or more. A listed
	/// name needs m_CurrentQuality at or above its value; for example, at quality 3
	/// "WINDEFFECT_LEVEL1_BODY" (needs 4) is blocked.
	/// </summary>
	bool IsEnabled(string InEffect)
	{
		int Quality;
		if( ! this.m_DicOptionalEffect.TryGetValue(InEffect, out Quality ) )
		{
			Quality = -1;
		}
		if (this.m_CurrentQuality < Quality)
			return false;
		return true;
	}
	
	/// <summary>
	/// Restarts the hide coroutine, so the most recent call decides when m_HideDust drops back to
	/// false rather than the earliest one.
	/// </summary>
	public void HideDustEffect(float InHideTime)
	{
		StopCoroutine("CoroutineDustEffect");
		StartCoroutine("CoroutineDustEffect", InHideTime);
	}
	
	IEnumerator CoroutineDustEffect(float InHideTime)
	{
		m_HideDust = true;
		yield return new WaitForSeconds(InHideTime);
		m_HideDust = false;
	}
    /// <summary>
    /// Stops the speed-driven wind coroutine and switches all three levels off. Wind then changes
    /// only through OnWindEffect, which does not restart the coroutine.
    /// </summary>
    public void OffWindEffect()
    {
        StopCoroutine("CoroutineWindEffect");

        ProceedEffect("WINDEFFECT_LEVEL1", false, true, false);
        ProceedEffect("WINDEFFECT_LEVEL2", false, true, false);
        ProceedEffect("WINDEFFECT_LEVEL3", false, true, false);

    }

    /// <summary>
    /// Sets a fixed wind level from 1 to 3 and turns the other two off; any other number changes
    /// nothing.
    /// </summary>
    public void OnWindEffect(int WindNum)
    {
        switch (WindNum)
        {
            case 1:
                ProceedEffect("WINDEFFECT_LEVEL1", true, true, false);
                ProceedEffect("WINDEFFECT_LEVEL2", false, true, false);
                ProceedEffect("WINDEFFECT_LEVEL3", false, true, false);
                break;
            case 2:
                ProceedEffect("WINDEFFECT_LEVEL1", false, true, false);
                ProceedEffect("WINDEFFECT_LEVEL2", true, true, false);
                ProceedEffect("WINDEFFECT_LEVEL3", false, true, false);
                break;
            case 3:
                ProceedEffect("WINDEFFECT_LEVEL1", false, true, false);
                ProceedEffect("WINDEFFECT_LEVEL2", false, true, false);
                ProceedEffect("WINDEFFECT_LEVEL3", true, true, false);
                break;
        }

    }

}
