using UnityEngine;


public class ZpScreenSaver : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Set once at Start to 100 units beyond the screen's pixel size in each direction.
		gameObject.transform.localScale = new Vector3(Screen.width+100 , Screen.height+100 , 1 );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
