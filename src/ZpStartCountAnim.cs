using UnityEngine;

[AddComponentMenu("Scripts/StartCountAnim")]
public class ZpStartCountAnim : MonoBehaviour
{
	public GameObject m_CountObject;
	public string m_CountAnimation;

	void Start()
	{
		// Receives the "OnStartCount" broadcast. The listener is removed in OnDestroy, so a
		// destroyed object is not called.
		ZpEventListener.AddListener("OnStartCount", this);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	void OnStartCount()
	{
		// Check animation component in this.gameobject or target obj(m_CountObject).
		GameObject obj = this.gameObject;
		if(m_CountObject != null)
		{
			obj = m_CountObject;
		}

		// Animations on the object and all its children react.
		Animation[] anims = obj.GetComponentsInChildren<Animation>();
		if(anims != null && anims.Length>0)
		{
			foreach(Animation anim in anims)
			{
				// Check animation name field is empty or not.
				if(string.IsNullOrEmpty(m_CountAnimation))
				{
					anim.Stop();
				}
				else
				{
					// Check animation clip is contained.
					if(anim.GetClip(m_CountAnimation) != null)
					{
						// A fade time of 0 switches at once and stops the other clips on that
						// Animation.
						anim.CrossFade(m_CountAnimation,0);
					}
				}
			}
		}
	}
}
