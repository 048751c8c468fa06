using UnityEngine;

/// <summary>
/// Holds an FPS object reference. Start does nothing.
/// </summary>
public class ZpSetCamera : MonoBehaviour
{
	public GameObject	FPS;

	// Use this for initialization
	void Start()
	{
	}
}
