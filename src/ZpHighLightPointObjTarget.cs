/*
 * Keeps a career-mode guide highlight marker attached to this culling object, driven by a set of
 * condition types. Conditions are accepted only when the career manager knows them, and the first
 * accepted one also subscribes to an event. Removing the last condition hides the marker.
 * AddCareerConditionForGuide can restart a coroutine that waits for the game master's state,
 * attaches a culling check, and then asks the career manager for a marker. After that, each time
 * IsVisible turns true the link is tried again, and m_bDisable blocks both linking and showing
 * while it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpHighLightPointObjTarget : ZpCullingObj
{
	/// <summary>
	/// Marker handed back by the career manager. It is null until a link succeeds and keeps its
	/// last value when later links are skipped.
	/// </summary>
	private ZpHighLightPointObj		m_highLightPointObj;
	public ZpHighLightPointObj HighLightPointObj {		get { return m_highLightPointObj; }	}
	
	/// <summary>
	/// Recomputed by SetUseHighLightPointObj before each use. It is true when at least one listed
	/// condition is showable in the current race.
	/// </summary>
	protected bool		m_bUseHighLightPointObj		= false;
	
	protected string	m_strCullingCheckObjName		= null;
	protected string	m_strPrefabName_HighLightPointObj	= null;
	public string SetPrefabName_HighLightPointObj		{	set { m_strPrefabName_HighLightPointObj = value; }	}
	
	/// <summary>
	/// Null until the first condition is accepted, so every reader checks for null. It holds no
	/// duplicates.
	/// </summary>
	private List<ConditionType>		m_conditionTypeList		= null;
	public List<ConditionType> ConditionTypeList		{	get { return m_conditionTypeList; }	}
	
	private bool		m_bDisable		= false;	// 이 값은 true 라면 활성화를 시키도록 하는 역할이 없다, 단지 방지로만 쓰인다.
	public override bool IsVisible {
		set {
			// After the base setter runs, a linking attempt follows only when m_bVisible is true.
			// Setting false does nothing more here and leaves the marker as it is.
			base.IsVisible = value;
			if (m_bVisible)
			{
				LinkHighLightPointObj();
			}
		}
	}
	
	void OnDestroy ()
	{
		if(ZpCareerManager.IsCareerModeGame())
		{
			ZpEventListener.RemoveListener( "RemoveConditionTypeInHighLightPointObj", this );
		}
	}
	public void SetDisable ( bool _bDisable, bool _bHideEndDestroy=false )
	{
		// Disabling plays the hide animation and enabling plays the show animation. The flag is
		// stored even when there is no marker yet, so it still gates a later link.
		if (m_highLightPointObj != null)	m_highLightPointObj.VisibleAnimation(!_bDisable, _bHideEndDestroy);
		m_bDisable = _bDisable;
	}
	/// <summary>
	/// Returns true when the visibility change is applied, and enabling always applies. Disabling
	/// applies only when this call removes the last condition. For example, with {A, B}, disabling
	/// A removes it but leaves one, so the call returns false; disabling B then empties the list
	/// and hides the marker.
	/// </summary>
	public virtual bool SetDisable ( ConditionType _eConditionType, bool _bDisable, bool _bHideEndDestroy=false )
	{
		if (_bDisable == true)
		{
			// Remove returns true only when the list exists and held the value, so Count is read
			// only on a non-null list.
			if (RemoveConditionTypeInHighLightPointObj(_eConditionType) && m_conditionTypeList.Count == 0)
			{
				SetDisable(_bDisable, _bHideEndDestroy);
				return true;
			}
			
			return false;
		}
		else
		{
			SetDisable(_bDisable, _bHideEndDestroy);
			return true;
		}
	}
	
	public void AddConditionType ( ConditionType _eConditionType )
	{
		// Conditions the career manager does not contain are ignored, and the list stays null if
		// none has been accepted.
		if (ZpSingleton<ZpCareerManager>.instance.IsContainCondition(_eConditionType))
		{
			if (m_conditionTypeList == null)
			{
				m_conditionTypeList = new List<ConditionType>();
				// Subscription happens only once, together with creating the list.
				ZpEventListener.AddListener("RemoveConditionTypeInHighLightPointObj", this);
			}
			
			if (!m_conditionTypeList.Contains(_eConditionType))		m_conditionTypeList.Add(_eConditionType);
		}
	}
	
	protected bool RemoveConditionTypeInHighLightPointObj ( ConditionType _eConditionType )
	{
		if (m_conditionTypeList != null)
		{
			return m_conditionTypeList.Remove(_eConditionType);
		}
		
		return false;
	}
	
	public bool IsContainConditionType ( ConditionType _eConditionType )
	{
		if (m_conditionTypeList != null)
		{
			for (int i=0; i<m_conditionTypeList.Count; ++i)
			{
				if (m_conditionTypeList[i] == _eConditionType)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// True when the two lists share at least one value. A null own list or an empty argument gives
	/// false.
	/// </summary>
	public bool IsContainConditionType ( List<ConditionType> _conditionTypeList )
	{
		if (m_conditionTypeList != null)
		{
			for (int i=0; i<m_conditionTypeList.Count; ++i)
			{
				for (int j=0; j<_conditionTypeList.Count; ++j)
				{
					if (m_conditionTypeList[i] == _conditionTypeList[j])
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	/// <summary>
	/// Returns true only when _bSet is true and at least one condition is held. In that case any
	/// earlier run of the coroutine is stopped, and a fresh run waits for the game state again.
	/// Without _bSet the condition is only recorded.
	/// </summary>
	protected virtual bool AddCareerConditionForGuide ( ConditionType _eConditionType, bool _bSet = false )
	{
		if (ZpCareerManager.IsCareerModeGame())
		{
			AddConditionType(_eConditionType);
			
			if (_bSet)
			{
				if (ConditionTypeList != null && ConditionTypeList.Count > 0)
				{
					StopCoroutine("CoroutineAddCullingCheckObj");
					StartCoroutine("CoroutineAddCullingCheckObj");
					return true;
				}
			}
		}
		
		return false;
	}
	/// <summary>
	/// Stops at the first condition the career manager reports as showable in the race. A null or
	/// empty list leaves the flag false.
	/// </summary>
	private void SetUseHighLightPointObj ()
	{
		m_bUseHighLightPointObj = false;
		
		if (null != m_conditionTypeList)
		{
			for(int i = 0; i < m_conditionTypeList.Count; i++)
			{
				m_bUseHighLightPointObj = ZpSingleton<ZpCareerManager>.instance.IsShowAbleGuideInPlayRace(m_conditionTypeList[i]);
				if (m_bUseHighLightPointObj)
				{
					break;
				}
			}
		}
	}
	/// <summary>
	/// Attaches a ZpCullingCheck whose m_CullingObj is this object. It does nothing unless the
	/// guide is showable and a child name is set.
	/// </summary>
	private void AddCullingCheckObj ()
	{
		SetUseHighLightPointObj();
		
		if (!m_bUseHighLightPointObj || string.IsNullOrEmpty(m_strCullingCheckObjName))		return;
		
		// The named child is tried first. Without it, the first MeshRenderer in this object or its
		// children takes the component, but only if that renderer is enabled; otherwise nothing is
		// attached.
		Transform findTransform = transform.FindChild(m_strCullingCheckObjName);
		if (null != findTransform)
		{
			findTransform.gameObject.AddComponent<ZpCullingCheck>().m_CullingObj = this;
		}
		else
		{
			MeshRenderer meshRenderer = GetComponentInChildren<MeshRenderer>();
			if (meshRenderer != null && meshRenderer.enabled)
			{
				meshRenderer.gameObject.AddComponent<ZpCullingCheck>().m_CullingObj = this;
			}
		}
	}
	
	public virtual ZpHighLightPointObj LinkHighLightPointObj ()
	{
		// Links only while not disabled, with the state at or below ON_GAME (the race), in career mode.
		// Otherwise the previously linked marker, possibly null, is returned.
		if (false == m_bDisable && ZpGameGlobals.m_ScriptGM.GetGameState() <= ZpGameMaster.GameState.ON_GAME && ZpCareerManager.IsCareerModeGame())
		{
			SetUseHighLightPointObj();
			
			if (m_bUseHighLightPointObj)
			{
				// The prefab name is passed as is, and it is null if
				// SetPrefabName_HighLightPointObj was never set.
				m_highLightPointObj = ZpSingleton<ZpCareerManager>.instance.LinkHighLightPointObj(this, m_strPrefabName_HighLightPointObj);
			}
		}
		return m_highLightPointObj;
	}
	
	/// <summary>
	/// Acts only when not disabled, while at least one condition is held, and when the marker's
	/// Target is this transform. Otherwise the call does nothing.
	/// </summary>
	public void EnableHighLightObj ( bool _bEnable )
	{
		if (false == m_bDisable && m_highLightPointObj != null && m_highLightPointObj.Target == this.transform && m_conditionTypeList != null && m_conditionTypeList.Count > 0)
		{
			m_highLightPointObj.VisibleAnimation(_bEnable, false);
		}
	}
	/// <summary>
	/// Does nothing outside career mode, or when no condition is held when the coroutine starts.
	/// </summary>
	IEnumerator CoroutineAddCullingCheckObj ()
	{
		if (ZpCareerManager.IsCareerModeGame() && ConditionTypeList != null && ConditionTypeList.Count > 0)
		{
			// Holding m_bDisable true keeps the IsVisible setter from linking before the game
			// reaches CAMERA_TIME.
			m_bDisable = true;
			// The manager must exist and leave NONE before the culling check is attached, then
			// reach CAMERA_TIME before linking.
			while (ZpGameGlobals.m_ScriptGM == null || (ZpGameMaster.GameState.NONE == ZpGameGlobals.m_ScriptGM.GetGameState()))
			{
				yield return null;
			}
			// Runs once the state is past NONE and before waiting for CAMERA_TIME, so the check is
			// in place before linking.
			AddCullingCheckObj();
			while (ZpGameGlobals.m_ScriptGM == null || (ZpGameGlobals.m_ScriptGM.GetGameState() < ZpGameMaster.GameState.CAMERA_TIME))		// 로비 또는 게임씬이 플레이어까지 생성이 완료된 경우에 바로 GM은 Playing 상태로 변경.
			{
				yield return null;
			}
			// Cleared just before linking, because LinkHighLightPointObj refuses to link while
			// m_bDisable is true.
			m_bDisable = false;
			LinkHighLightPointObj();
		}
	}
}
