/*
 * Shows a tooltip sprite when a MyRoom_Tab_TweetToolTip event arrives and hides it again after
 * deltaTime seconds using a coroutine. The sprite name comes from a per-type table that Initilize
 * fills. If Initilize has not run yet, the lookup yields null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGarage_GarageManager_TabToolTip : MonoBehaviour {

	public UISprite	Sprite;

	/// <summary>
	/// Seconds the tooltip stays visible after each show.
	/// </summary>
	private float		deltaTime = 5.0f;

	private Dictionary<Type,string> ToolTipPool = new Dictionary<Type,string>();

	public enum Type
	{
		BODY,
		SPOILER,
		WHEEL,
		PAINT,
		VEHICLE_DESNEY_MYROOM,
		RIO,
		VANILLA,
		TOTO,
		AVATAR_DESNEY
	};

	#region Custom.
	/// <summary>
	/// Returns null for a type that has no entry, because TryGetValue leaves the out value unset.
	/// </summary>
	private string GetToolTipString(Type type)
	{
		string Text;
		ToolTipPool.TryGetValue(type,out Text);

		return Text;
	}

	/// <summary>
	/// Hides the tooltip and fills the table. The indexer overwrites existing entries, so calling
	/// this again does not throw.
	/// </summary>
	public void Initilize()
	{

		NGUITools.SetActive(this.gameObject, false);
		ToolTipPool[Type.BODY]					= "Car_Body";
		ToolTipPool[Type.SPOILER]				= "Car_Wing";
		ToolTipPool[Type.WHEEL]					= "Car_Tier";
		ToolTipPool[Type.PAINT]					= "Car_Tier";
		ToolTipPool[Type.VEHICLE_DESNEY_MYROOM]		= "MyRoom_01";
		ToolTipPool[Type.RIO]					= "Character_Rio";
		ToolTipPool[Type.VANILLA]				= "Character_banillra";
		ToolTipPool[Type.TOTO]					= "Character_Toto";
		ToolTipPool[Type.AVATAR_DESNEY]			= "Character_D";
	}


	private IEnumerator  OnWaitCloseCount_MyRoom()
	{
	
		this.StopCoroutine("OnWaitCloseCount_MyRoom");
		yield return new WaitForSeconds(deltaTime);
		NGUITools.SetActive(this.gameObject, false);
	}
	#endregion

	#region SendMessage
	/// <summary>
	/// Myrooms the tab tweet tool tip.
	/// </summary>
	/// <param name="type">Type.</param>
	public void MyRoom_Tab_TweetToolTip(Type type)
	{
		// View Tweet Box.
		NGUITools.SetActive(this.gameObject, true);

		Sprite.spriteName = GetToolTipString(type);

		// Started by name, so it can be stopped by name with StopCoroutine.
		this.StartCoroutine("OnWaitCloseCount_MyRoom");
	}
	#endregion

	#region Unity Event Function
	void Awake () {
		ZpEventListener.AddListener("MyRoom_Tab_TweetToolTip", this);
	}
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion
}
