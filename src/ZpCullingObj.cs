/*
 * Stores a visibility flag behind a virtual property that subclasses can override.
 */
using UnityEngine;



public class ZpCullingObj : MonoBehaviour
{
	protected	bool			m_bVisible;

	public virtual bool 	IsVisible
	{
		get { return m_bVisible; }
		set { m_bVisible = value; }
	}
}
