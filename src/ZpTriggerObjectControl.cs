using UnityEngine;

/// <summary>
/// Track objects that change place each lap: every child of this object holds the places one
/// object can take as its own children, and ResetRandomObject shows one of them at random.
/// </summary>
public class ZpTriggerObjectControl : MonoBehaviour
{
	void Start()
	{
		ResetRandomObject();
	}

	public void ResetRandomObject()
	{
		foreach(Transform AGroup in transform)
		{
			if(AGroup.childCount == 0)
				continue;

			int AShow = Random.Range(0, AGroup.childCount);
			for(int i = 0; i < AGroup.childCount; ++i)
				AGroup.GetChild(i).gameObject.SetActive(i == AShow);
		}
	}
}
