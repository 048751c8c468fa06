/*
 * Destroys its own GameObject m_DelayTime seconds after Start. It uses a coroutine started by
 * name, so the delay is read once, when the component starts.
 */
using UnityEngine;
using System.Collections;

//================================================================
public class ZpDelayedDestroy : MonoBehaviour {

    public float m_DelayTime = 5.0f;
	
    //----------------------------------------------------------------
	void Start () {
        StartCoroutine("CoroutineDestroy", m_DelayTime);
	}

    //----------------------------------------------------------------
    IEnumerator CoroutineDestroy(float InTime)
    {
        yield return new WaitForSeconds(InTime);
		Destroy(gameObject);
    }

}
