/*
 * Confirmation dialog that shows a slot image and item name from a MessageSelectItemOption, then
 * reports the player's choice as events. SetMessageBoxOption fills the slot after the base has
 * applied the button settings. Press_Comfirm and Press_Cancel broadcast their event names and,
 * when m_bAutoClose is set, close through PressButton_Close. A private backBtnCall flag tells
 * PressButton_Close whether a button already handled the choice. After a button press it only
 * closes; on any other close it first broadcasts the No event.
 */
using UnityEngine;

public class ZpMessageBoxSelectItem : ZpMessageBoxWithSlot {

	/// <summary>
	/// Default folder put in front of the slot image name when the option gives no path.
	/// </summary>
	private const string m_strSlotResourcePath = "Icon/MessageIcon/";

	#region [Sub Class.]
	/// <summary>
	/// Button options from MessageBoxOption plus the slot image name, its folder and the item name;
	/// a null image name or null item name hides that part of the slot.
	/// </summary>
	public class MessageSelectItemOption : MessageBoxOption
	{
		public string strSlotImageName;
		public string strSlotImagePath;
		public string strSlotItemeName;

		public MessageSelectItemOption(bool _bUseConfirm,
										bool _bUseCancel,
										bool _bUseClose,
					                    bool _bUsePriceBtn_1,
					                    bool _bUsePriceBtn_2,
					                    string _strBtnBGname_1,
					                    string _strBtnBGname_2,
					                    string _strPrice_1,
					                    string _strPrice_2,
					                    string _strIconName_1,
					                    string _strIconName_2,
										string _strSlotImageName,
										string _strSlotImagePath,
										string _strSlotItemeName)
											:base(_bUseConfirm, 
					                       _bUseCancel, 
					                       _bUseClose, 
					                       _bUsePriceBtn_1, 
					                       _bUsePriceBtn_2, 
					                       _strBtnBGname_1, 
					                       _strBtnBGname_2, 
					                       _strIconName_1, 
					                       _strIconName_2, 
					                       _strPrice_1, 
					                       _strPrice_2)
		{
			this.strSlotImageName = _strSlotImageName;
			this.strSlotImagePath = _strSlotImagePath;
			this.strSlotItemeName = _strSlotItemeName;
		}
	}
	#endregion [Sub Class.]

	/// <summary>
	/// When false, Press_Comfirm and Press_Cancel only broadcast and leave the dialog open.
	/// </summary>
	public bool m_bAutoClose = true;

	/// <summary>
	/// Declared new, so this class's methods read and write this field while inherited code keeps
	/// its own backBtnCall.
	/// </summary>
	private new bool backBtnCall = true;

	private void Awake()
	{
		base.Awake();
		// Registers for the close and option events; their names match this class's
		// CloseSelectItemMessgaBox and SetMessageBoxOption methods.
		ZpEventListener.AddListener("CloseSelectItemMessgaBox", this);
		
		ZpEventListener.AddListener("SetMessageBoxOption", this);	
		// Each dialog starts in the back-button state, so a close that no button triggered
		// broadcasts the No event.
		backBtnCall = true;
	}

	public override void SetMessageBoxOption (ZpMessageBox.MessageBoxOption _option)
	{
		// The base applies the button settings even for a null option, and a null option then
		// skips the slot setup below.
		base.SetMessageBoxOption(_option);
		if (_option == null)
		{
			return;
		}

		MessageSelectItemOption selectOption = _option as MessageSelectItemOption;


		// The option's image is used only while no item ID is set, so an image loaded through
		// ItemID is left in place.
		if (m_ItemID == 0
		    && m_SlotItemImg)
		{
			if (selectOption.strSlotImageName != null)
			{
				NGUITools.SetActive(m_SlotItemImg.gameObject, true);
				// A null or empty path falls back to m_strSlotResourcePath; for example, image
				// name "x" with no path loads "Icon/MessageIcon/x".
				m_SlotItemImg.mainTexture = ZpGlobals.AssetM.LoadIconTexture(string.IsNullOrEmpty(selectOption.strSlotImagePath) 
				                                                             ? m_strSlotResourcePath + selectOption.strSlotImageName 
				                                                             : selectOption.strSlotImagePath + selectOption.strSlotImageName);
				// Scales the widget to the texture's pixel size; if no texture loaded, the image
				// is hidden instead.
				if (m_SlotItemImg.mainTexture)
				{
					m_SlotItemImg.transform.localScale = new Vector3(m_SlotItemImg.mainTexture.width, m_SlotItemImg.mainTexture.height, m_SlotItemImg.transform.localScale.z);
				}
				else
				{
					NGUITools.SetActive(m_SlotItemImg.gameObject, false);
				}

			}
			else
			{
				NGUITools.SetActive(m_SlotItemImg.gameObject, false);
			}
		}

		// A null name hides the label, while an empty string still goes through the resize call.
		if (selectOption.strSlotItemeName != null)
		{
			if (m_SlotItemName)
			{
				ZpUIHelper.AutoUILabelResize(m_SlotItemName, selectOption.strSlotItemeName, true);
			}			
		}
		else
		{
			if (m_SlotItemName)
			{
				NGUITools.SetActive(m_SlotItemName.gameObject, false);
			}
		}
	}

	protected override void Press_Comfirm()
	{
		// Marks the choice as handled, so PressButton_Close does not also broadcast the No event.
		backBtnCall = false;

		if (msgBroadcastYes != null)
		{
			if (m_bCastLv)
			{
				ZpEventListener.Broadcast(msgBroadcastYes, m_nItemLv);
			}
			else
			{
				if (m_Parameter == null)
				{
					ZpEventListener.Broadcast(msgBroadcastYes);
				}
				else
				{
					// Passes the Parameter value held inside m_Parameter, not the ZpParameter
					// object itself.
					ZpEventListener.Broadcast(msgBroadcastYes, m_Parameter.Parameter);
				}
			}
		}
		else
		{
			// With no Yes event set, the confirm delegate is handed to the global GUI instead.
			ZpGlobals.GlobalGUI.GUI_Comfirm(hDelegate);
		}

		if (m_bAutoClose)
		{
			PressButton_Close();
		}
	}
	
	protected override void Press_Cancel()
	{
		backBtnCall = false;

		if (msgBroadcastNo != null)
		{
			if (m_Parameter == null)
			{
				ZpEventListener.Broadcast(msgBroadcastNo);
			}
			else
			{
				ZpEventListener.Broadcast(msgBroadcastNo, m_Parameter.Parameter);
			}
		}
		if (m_bAutoClose)
		{
			PressButton_Close();
		}
	}

	private void CloseSelectItemMessgaBox()
	{
		PressButton_Close();
	}

	/// <summary>
	/// Overrides the WithSlot close without calling it, so the gacha-cancel broadcast and tweet-box
	/// close done there do not run for this dialog.
	/// </summary>
	public override bool PressButton_Close()
	{
		// After a button press it closes if allowed and returns true even when IsClosePossible
		// refuses.
		if (!backBtnCall)
		{
			if (IsClosePossible())
			{
				CloseStartAction();
				CloseTweenAlphaScale(GetHidePos());
				return true;
			}
			return true;
		}
		

		// Unlike Press_Cancel, this path skips an empty No event name as well as a null one.
		if (msgBroadcastNo != null && msgBroadcastNo.Length > 0)
		{
			if (m_Parameter == null)
			{
				ZpEventListener.Broadcast(msgBroadcastNo);
			}
			else
			{
				ZpEventListener.Broadcast(msgBroadcastNo, m_Parameter.Parameter);
			}
		}

		if (IsClosePossible())
		{
			CloseStartAction();
			CloseTweenAlphaScale(GetHidePos());
			return true;
		}
		// Only the back-button path can return false, when IsClosePossible refuses the close.
		return false;
	}
}
