/*
 * Placeholder component: Start and OnDestroy are empty, so it does nothing.
 */
using UnityEngine;

public class ZpGUITeamWin : MonoBehaviour
{
	void Start()
	{

	}

	void OnDestroy()
	{

	}
};
