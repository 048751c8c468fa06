/*
 * Drives the bonus gacha gauge: a slider measured out of 30 with thresholds at 10, 20 and 30, a
 * count for each of three tiers, and three bonus buttons. SetGachyaNumber reads the player's gauge
 * point and tier counts to update the labels, the slider and the buttons. Each bonus button checks
 * its tier count and inventory space, registers ConfirmGachaBonusResult and then sends a bonus
 * request carrying its tier code. That handler plays the gacha effect for the first returned item
 * and unregisters itself. While enabled, the panel listens for ActiveGachaGageNewNotice to blink
 * or hide a new-notice marker.
 */
using AldaRo;
using System.Collections;
using UnityEngine;

public class ZpItemGachaInappStore_GachyaGage : MonoBehaviour
{
	public UISlider m_GachyaGage;

	public UILabel m_GageText;

	public UILabel[] m_GachyaGageTypeName;

	public UILabel[] m_GachyaNumber;

	public UILabel[] m_GageBackNumber;

	public UISprite[] m_GageNumberBack;

	public UIButton[] m_BonusButton;

	public int BonusGachyaNum;

	public GameObject[] m_objGachaPoint;

	public GameObject m_objNewNotice;

	/// <summary>
	/// Timer and phase shared by reference across every ScaleEffect call in GachaPointAnimation, so
	/// all animated points run from one state.
	/// </summary>
	private float m_fdeltaTime;

	private int m_nGachaPointAnimationFlag;

	public ZpItemGachaInappStore_GachyaGage()
	{
	}

	private void Awake()
	{
		this.m_GageText.text = ZpGlobalText.Instance.GetString("GachaGage_text");
		// Uses the keys StoreGacha_BonusTypeName_1, _2 and onward, one per label in the array.
		for (int i = 0; i < (int)this.m_GachyaGageTypeName.Length; i++)
		{
			ZpUIHelper.AutoUILabelResize(this.m_GachyaGageTypeName[i], ZpGlobals.s_ScriptCSVGlobalText.GetString(string.Concat("StoreGacha_BonusTypeName_", i + 1)), true);
		}
	}

	private void ActiveGachaGageNewNotice(bool _bActive)
	{
		// Stops any running blink first, so a repeated call never leaves two blinks interleaving.
		base.StopCoroutine("CoroutineShowNewNoticeEffect");
		if (!_bActive)
		{
			NGUITools.SetActiveSelf(this.m_objNewNotice, _bActive);
		}
		else
		{
			// When activating, it broadcasts SetGachaGageNewNotice with true before blinking.
			ZpEventListener.Broadcast("SetGachaGageNewNotice", new object[] { true });
			base.StartCoroutine("CoroutineShowNewNoticeEffect");
		}
	}

	/// <summary>
	/// Blinks the marker off, on, off, on in 0.1 s steps, about 0.3 s in all, and leaves it shown.
	/// </summary>
	private IEnumerator CoroutineShowNewNoticeEffect()
	{
		NGUITools.SetActiveSelf(this.m_objNewNotice, false);
		yield return new WaitForSeconds(0.1f);
		NGUITools.SetActiveSelf(this.m_objNewNotice, true);
		yield return new WaitForSeconds(0.1f);
		NGUITools.SetActiveSelf(this.m_objNewNotice, false);
		yield return new WaitForSeconds(0.1f);
		NGUITools.SetActiveSelf(this.m_objNewNotice, true);
	}

	/// <summary>
	/// Removes itself after handling, so each registration handles one result.
	/// </summary>
	private void ConfirmGachaBonusResult(ZpParameter parms, int InNum)
	{
		this.InAppGachaAnimation(parms, InNum);
		ZpEventListener.RemoveListener("ConfirmGachaBonusResult", this);
	}

	private void GachaPointAnimation()
	{
		if (ZpGlobals.PlayerM)
		{
			int bonusGachaGagePoint = ZpGlobals.PlayerM.BonusGachaGagePoint;
			// Below 10 no point animates, 10 to 19 animates point 0, 20 to 29 animates points 0
			// and 1, and 30 or more animates all three. For example, 25 fails the first test and
			// the second (it is neither below 20 nor 30 or more), so it falls to the last branch.
			if (bonusGachaGagePoint >= 10 && bonusGachaGagePoint < 20)
			{
				ZpUIHelper.ScaleEffect(this.m_objGachaPoint[0], ref this.m_fdeltaTime, ref this.m_nGachaPointAnimationFlag);
			}
			else if (bonusGachaGagePoint < 20 || bonusGachaGagePoint >= 30)
			{
				if (bonusGachaGagePoint >= 30)
				{
					ZpUIHelper.ScaleEffect(this.m_objGachaPoint[0], ref this.m_fdeltaTime, ref this.m_nGachaPointAnimationFlag);
					ZpUIHelper.ScaleEffect(this.m_objGachaPoint[1], ref this.m_fdeltaTime, ref this.m_nGachaPointAnimationFlag);
					ZpUIHelper.ScaleEffect(this.m_objGachaPoint[2], ref this.m_fdeltaTime, ref this.m_nGachaPointAnimationFlag);
				}
			}
			else
			{
				ZpUIHelper.ScaleEffect(this.m_objGachaPoint[0], ref this.m_fdeltaTime, ref this.m_nGachaPointAnimationFlag);
				ZpUIHelper.ScaleEffect(this.m_objGachaPoint[1], ref this.m_fdeltaTime, ref this.m_nGachaPointAnimationFlag);
			}
		}
	}

	private void InAppGachaAnimation(ZpParameter parms, int InNum)
	{
		// parms[0] must hold a KMBuyItemInfo array with at least one entry; only index 0 is used,
		// and any nonzero InNum returns with no effect.
		KMBuyItemInfo[] InRes = (KMBuyItemInfo[])parms[0];
		int num;
		int num1;
		ItemType itemType;
		if (InNum != 0)
		{
			return;
		}
		num = InRes[0].itemID;
		num1 = InRes[0].upgradeLevel;
		itemType = ZpItemUtil.GetItemType(InRes[0].itemID);
		// For a costume with property info, the level shown is the first property's mastery level
		// instead of the upgrade level.
		if (itemType == ItemType.COSTUME && InRes[0].PropertyInfoArray != null && (int)InRes[0].PropertyInfoArray.Length > 0)
		{
			num1 = InRes[0].PropertyInfoArray[0].MasteryLevel;
		}
		ZpGlobals.GlobalGUI.GachaEffectAnimation(num, num1, (long)0, eGachaType.TOTAL_GACHA);
	}

	private void OnDestory()
	{
		ZpEventListener.RemoveListener(this);
	}

	private void OnDisable()
	{
		// The listener is only active between OnEnable and OnDisable.
		ZpEventListener.RemoveListener("ActiveGachaGageNewNotice", this);
	}

	private void OnEnable()
	{
		ZpEventListener.AddListener("ActiveGachaGageNewNotice", this);
	}

	private void OnPressBonusGachya()
	{
		// With a tier-1 count of zero, the press does nothing.
		if (ZpGlobals.PlayerM.BonusGachaPoint1LvCount != 0)
		{
			int num = 0;
			// A false result means there is room for one more item. The handler is registered
			// before the request is sent, and it stays registered even when offline and nothing is
			// sent.
			if (!ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX(1, out num))
			{
				ZpGlobals.GlobalGUI.ItemGachaContents = null;
				ZpEventListener.AddListener("ConfirmGachaBonusResult", this);
				if (ZpGlobals.UsingNetwork)
				{
					// Tier 1 sends code 23; the second and third buttons send 24 and 25.
					ZpGlobals.Network.SendTCP_GachaGuageBonus(23);
				}
				return;
			}
			long num1 = (long)0;
			ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out num1);
			string @string = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
			string str = string.Empty;
			// With the inventory full, the message shows the Item_Inventory_MAX constant, cast to
			// int.
			str = string.Format(@string, (int)num1);
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, str, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"), null);
		}
	}

	/// <summary>
	/// Same flow as OnPressBonusGachya, checking the tier-2 count and sending 24.
	/// </summary>
	private void OnPressBonusGachya2()
	{
		if (ZpGlobals.PlayerM.BonusGachaPoint2LvCount != 0)
		{
			int num = 0;
			if (!ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX(1, out num))
			{
				ZpGlobals.GlobalGUI.ItemGachaContents = null;
				ZpEventListener.AddListener("ConfirmGachaBonusResult", this);
				if (ZpGlobals.UsingNetwork)
				{
					ZpGlobals.Network.SendTCP_GachaGuageBonus(24);
				}
				return;
			}
			long num1 = (long)0;
			ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out num1);
			string @string = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
			string str = string.Empty;
			str = string.Format(@string, (int)num1);
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, str, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"), null);
		}
	}

	/// <summary>
	/// Same flow again for tier 3, sending 25.
	/// </summary>
	private void OnPressBonusGachya3()
	{
		if (ZpGlobals.PlayerM.BonusGachaPoint3LvCount != 0)
		{
			int num = 0;
			if (!ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX(1, out num))
			{
				ZpGlobals.GlobalGUI.ItemGachaContents = null;
				ZpEventListener.AddListener("ConfirmGachaBonusResult", this);
				if (ZpGlobals.UsingNetwork)
				{
					ZpGlobals.Network.SendTCP_GachaGuageBonus(25);
				}
				return;
			}
			long num1 = (long)0;
			ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out num1);
			string @string = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
			string str = string.Empty;
			str = string.Format(@string, (int)num1);
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, str, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"), null);
		}
	}

	public void SetGachyaNumber()
	{
		int bonusGachaGagePoint = ZpGlobals.PlayerM.BonusGachaGagePoint;
		this.SetGage(bonusGachaGagePoint);
		this.SetViewGaugePoint30();
	}

	/// <summary>
	/// Each label caps at its own threshold, and the slider is the point value over 30, clamped at
	/// 1. For example, 15 gives "10/10", "15/20", "15/30" and a slider of 0.5; exactly 10 still
	/// shows "10/10" through the else branch.
	/// </summary>
	public void SetGage(int InGage)
	{
		if (InGage > 10)
		{
			this.m_GachyaNumber[0].text = "10/10";
		}
		else
		{
			this.m_GachyaNumber[0].text = string.Concat(string.Empty, InGage, "/10");
		}
		if (InGage > 20)
		{
			this.m_GachyaNumber[1].text = "20/20";
		}
		else
		{
			this.m_GachyaNumber[1].text = string.Concat(string.Empty, InGage, "/20");
		}
		if (InGage > 30)
		{
			this.m_GachyaNumber[2].text = "30/30";
		}
		else
		{
			this.m_GachyaNumber[2].text = string.Concat(string.Empty, InGage, "/30");
		}
		if (InGage < 30)
		{
			this.m_GachyaGage.sliderValue = (float)InGage / 30f;
		}
		else
		{
			this.m_GachyaGage.sliderValue = 1f;
		}
		UnityEngine.Debug.Log(string.Concat("InGage ", InGage));
		UnityEngine.Debug.Log(string.Concat("SetGachyaNumberm ", this.m_GachyaGage.sliderValue));
	}

	private void SetViewGaugePoint30()
	{
		this.m_GachyaNumber[0].gameObject.SetActive(true);
		this.m_GachyaNumber[1].gameObject.SetActive(true);
		this.m_GachyaNumber[2].gameObject.SetActive(true);
		// A button is only changed when its tier count is positive: it is enabled unless the
		// current scene is the waiting room. A zero count leaves the button's previous state.
		if (ZpGlobals.PlayerM.BonusGachaPoint1LvCount > 0)
		{
			this.m_BonusButton[0].isEnabled = ZpGlobals.SceneM.CurrentScene != ZpSceneManager.RMScene.WAITING_ROOM;
		}
		if (ZpGlobals.PlayerM.BonusGachaPoint2LvCount > 0)
		{
			this.m_BonusButton[1].isEnabled = ZpGlobals.SceneM.CurrentScene != ZpSceneManager.RMScene.WAITING_ROOM;
		}
		if (ZpGlobals.PlayerM.BonusGachaPoint3LvCount > 0)
		{
			this.m_BonusButton[2].isEnabled = ZpGlobals.SceneM.CurrentScene != ZpSceneManager.RMScene.WAITING_ROOM;
		}
		this.m_GageNumberBack[0].gameObject.SetActive(true);
		this.m_GageNumberBack[1].gameObject.SetActive(true);
		this.m_GageNumberBack[2].gameObject.SetActive(true);
		this.m_GageBackNumber[0].gameObject.SetActive(true);
		this.m_GageBackNumber[1].gameObject.SetActive(true);
		this.m_GageBackNumber[2].gameObject.SetActive(true);
		bool flag = false;
		// int.Parse reads the counts shown before, so these labels must already hold integer text
		// on the first call. The flag records whether any count has risen since, and then the
		// labels are overwritten with the new counts.
		if (int.Parse(this.m_GageBackNumber[0].text) < ZpGlobals.PlayerM.BonusGachaPoint1LvCount || int.Parse(this.m_GageBackNumber[1].text) < ZpGlobals.PlayerM.BonusGachaPoint2LvCount || int.Parse(this.m_GageBackNumber[2].text) < ZpGlobals.PlayerM.BonusGachaPoint3LvCount)
		{
			flag = true;
		}
		this.m_GageBackNumber[0].text = ZpGlobals.PlayerM.BonusGachaPoint1LvCount.ToString();
		this.m_GageBackNumber[1].text = ZpGlobals.PlayerM.BonusGachaPoint2LvCount.ToString();
		this.m_GageBackNumber[2].text = ZpGlobals.PlayerM.BonusGachaPoint3LvCount.ToString();
	}

	private void Update()
	{
	}
}
