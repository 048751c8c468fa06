using UnityEngine;
using System.Collections;

public class ZpGarage_Stand : MonoBehaviour
{

	public GameObject m_Garage_Stand;
	public GameObject m_Info_Stand;

	// Use this for initialization
	IEnumerator Start ()
	{
		// Both stands are activated only after the first frame has finished rendering.
		yield return new WaitForEndOfFrame();
		
		NGUITools.SetActive(m_Garage_Stand, true);
		NGUITools.SetActive(m_Info_Stand, true);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
