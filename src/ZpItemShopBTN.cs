/*
 * An attachable component whose Start and Update bodies are both empty.
 */
using UnityEngine;

public class ZpItemShopBTN : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	    
	}
}
