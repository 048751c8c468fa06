/*
 * Keeps a light trailing the vehicle found in ZpGameGlobals.m_ScriptVL at a fixed angle. It looks
 * the vehicle up each frame until one exists, then smooths toward a point behind it.
 */
using UnityEngine;

public class ZpMobileLight : MonoBehaviour
{
	// The target we are following
	Transform					m_Target;
	public float				Horrizon;
	public float				distance			= 3.0f;
	public float				height				= 3.0f;
	public float				damping				= 5.0f;
	public float				damping2			= 5.0f;
	public float				rotationDamping		= 10.0f;	
	public float				RotationX			= 50.0f;
	public float				RotationY			= 30.0f;
	public float				RotationZ			= 0.0f;
	Transform					m_Transform;
 
 void Start()
 {
   // Start overwrites any inspector values with 50, 30 and 0, and that rotation is never changed
   // afterwards.
   RotationX = 50.0f;
   RotationY = 30.0f;
   RotationZ = 0.0f;
	 
   m_Transform = transform;
   m_Transform.eulerAngles = new Vector3 (RotationX, RotationY, RotationZ);
 }

 void Update()
 {
  if ( m_Target )
  {
    // The goal point is Horrizon to the side, height up and distance behind, in the target's
    // space; the light eases toward it at deltaTime × damping.
    Vector3 position = m_Target.TransformPoint( Horrizon, height, -distance );
    m_Transform.position = Vector3.Lerp(m_Transform.position, position, Time.deltaTime * damping);
  }
  else
  {
    if ( ZpGameGlobals.m_ScriptVL )
    {
      m_Target = ZpGameGlobals.m_ScriptVL.transform;
    }
  }
 }
}
