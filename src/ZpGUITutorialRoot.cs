/*
 * Loads the @GUITutorial prefab from Resources under this object only in TUTORIAL mode, resets its
 * local position, rotation and scale, and points every UIAnchor below this object at the parent's
 * camera.
 */
using UnityEngine;

public class ZpGUITutorialRoot : MonoBehaviour
{
	// Start()
	void Start()
	{
		if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.GetGameMode() == SolleNixMode.TUTORIAL)
		{
			GameObject APrefab      = Resources.Load("@GUITutorial") as GameObject;
			GameObject AInstantiate = Instantiate(APrefab) as GameObject;
			
			AInstantiate.transform.parent             = transform;
			AInstantiate.transform.localPosition      = Vector3.zero;
			AInstantiate.transform.localRotation      = Quaternion.identity;
			AInstantiate.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			UIAnchor[] ArrayGUIAnchor = gameObject.GetComponentsInChildren<UIAnchor>();
			foreach(UIAnchor _AGUIAnchor in ArrayGUIAnchor)
			{
				_AGUIAnchor.uiCamera = transform.parent.camera;
			}
		}
	}
}
