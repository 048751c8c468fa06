/*
 * Shows a full-screen overlay for the local vehicle's hammer-crash event. Notifications from other
 * vehicles are ignored. A repeated event restarts the timer, and the overlay is hidden once
 * m_HammerEffectFadeTime seconds of real time have passed.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("BM-Script/ZpCameraEffect")]
public class ZpCameraEffect : MonoBehaviour
{
  public GameObject m_HammerCrashScreen;
  public float      m_HammerEffectFadeTime = 5f;

	// Use this for initialization
	void Awake()
	{
		ZpNotificationCenter.instance.AddObserver( this, OnVehicleNoti, "VEHICLE_NOTIFICATION" );
	}
  
  public void OnVehicleNoti( object n )
  {
    ZpVehicleNotify notification = n as ZpVehicleNotify;
    // Only notifications whose object is the local vehicle are processed.
    if ( notification.m_GameObject == ZpGameGlobals.GetVehicleLOCAL_OBJECT() )
    {
      ProcessVehicleEvent( notification.m_Event );
    }
  }


  void OnDestroy()
  {
    ZpNotificationCenter.instance.RemoveObserver( this, "VEHICLE_NOTIFICATION" );
  }

  void ProcessVehicleEvent( ZpVehicleEvent InEvent )
  {
    ZpVehicleEvent.Type eventType = InEvent.m_Type;

    switch( eventType )
    {
      case ZpVehicleEvent.Type.ITEM_HAMMER_CAMERA_CRASH:
        {
          StopCoroutine( "HammerCrash" );
          StartCoroutine( "HammerCrash" );
        }
        break;
    }
  }

  public void StopHammerCrash()
  {
    m_HammerCrashScreen.renderer.enabled        = false;
  }

  IEnumerator HammerCrash()
  {
    // Elapsed time is measured with realtimeSinceStartup and checked about every 0.1 s, so the
    // overlay can stay up to one check past the fade time.
    float StartTime   = Time.realtimeSinceStartup;
    m_HammerCrashScreen.renderer.enabled        = true;    
    while( true )
    {
      float ElapsedTime = Time.realtimeSinceStartup - StartTime;
      if( ElapsedTime > m_HammerEffectFadeTime )
      {
        break;
      }
      yield return new WaitForSeconds( 0.1f );
    }
    m_HammerCrashScreen.renderer.enabled        = false;
  }
}
