/*
 * Fills the points and silver panel of the race result screen and reveals its bonus badges. Awake
 * sets the localized captions, zeroes the value labels, hides all four bonus sprites and picks the
 * VIP badge sprite from the player's VIP grade. The Show methods then pop the badges in with short
 * scale tweens. Each VIP variant checks whether its normal bonus badge is already shown, so the
 * normal one should be called first when both apply.
 */
using UnityEngine;

public class ZpGUIRaceResultDetailPoint : MonoBehaviour
{

	// common
	public UILabel LabelPoint;
	public UILabel LabelPointBonus;

	public GameObject LabelLeagueObject;
	public UILabel LabelLeagueCT;
	public UILabel LabelLeaguePoint;
	public UILabel LabelLeaguePointBonus;
	public UILabel LabelLeagueString;

	public UILabel LabelSilver;
	public UILabel LabelSilverBonus;

	public UILabel Point;
	public UILabel PointBonus;
	public UISprite SpritePointVIPBonus;

	public UILabel Silver;
	public UILabel SilverBonus;
	public UISprite SpriteSilverVIPBonus;

	public UISprite SpritePointBonus;
	public UISprite SpriteSilverBonus;

	public Animation AnimPointBonus;
	public Animation AnimSilverBonus;

	public Animation AnimQuickModePointLocking;
	public Animation AnimQuickModePointBonusLocking;
	public Animation AnimQuickModeExpLocking;

	void Awake()
	{
		LabelPoint.text = ZpGlobalText.Instance.GetString("RaceResultPoint");
		LabelPointBonus.text = ZpGlobalText.Instance.GetString("RaceResultPointBonus");

		LabelSilver.text = ZpGlobalText.Instance.GetString("RaceResultSilver");
		LabelSilverBonus.text = ZpGlobalText.Instance.GetString("RaceResultSilverBonus");
		
		LabelLeagueString.text = ZpGlobalText.Instance.GetString("League_Main2_Point");

		Point.text = "0";
		PointBonus.text = "0";
		LabelLeagueCT.text = "브론즈";
		LabelLeaguePoint.text = "0";
		LabelLeaguePointBonus.text = "(0)";

		Silver.text = "0";
		SilverBonus.text = "0";

		SpritePointBonus.enabled = false;
		SpriteSilverBonus.enabled = false;

		SpritePointVIPBonus.enabled = false;
		SpriteSilverVIPBonus.enabled = false;

		// The VIP grade is cast to eVIPRewardIconName and its name becomes the sprite name, e.g.
		// grade 3 gives icon_vip_Gold; with no player manager both VIP sprites keep their
		// inspector sprite.
		if( ZpGlobals.PlayerM )
		{
			SpritePointVIPBonus.spriteName = ((eVIPRewardIconName)ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade).ToString();
			SpriteSilverVIPBonus.spriteName = SpritePointVIPBonus.spriteName;
		}
	}

	/// <summary>
	/// Member order matters: each position equals the VIP grade cast to it, from NONE at 0 to
	/// icon_vip_Diamond at 5.
	/// </summary>
	enum eVIPRewardIconName
	{
		NONE,
		icon_vip_Brass,
		icon_vip_Silver,
		icon_vip_Gold,
		icon_vip_Platinum,
		icon_vip_Diamond,
		END,
	}
	
	public void ShowPointBonus()
	{
		SpritePointBonus.enabled = true;
		
		Vector3 OrignalScale = SpritePointBonus.transform.localScale;
		TweenScale Scale = TweenScale.Begin(SpritePointBonus.gameObject, 0.2f, OrignalScale);
		// Y starts at 1 and tweens back to the scale read above over 0.2 s.
		Scale.from = new Vector3(OrignalScale.x, 1, OrignalScale.z);
	}
	
	public void ShowVIPPointBonus()
	{
		SpritePointVIPBonus.enabled = true;
		
		// The scale must be read before Y is squashed to 0.1, or the tween target would be the
		// squashed size.
		Vector3 OrignalScale = SpritePointVIPBonus.transform.localScale;
		SpritePointVIPBonus.transform.localScale = new Vector3(OrignalScale.x, 0.1f, OrignalScale.z);
		TweenScale Scale = TweenScale.Begin(SpritePointVIPBonus.gameObject, 0.2f, OrignalScale);
		
		// Without a normal bonus, the VIP badge moves to the normal badge's X so no gap is left.
		// With one, it waits 0.2 s, the length of the normal badge's tween, before popping in.
		if (!SpritePointBonus.enabled)
		{
			Vector3 Position = SpritePointVIPBonus.transform.localPosition;
			Position.x = SpritePointBonus.transform.localPosition.x;
			SpritePointVIPBonus.transform.localPosition = Position;
		}
		else
		{
			Scale.delay = 0.2f;
		}
	}
	
	public void ShowSliverBonus()
	{
		SpriteSilverBonus.enabled = true;
		
		Vector3 OrignalScale = SpriteSilverBonus.transform.localScale;
		TweenScale Scale = TweenScale.Begin(SpriteSilverBonus.gameObject, 0.2f, OrignalScale);
		Scale.from = new Vector3(OrignalScale.x, 1, OrignalScale.z);
	}
	
	public void ShowVIPSliverBonus()
	{
		SpriteSilverVIPBonus.enabled = true;
		
		Vector3 OrignalScale = SpriteSilverVIPBonus.transform.localScale;
		SpriteSilverVIPBonus.transform.localScale = new Vector3(OrignalScale.x, 0.1f, OrignalScale.z);
		TweenScale Scale = TweenScale.Begin(SpriteSilverVIPBonus.gameObject, 0.2f, OrignalScale);
		
		// Same placement and delay rule as ShowVIPPointBonus, applied to the silver badges.
		if (!SpriteSilverBonus.enabled)
		{
			Vector3 Position = SpriteSilverVIPBonus.transform.localPosition;
			Position.x = SpriteSilverBonus.transform.localPosition.x;
			SpriteSilverVIPBonus.transform.localPosition = Position;
		}
		else
		{
			Scale.delay = 0.2f;
		}
	}
}
