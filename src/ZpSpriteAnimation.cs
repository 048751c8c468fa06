using UnityEngine;

/// <summary>
/// Plays a list of sprite names on the UISprite of this object. framerates[i] is how long, in
/// seconds, sprite i stays; a missing entry uses the first one. Without loop the last sprite stays.
/// </summary>
public class ZpSpriteAnimation : MonoBehaviour
{
	public string[] sprites;
	public float[] framerates;
	public bool loop = true;

	private UISprite m_sprite;
	private int m_nIndex;
	private float m_fTime;

	void Start()
	{
		m_sprite = GetComponent<UISprite>();
		Reset();
	}

	/// <summary>
	/// Starts again from the first sprite.
	/// </summary>
	public void Reset()
	{
		m_nIndex = 0;
		m_fTime = 0f;
		ApplySprite();
	}

	void Update()
	{
		if (sprites == null || sprites.Length == 0 || framerates == null || framerates.Length == 0)
			return;

		m_fTime += Time.deltaTime;
		float fFrameTime = (m_nIndex < framerates.Length) ? framerates[m_nIndex] : framerates[0];
		if (m_fTime < fFrameTime)
			return;

		m_fTime -= fFrameTime;
		if (m_nIndex + 1 < sprites.Length)
			++m_nIndex;
		else if (loop)
			m_nIndex = 0;
		else
			return;

		ApplySprite();
	}

	void ApplySprite()
	{
		if (m_sprite != null && sprites != null && m_nIndex < sprites.Length)
			m_sprite.spriteName = sprites[m_nIndex];
	}
}
