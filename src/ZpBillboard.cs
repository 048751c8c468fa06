/*
 * Each frame, also in the editor, aligns this object with the main camera's rotation, so it faces
 * the camera.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("BM-Script/ZpBillboard")]
public class ZpBillboard : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		if( Camera.main )
		{
			Quaternion cq = Camera.main.transform.rotation;
			transform.LookAt( transform.position + cq * Vector3.back, cq * Vector3.up ); 
		}
	}
}
