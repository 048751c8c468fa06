using UnityEngine;

/// <summary>
/// Frame-sequence animation that effect prefabs carry (the paint screen, vehicle effects). Play
/// and Stop switch it on and off; its frames are art that the prefab holds.
/// </summary>
public class ZpSerialAnimation : MonoBehaviour
{
	public void Play()
	{
		enabled = true;
	}

	public void Stop()
	{
		enabled = false;
	}
}
