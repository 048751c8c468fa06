using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//! 차량 튜닝 된 부품 연출용 애니메이션.
public class ZpVehiclePartsAnimation : MonoBehaviour
{
	/// <summary>
	/// Each follow-up crossfade starts this long before the current clip ends, so the fade finishes
	/// as the clip does.
	/// </summary>
	private const float m_ConstDefaultFadeTime						= 0.1f;
	
	// Inspector에서 설정이 가능하도록 public으로 선언.
	public string m_AnimNameIdle									= "idle";
	public string m_AnimNameStart									= "transition";
	public string m_AnimNameActive									= "transition_idle";
	public string m_AnimNameEnd										= "transition_end";
	
	// Start 연출을 실행할 상황들.
	public List<ZpVehicleEvent.Type>	m_ListConditionStart		= new List<ZpVehicleEvent.Type>()
	{
		ZpVehicleEvent.Type.BOOST_ON,
		ZpVehicleEvent.Type.BOOST_REMOTE_ON,
	};
	
	// End 연출을 실행할 상황들.
	public List<ZpVehicleEvent.Type>	m_ListConditionEnd			= new List<ZpVehicleEvent.Type>()
	{
		ZpVehicleEvent.Type.BOOST_OFF,
		ZpVehicleEvent.Type.BOOST_REMOTE_OFF,
	};
	
	// 애니메이션 컴포넌트.
	private Animation				m_Animation						= null;
	
	// 차량 베이스 스크립트.
	private ZpVehicleBase			m_VehicleBase					= null;
	
	////////////////////////////////////////////////////////////
	
	//! Start.
	private void Start()
	{
		m_Animation = GetComponent<Animation>();
		
		ZpNotificationCenter.instance.AddObserver(this, OnVehicleNoti, "VEHICLE_NOTIFICATION");
		
		//! Find parent's ZpVehicleBase component.
		Transform TRParent = transform;
		
		// Searches this object first, then each parent up to the root. If none has ZpVehicleBase,
		// the field stays null and every notification is ignored.
		while(TRParent)
		{
			m_VehicleBase = TRParent.GetComponent<ZpVehicleBase>();
			
			if(m_VehicleBase)
			{
				break;
			}
			else
			{
				TRParent = TRParent.parent;
			}
		}
		
		// Play idle motion.
		if(m_Animation)
		{
			m_Animation.Play(m_AnimNameIdle);
		}
	}
	
	//! Destroy.
	private void OnDestroy()
	{
		ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
	}
	
	//! Crossfade animation.
	private void CrossFade(string InAnimName, float InTime = m_ConstDefaultFadeTime)
	{
		// A missing clip is skipped, and a clip that is already playing is not restarted by a
		// repeated event.
		if(m_Animation.GetClip(InAnimName))
		{
			if(m_Animation.IsPlaying(InAnimName) == false)
			{
				m_Animation.CrossFade(InAnimName, InTime);
			}
		}
	}
	
	//! Coroutine of start animation.
	private IEnumerator CoroutineStart()
	{
		float ALength = 0.0f;
		
		CrossFade(m_AnimNameStart, m_ConstDefaultFadeTime);
		
		// A missing start clip leaves the length at 0, so the wait is negative and the active clip
		// follows almost at once.
		AnimationClip AClip = m_Animation.GetClip(m_AnimNameStart);
		
		if(AClip)
		{
			ALength = AClip.length;
		}
		
		// Wait.
		yield return new WaitForSeconds(ALength - m_ConstDefaultFadeTime);
		
		CrossFade(m_AnimNameActive, m_ConstDefaultFadeTime);
	}
	
	//! Coroutine of end animation.
	private IEnumerator CoroutineEnd()
	{
		float ALength = 0.0f;
		
		CrossFade(m_AnimNameEnd, m_ConstDefaultFadeTime);
		
		AnimationClip AClip = m_Animation.GetClip(m_AnimNameEnd);
		
		if(AClip)
		{
			ALength = AClip.length;
		}
		
		// Wait.
		yield return new WaitForSeconds(ALength - m_ConstDefaultFadeTime);
		
		CrossFade(m_AnimNameIdle, m_ConstDefaultFadeTime);
	}
	
	//! 차량 알림 메세지 수신 처리.
	public void OnVehicleNoti(object InObject)
	{
		//! 애니메이션을 재생할 수 있는 오브젝트가 없으면 무시.
		if(m_VehicleBase == false)
		{
			return;
		}
		
		//! 애니메이션 컴포넌트가 없으면 무시.
		if(m_Animation == false)
		{
			return;
		}
		
		//! 수신된 알림 메세지.
		ZpVehicleNotify ANoti = InObject as ZpVehicleNotify;
		
		//! 알림 오브젝트가 차량이 아니면 무시.
		if(ANoti.m_GameObject != m_VehicleBase.m_GameObj)
		{
			return;
		}
		
		if(m_ListConditionStart.Contains(ANoti.m_Event.m_Type))
		{
			// The coroutines are started by name so that these string-based stops can halt them.
			// Stopping both first keeps an older sequence from crossfading over the new one.
			StopCoroutine("CoroutineStart");
			StopCoroutine("CoroutineEnd");
			
			StartCoroutine("CoroutineStart");
		}
		
		// This list is checked after the start list, so an event type listed in both ends up
		// playing the end sequence.
		if(m_ListConditionEnd.Contains(ANoti.m_Event.m_Type))
		{
			StopCoroutine("CoroutineStart");
			StopCoroutine("CoroutineEnd");
			
			StartCoroutine("CoroutineEnd");
		}
	}
}
