using UnityEngine;

public class ZpWaitingRoom_PlayerSlotWaitingTire : MonoBehaviour 
{
	bool m_bShow = false;
	
	public UISprite SpriteTire;
	
	public void Show(bool _bShow)
	{ 
		NGUITools.SetActive(this.gameObject, _bShow);
		m_bShow = _bShow;
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bShow)
		{
			// Turns 4 degrees per frame while shown, so spin speed follows the frame rate.
			SpriteTire.transform.Rotate(0f, 0f, -4f);
		}
	}
}
