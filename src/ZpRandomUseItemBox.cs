/*
 * Empty MonoBehaviour: its Start and Update hooks do nothing when run.
 */
using UnityEngine;

public class ZpRandomUseItemBox : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
