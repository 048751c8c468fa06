/*
 * Decides in Awake whether this menu object survives. As written, the final assignment leaves the
 * flag false, so the object is deactivated and destroyed at once. CheatBtn loads the cheat popup
 * prefab and keeps its ZpCheatWindow component.
 */
using UnityEngine;

public class ZpCheatMenu : MonoBehaviour {

    private ZpCheatWindow mCheatWondow;

    void Awake()
    {
        bool isDisableMode = false;

        if (ZpGlobals.Network.m_ConnectionInfo_Login.m_Address.Equals("192.168.0.111"))
        {
            isDisableMode = true;
        }
        else if(ZpGlobals.Network.m_ConnectionInfo_Login.m_Address.Equals("192.168.0.185"))
        {
            isDisableMode = true;
        }
        else
            isDisableMode = false;

        isDisableMode = false;
        gameObject.SetActive(isDisableMode);
        // Destroying the object inside its own Awake means Start and Update never run.
        if(!isDisableMode)
            DestroyImmediate(gameObject);
    }	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    void CheatBtn()
    {
        GameObject popupObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs+"prefabCheat");
        mCheatWondow = popupObj.GetComponent<ZpCheatWindow>();
    }
}
