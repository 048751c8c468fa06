/*
 * Loads the waiting-room prefab under this object and points each direct child's anchor at this
 * scene's camera, so layout follows that camera; multi-touch is turned off at start.
 */
using UnityEngine;

public class ZpWaitingRoom_Scene : MonoBehaviour
{
    const string kNameWaitingRoom = "prefabWaitingRoom";
    
    public Camera camera_;

    void Awake()
    {
        GameObject waiting = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathPrefabs + kNameWaitingRoom);
        for (int i = 0; i < waiting.transform.childCount; i++)
        {
            UIAnchor anchor = waiting.transform.GetChild(i).GetComponent<UIAnchor>();
            if( anchor != null ) 
                anchor.uiCamera = camera_;
        }
    }

    void Start()
    {
        gameObject.GetComponentInChildren<UICamera>().allowMultiTouch = false;
    }

    void Update()
    {
        
    }
}
