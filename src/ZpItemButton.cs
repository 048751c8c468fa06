/*
 * Shows the race item held by the player on a button and reacts to picking items up. SetRaceItem
 * and SetRaceItemUpgrade map the integer value of a BMItemType to a sprite name from one of two
 * parallel arrays. They show that sprite, fire the particle emitter, post a tweet box for guard
 * items and broadcast the sprite name. The upgrade path also restarts CoroutineUpgrade, which
 * shows the upgrade sprite for the length of the animation clip. In career mode, getting an item
 * shows the item-use condition guide, and DisableIcon can hide it again.
 */
using System.Collections;
using UnityEngine;

public class ZpItemButton : MonoBehaviour
{
	//-------------------- Public 변수 --------------------
	public UISprite					m_SpriteIcon;
	public UISprite					m_SpriteUpgrade;
	public ParticleEmitter			m_EmitterUpgrade;
	public Animation				m_AnimUpgrade;

	//------------------- Private 변수 -------------------
	string[]			m_ArrayRaceItemIcon =
	{
		"nitro_level01",
		"misile_01",
		"hammer_01",
		"iceball_01",
		"turtle_01",
		"guard_01",
		"banna_01",
		"warp_01",
		"thunderbolt_01",
		"Paint_01",
		"Dragon",
		"god_shield_01",
		"MiniShield_01",
		"MagneticField_01",
	};

	/// <summary>
	/// Kept in the same order as m_ArrayRaceItemIcon, since both are indexed by the integer value
	/// of BMItemType; each holds 14 entries, so a value of 14 or more throws
	/// IndexOutOfRangeException.
	/// </summary>
	string[]			m_ArrayRaceItemIconUpgraded =
	{
		"nitro_level03",
		"misile_02",
		"hammer_02",
		"iceball_02",
		"turtle_02",
		"guard_02",
		"banna_02_03",
		"warp_02",
		"thunderbolt_02",
		"Paint_02",
		"Dragon",
		"god_shield_01",
		"MiniShield_01",
		"MagneticField_01",
	};

	/// <summary>
	/// Indexed by banana count minus one, so counts 1, 2 and 3 select entries 0, 1 and 2.
	/// </summary>
	string[]			m_ArrayRaceItemIconBanana =
	{
		"banna_02_01",
		"banna_02_02",
		"banna_02_03",
	};
	
	/// <summary>
	/// Both sprites stay hidden until an item is set.
	/// </summary>
	void Start()
	{
		m_SpriteIcon.enabled		= false;
		m_SpriteUpgrade.enabled		= false;
	}

	void OnDestroy()
	{
	}

	public void SetRaceItem(BMItemType InItemType)
	{
		string ASpriteName				= m_ArrayRaceItemIcon[(int)InItemType];
		m_SpriteIcon.enabled			= true;
		m_SpriteIcon.spriteName			= ASpriteName;
		m_SpriteIcon.MakePixelPerfect();
		m_EmitterUpgrade.Emit();

		//--- Tweet Msg
		ItemDescription(InItemType, false);

		ZpEventListener.Broadcast("EVENT_GUI_ITEM_GET_CENTER", ASpriteName);
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_ITEM_GET.ToString());
		if ( ZpCareerManager.IsCareerModeGame() ) {
			ZpSingleton<ZpCareerManager>.instance.ShowCareerModeConditionGuide(true, ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_ItemUse());
		}

	}
	
	public void SetRaceItemUpgrade(BMItemType InItemType)
	{
		string ASpriteName				= m_ArrayRaceItemIconUpgraded[(int)InItemType];
		m_SpriteIcon.enabled			= true;
		m_SpriteIcon.spriteName			= ASpriteName;
		m_SpriteIcon.MakePixelPerfect();
		m_EmitterUpgrade.Emit();
		//--- Tweet Msg
		ItemDescription(InItemType, true);

		ZpEventListener.Broadcast("EVENT_GUI_ITEM_GET_CENTER", ASpriteName);

		// Stopping by name before starting means a second upgrade within the clip length restarts
		// the effect, so an earlier run cannot hide the upgrade sprite partway through the new
		// one.
		StopCoroutine("CoroutineUpgrade");
		StartCoroutine("CoroutineUpgrade");

		if ( ZpCareerManager.IsCareerModeGame() ) {
			ZpSingleton<ZpCareerManager>.instance.ShowCareerModeConditionGuide(true, ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_ItemUse());
		}
	}
	
	IEnumerator CoroutineUpgrade()
	{
		float AAnimLength					= m_AnimUpgrade.clip.length;
		m_AnimUpgrade.Play();
		m_SpriteUpgrade.enabled				= true;
		
		yield return new WaitForSeconds(AAnimLength);
		
		m_AnimUpgrade.Stop();
		m_SpriteUpgrade.enabled				= false;
		// Puts alpha back to 1, so the next run starts opaque whatever value the animation left.
		m_SpriteUpgrade.alpha				= 1.0f;
	}
	
	public void DisableIcon()
	{
		m_EmitterUpgrade.Emit();
		m_SpriteIcon.enabled				= false;

		// The guide is hidden only while the local vehicle's GetCurrentRaceTotalNum returns 0.
		if ( ZpCareerManager.IsCareerModeGame() && ZpGameGlobals.GetVehicleLOCAL().GetCurrentRaceTotalNum() == 0 ) {
			ZpSingleton<ZpCareerManager>.instance.ShowCareerModeConditionGuide(false, ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_ItemUse());
		}
	}
	
	public void RefreshBananaIcon(int InCount)
	{
		if (InCount > 0)
		{
			m_SpriteIcon.enabled			= true;
			// For example, InCount 2 picks "banna_02_02". A count of zero or less leaves the icon
			// unchanged, and a count above 3 throws.
			m_SpriteIcon.spriteName			= m_ArrayRaceItemIconBanana[InCount - 1];
			m_SpriteIcon.MakePixelPerfect();
		}
	}

	public void ItemDescription(BMItemType InItemType, bool InUpgrade)
	{
		// Only GUARD produces a tweet box, placed at y 235. Every other item type does nothing
		// here.
		if(InItemType == BMItemType.GUARD)
		{
			if(ZpGlobals.GlobalGUI == null)
				return;

			if(InUpgrade==true)
				ZpGlobals.GlobalGUI.CreateTweetBoxPosition(ZpGlobalText.Instance.GetString("Ingame_SuperShield_Tweet"), new Vector3(0.0f, 235.0f, 0.0f));
			else
				ZpGlobals.GlobalGUI.CreateTweetBoxPosition(ZpGlobalText.Instance.GetString("Ingame_Shield_Tweet"), new Vector3(0.0f, 235.0f, 0.0f));
		}
	}
	
}
