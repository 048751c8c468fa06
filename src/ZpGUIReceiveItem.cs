/*
 * Plays a pop-up animation showing which item was received whenever a "SUCCESS_ITEM_MESSAGE"
 * notification arrives. The handler expects a boxed int holding a BMItemType. Each new message
 * stops any running effect, rewinds and hides the animation, and maps the item type to a slot
 * index in the two texture lists. Only if that slot exists in both lists does the effect start.
 * The effect waits for the end of the frame, then shows the renderers and plays the animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpGUIReceiveItem : MonoBehaviour
{
	public GameObject m_ReceiveAni;
	public Renderer m_ReceivePicture;
	public Renderer m_ReceiveText;
	/// <summary>
	/// Picture and text lists are indexed in parallel by the slot numbers in ShowReceiveItem
	/// (BANANA 0 through MAGNETIC_FIELD 6), so both need at least seven entries to cover every
	/// item.
	/// </summary>
	public List<Texture> m_ListReceivePic = new List<Texture>();
	public List<Texture> m_ListReceiveText = new List<Texture>();

	public float m_AniTime = 0.5f;
	public float m_StopTime = 1f;

	// Use this for initialization
	void Start()
	{
		ResetState();

		m_AniTime = m_ReceiveAni.animation.clip.length;
	}

	void OnDestroy()
	{
		ZpNotificationCenter.instance.RemoveObserver(this, "SUCCESS_ITEM_MESSAGE");
	}

	void OnEnable()
	{
		ZpNotificationCenter.instance.AddObserver(this, ShowItemEffect, "SUCCESS_ITEM_MESSAGE");
	}
	
	/// <summary>
	/// The unboxing cast throws unless the message object is a boxed int.
	/// </summary>
	public void ShowItemEffect(object InObejct)
	{
		BMItemType ItemType = (BMItemType)(int)InObejct;

		ZpLog.Normal(ZpLog.E_Category.None, "ShowItemEffect = " + ItemType.ToString());
		// StopCoroutine by name only stops coroutines started by name, which is why
		// ShowReceiveItem starts the effect with a string.
		StopCoroutine("CoroutineReceiveEffect");
		ResetState();
		ShowReceiveItem(ItemType);
	}

	/// <summary>
	/// Returns false without touching either renderer when the index is past the end of either
	/// list. For example, with six pictures, slot 6 (MAGNETIC_FIELD) shows nothing.
	/// </summary>
	bool SetTexture(int InIdx)
	{
		if(InIdx < m_ListReceivePic.Count && InIdx < m_ListReceiveText.Count)
		{
			m_ReceivePicture.material.mainTexture = m_ListReceivePic[InIdx];

			// The text texture is looked up by the list texture's name, so the localized
			// replacement is what gets displayed.
			m_ReceiveText.material.mainTexture = ZpTextureLocalChange.GetLocalTexture(m_ListReceiveText[InIdx].name);

			return true;
		}
		
		return false;
	}

	void ShowReceiveItem(BMItemType InType)
	{
		bool ResultBool = false;
		switch(InType)
		{
		case BMItemType.BANANA:
			ResultBool = SetTexture(0);
			break;
		case BMItemType.HAMMER:
			ResultBool = SetTexture(1);
			break;
		case BMItemType.ICEBALL:
			ResultBool = SetTexture(2);
			break;
		case BMItemType.MISSILE:
			ResultBool = SetTexture(3);
			break;
		case BMItemType.THUNDER:
			ResultBool = SetTexture(4);
			break;
		case BMItemType.TURTLE:
			ResultBool = SetTexture(5);
			break;
		case BMItemType.MAGNETIC_FIELD:
            {
				ResultBool = SetTexture(6);
			}
			break;
		default:
			ZpLog.Error(ZpLog.E_Category.None, "Wrong Item Type:: 피격아이템 연출에 들어가지 않은 아이템 종류 받음!");
			break;
		}
		
		// Unknown types and missing slots leave the effect hidden by the ResetState call made
		// before this.
		if(ResultBool)
		{
			StartCoroutine("CoroutineReceiveEffect");
		}
	}



	IEnumerator CoroutineReceiveEffect()
	{
		yield return new WaitForEndOfFrame();		

        ZpUtility.EnableRendererRecursive (m_ReceiveAni, true);

        m_ReceiveAni.animation.Play();
	}

	/// <summary>
	/// Rewinds to the first frame and hides every renderer under the animation object, so a
	/// restarted effect never shows a half-played frame.
	/// </summary>
	void ResetState()
	{
        m_ReceiveAni.animation.Rewind();

		ZpUtility.EnableRendererRecursive (m_ReceiveAni, false);
	}

};
