/*
 * Copies Unity's visibility callbacks for this renderer into m_CullingObj, which must be assigned.
 */
using UnityEngine;


[RequireComponent(typeof(MeshRenderer))]
public class ZpCullingCheck : MonoBehaviour
{
	public	ZpCullingObj	m_CullingObj;
	
	void OnBecameVisible()
	{
		m_CullingObj.IsVisible = true;
	}
	
	void OnBecameInvisible()
	{
		m_CullingObj.IsVisible = false;
	}
}
