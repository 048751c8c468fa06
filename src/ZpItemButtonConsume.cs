/*
 * Smaller variant of the item button that shows an "S_" sprite for the item being consumed.
 * SetRaceItem picks the normal or upgraded sprite by the integer value of BMItemType and plays
 * this object's animation. DisableIcon fires the emitter and hides the icon. RefreshBananaIcon
 * picks a banana sprite by count.
 */
using System.Collections;
using UnityEngine;

public class ZpItemButtonConsume : MonoBehaviour
{
	//-------------------- Public 변수 --------------------
	public UISprite					m_SpriteIcon;
	public ParticleEmitter			m_EmitterEffect;
	
	//------------------- Private 변수 -------------------
	string[]			m_ArrayRaceItemIcon =
	{
		"S_nitro_level01",
		"S_misile_01",
		"S_hammer_01",
		"S_iceball_01",
		"S_turtle_01",
		"S_guard_01",
		"S_banna_02_01",
		"S_warp_01",
		"S_thunderbolt_01",
		"S_Paint_01",
		"S_Dragon",
		"S_god_shield",
	};
	
	/// <summary>
	/// Parallel to m_ArrayRaceItemIcon, with 12 entries in each, so an item value above 11 throws.
	/// </summary>
	string[]			m_ArrayRaceItemIconUpgraded =
	{
		"S_nitro_level03",
		"S_misile_02",
		"S_hammer_02",
		"S_iceball_02",
		"S_turtle_02",
		"S_guard_02",
		"S_banna_02_03",
		"S_warp_02",
		"S_thunderbolt_02",
		"S_Paint_02",
		"S_Dragon",
		"S_god_shield",
	};
	
	string[]			m_ArrayRaceItemIconBanana =
	{
		"S_banna_02_01",
		"S_banna_02_02",
		"S_banna_02_03",
	};


	/// <summary>
	/// The icon is hidden from Awake until SetRaceItem is called.
	/// </summary>
	void Awake()
	{
		m_SpriteIcon.enabled				= false;
	}
	
	void OnDestroy()
	{
	}

	public void SetRaceItem(BMItemType InItemType, bool IsUpgraded)
	{
		// BMItemType.END leaves the icon and animation untouched.
		if (InItemType != BMItemType.END)
		{
			m_SpriteIcon.enabled			= true;
			m_SpriteIcon.spriteName			= IsUpgraded ? m_ArrayRaceItemIconUpgraded[(int)InItemType] : m_ArrayRaceItemIcon[(int)InItemType];
			m_SpriteIcon.MakePixelPerfect();

			animation.Play();
			float AAnimLength			= animation.clip.length;

			StartCoroutine("CoroutineEmit", AAnimLength);
		}
	}

	IEnumerator CoroutineEmit(float InDelay)
	{
		yield return new WaitForSeconds(InDelay);
	}

	public void DisableIcon()
	{
		m_EmitterEffect.Emit();
		m_SpriteIcon.enabled				= false;
	}

	public void RefreshBananaIcon(int InCount)
	{
		if (InCount > 0)
		{
			m_SpriteIcon.enabled			= true;
			// Count 1 to 3 maps to entries 0 to 2. Zero or a negative count leaves the icon as it
			// is.
			m_SpriteIcon.spriteName			= m_ArrayRaceItemIconBanana[InCount - 1];
			m_SpriteIcon.MakePixelPerfect();
		}
	}
}
