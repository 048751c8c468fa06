/*
 * Displays a racer's equipment and vehicle stats, either the local player's or another user's.
 * Initialize activates the object and calls SetUserEquipStatInfo. That method fills each
 * ZpLobby_ProfileEquipment slot and the speed, acceleration and turbo numbers, reading the
 * player's own data when given no info and the given SocialEquipInfo otherwise. With m_bPopup set,
 * the object acts as a standalone popup: Awake and OnEnable run the base dialog setup and the
 * close button appears. Showing another user's info in this mode also sets a rank message and
 * starts coroutines that reveal the slots and stat numbers one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRo;

public class ZpWaitingRoom_UserInfo : ZpPopupDialogBase
{
	public UILabel m_LabelDesc;
	public ZpLobby_ProfileEquipment[] m_EquipItems;
	
	public UILabel m_LabelSpeed;
	public UILabel m_LabelSpeedNum;
	public UILabel m_LabelAccel;
	public UILabel m_LabelAccelNum;
	public UILabel m_LabelTurbo;
	public UILabel m_LabelTurboNum;
	
	public UILabel m_LabelChar;
	public UILabel m_LabelSoiler;
	public UILabel m_LabelWheel;
	public UILabel m_LabelBody;
	
	public GameObject m_CloseBtn;
	
	//! 타임어택 레벨에서 폴라로이드가 아니라 그냥 팝업창으로 나오기 때문에 팝업으로 띄우는데 체크하기 위한 변수 하나 추가.
	public bool m_bPopup = false;
	
	void Awake()
	{
		// The position at Awake becomes the show position.
		m_ShowPos = transform.localPosition;
		
		if( m_bPopup )
		{
			// A bool argument cannot bind to this class's Initialize, so this runs the base
			// dialog's overload, and only in popup mode.
			Initialize( true );
		}	
		
		if( m_CloseBtn != null && m_bPopup )
		{
			NGUITools.SetActive( m_CloseBtn, true );
		}
			
		SetLabel();
	}
	
	void OnEnable()
	{
		// Outside popup mode the base dialog's OnEnable is skipped.
		if( m_bPopup )
		{
			base.OnEnable();
		}
	}
	
	//! 텍스트 설정
	public void SetLabel()
	{
		// Each label is optional, and null ones are skipped.
		if( m_LabelTitle != null )
		{
			m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("TimeAttack_RankerPartsInfo_Title");
		}
		
		if( m_LabelSpeed != null )
		{
			m_LabelSpeed.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("MaxSpeed");
		}
		
		if( m_LabelAccel != null )
		{
			m_LabelAccel.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Accel");
		}
		
		if( m_LabelTurbo != null )
		{
			m_LabelTurbo.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Turbo");
		}
		
		if( m_LabelChar != null )
		{
			m_LabelChar.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("txtCharacter");
		}
		
		if( m_LabelSoiler != null )
		{
			m_LabelSoiler.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("txtSoiler");
		}
		
		if( m_LabelWheel != null )
		{
			m_LabelWheel.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("txtWheel");
		}
		
		if( m_LabelBody != null )
		{
			m_LabelBody.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("txtBody");
		}
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name='_EquiInfo'>
	/// 장비 정보. null시 => 나만의 메뉴 정보
	/// </param>
	public void Initialize( ZpPlayerManager.SocialEquipInfo _EquiInfo = null, int nRank = 0 )
	{
		NGUITools.SetActive( base.gameObject, true );
	
		SetUserEquipStatInfo( _EquiInfo );
		
		//! 타임어택의 1-3등 정보보기일 경우:
		if( m_bPopup && _EquiInfo != null )
		{
			// nRank 0 selects the my-best-record title; any other rank fills the ranker message
			// with the rank clamped to 1..3, so 5 is shown as 3.
			if( m_LabelDesc != null )
			{
				m_LabelDesc.text = 
					nRank == 0 ? 
					ZpGlobals.s_ScriptCSVGlobalText.GetString( "TimeAttack_MyBestRecord_Title" ) :
					string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString( "TimeAttack_RankerPartsInfo_Message" ), Mathf.Clamp( nRank, 1, 3 ) );
			}
			
			//! 아이템들
			StartCoroutine( "CoroutineShowEquipItems" );
			
			//! 스텟
			StartCoroutine( "CoroutineShowStats", m_LabelSpeedNum.transform.localScale );
		}
	}
	
	public void HideInfo()
	{
		NGUITools.SetActive( base.gameObject, false );
	}
	
	/// <summary>
	/// 장비 및 스텟 설정한다
	/// </summary>
	/// <param name='_EquiInfo'>
	/// null시 자신의 장비
	/// </param>
	public void SetUserEquipStatInfo( ZpPlayerManager.SocialEquipInfo _EquiInfo = null )
	{
		// With no info, slot i shows the player's own item of EquipmentType i, and the stats come
		// from the player's own vehicle.
		if( _EquiInfo == null )
		{
			for( int i = 0; i < m_EquipItems.Length; ++i )
			{
				m_EquipItems[i].SetMyEquipInfo( (ZpLobby_ProfileEquipment.EquipmentType)i );
			}
			
			//! 내 차량 스텟 정보
			if( m_LabelSpeedNum != null && m_LabelAccelNum != null && m_LabelTurboNum != null )
			{
				tagVehicleStatusForUI vehicleStat = ZpItemUtil.GetMyVehicleStatus();
				m_LabelSpeedNum.text = ZpUIHelper.GetValueToCommaNumber( vehicleStat.maxSpeed );
				m_LabelAccelNum.text = ZpUIHelper.GetValueToCommaNumber( vehicleStat.accel );
				m_LabelTurboNum.text = ZpUIHelper.GetValueToCommaNumber( vehicleStat.turbo );
			}
		}
		else
		{
			//! 배열화
			int[] unIDs = {	_EquiInfo.m_CharacterID, 	_EquiInfo.m_CarBodyItemID, 	_EquiInfo.m_CarSpoilerItemID, 	_EquiInfo.m_CarWheelItemID };
			// Order is character, body, spoiler, wheel, matching unIDs; slot i reads entry i of
			// both arrays.
			int[] levels = {	_EquiInfo.m_CharacterSkillLevel, _EquiInfo.m_CarBodyLevel, _EquiInfo.m_CarSpoilerLevel, _EquiInfo.m_CarWheelLevel };
			int unID = 0;
			int level = 0;
			int enchant = 0;
			
			for( int i = 0; i < m_EquipItems.Length; ++i )
			{
				// Slots past the four entries get ID -1 and level 0; the enchant value passed
				// along is the level itself.
				if( i < unIDs.Length && i < levels.Length )
				{
					unID = unIDs[i];
					level = levels[i];
					enchant = levels[i];
				}
				else
				{
					unID = -1;
					level = 0;
				}
				m_EquipItems[i].SetOtherUserEquipInfo( (ZpLobby_ProfileEquipment.EquipmentType)i, unID, level, enchant );
			}
			
			//! 상대차량 스텟 정보
			if( m_LabelSpeedNum != null && m_LabelAccelNum != null && m_LabelTurboNum != null )
			{
				int nIDIDX = 1;//! 캐릭터는 스텟링이 아니므로 넘어간다.
				tagVehicleStatusForUI vehicleStat = new tagVehicleStatusForUI();
				// Starting at index 1 skips the character. With four slots nIDIDX runs 1..4 and
				// index 4 fails the bounds check, so body, spoiler and wheel each pass the same
				// vehicleStat by ref.
				for( int i = 0; i < m_EquipItems.Length; ++i, ++nIDIDX )
				{
					if( nIDIDX < unIDs.Length && nIDIDX < levels.Length )
					{
						ZpItemUtil.GetVehicleStatForUI( unIDs[nIDIDX], levels[nIDIDX], ref vehicleStat );
					}
				}

				m_LabelSpeedNum.text = ZpUIHelper.GetValueToCommaNumber( vehicleStat.maxSpeed );
				m_LabelAccelNum.text = ZpUIHelper.GetValueToCommaNumber( vehicleStat.accel );
				m_LabelTurboNum.text = ZpUIHelper.GetValueToCommaNumber( vehicleStat.turbo );
			}
		}
	}
	
	private IEnumerator CoroutineShowEquipItems()
	{
		for( int i = 0; i < m_EquipItems.Length; ++i )
		{
			// Every slot starts collapsed before the staggered reveal.
			m_EquipItems[i].transform.localScale = Vector3.zero;
		}
		
		yield return new WaitForSeconds( 0.1f );
		
		Vector3 vTo = new Vector3( 1.0f, 1.0f, 1.0f );
		
		for( int i = 0; i < m_EquipItems.Length; ++i )
		{
			// Only active slots are revealed, 0.05s apart, each growing from zero to full size
			// over 0.3s through its own TweenScale when it has one.
			if( m_EquipItems[i].gameObject.activeInHierarchy )
			{
				TweenScale ATween = m_EquipItems[i].gameObject.GetComponent<TweenScale>();
				if( ATween )
				{
					ATween.enabled = true;
					ATween.to = vTo;
					ATween.from = Vector3.zero;
					ATween.duration = 0.3f;
					ATween.method = UITweener.Method.EaseIn;
				}
				
				yield return new WaitForSeconds( 0.05f );
			}
		}
	}
	
	/// <summary>
	/// 대기실 프로필 스텟 보이기
	/// </summary>
	/// <returns>
	/// The show stats.
	/// </returns>
	private IEnumerator CoroutineShowStats( Vector3 _vOriScale )
	{
		// All three number labels must exist, or nothing animates. The scale read from the speed
		// label when the coroutine started is the target for all three.
		if( m_LabelSpeedNum != null && m_LabelAccelNum != null && m_LabelTurboNum != null )
		{
			m_LabelSpeedNum.enabled = false;
			m_LabelAccelNum.enabled = false;
			m_LabelTurboNum.enabled = false;
			
			yield return new WaitForSeconds( 0.1f );
			
			m_LabelSpeedNum.enabled = true;
			// Setting from to zero after Begin makes each number grow out of nothing to the
			// original scale.
			TweenScale ATween = TweenScale.Begin( m_LabelSpeedNum.gameObject, 0.2f, _vOriScale );
			ATween.from = Vector3.zero;
			ATween.method = UITweener.Method.EaseIn;
			
			yield return new WaitForSeconds( 0.1f );
			
			m_LabelAccelNum.enabled = true;
			ATween = TweenScale.Begin( m_LabelAccelNum.gameObject, 0.2f, _vOriScale );
			ATween.from = Vector3.zero;
			ATween.method = UITweener.Method.EaseIn;
			
			yield return new WaitForSeconds( 0.1f );
			
			m_LabelTurboNum.enabled = true;
			ATween = TweenScale.Begin( m_LabelTurboNum.gameObject, 0.2f, _vOriScale );
			ATween.from = Vector3.zero;
			ATween.method = UITweener.Method.EaseIn;
		}
	}
}
