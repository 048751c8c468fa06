using UnityEngine;

///<summary>
///ContentsUIinfo base.
///Just value
///</summary>
public class ContentsUIinfo
{	
	/// <summary>
	/// Position defaults to (1,1,1) and scale to zero until assigned.
	/// </summary>
	public Vector3 m_vPosInGrid 				= Vector3.one;
	public Vector3 m_vUIscale 					= Vector3.zero;

	// Initializes a new instance of the <see cref="ContentsUIinfo"/> class.
	public ContentsUIinfo()
	{

	}
}
