/*
 * Holds a reference to a time label; Start and Update are empty.
 */
using UnityEngine;

public class ZpGUIRaceResultMyInfo : MonoBehaviour 
{
	public UILabel Time;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
