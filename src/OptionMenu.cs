/*
 * Holds four option-menu popups, each a serializable PopupOption subclass whose Initialize calls
 * the base first and then writes localized strings into its labels through
 * ZpUIHelper.AutoUILabelResize. The information popup also shows the version and the platform user
 * ID, and sets a position tween on its long text whose end point and duration come from the
 * printed text height. Show replays that tween, and the profile popup's Show broadcasts an event.
 */
using UnityEngine;

[System.Serializable]
public class OptionInformation : PopupOption
{
	#region Variables

	/// <summary>
	/// Divisor for the tween duration: a label height of 500 gives 500 / 50 = 10 seconds.
	/// </summary>
	private const float m_DurationRatio = 50;

	public UILabel m_AppID = null;
	public UILabel m_Version = null;
	public UILabel m_Info = null;

	public UILabel m_Copy = null;
	public UILabel m_WithDrawal = null;
	public UILabel m_LogOut = null;
	/// <summary>
	/// Needs at least two elements, because Initialize reads indexes 0 and 1 with no length or null
	/// check.
	/// </summary>
	public UILabel[] m_LabelInfo;

	public UILabel m_IdCopy = null;

	// flag whether to use kakao userId or not
	public bool m_UseKakaoID = true;

	#endregion
	
	#region Callbacks
	override public void Initialize()
	{
		base.Initialize();

		if (m_LabelButton) {
			ZpUIHelper.AutoUILabelResize(m_LabelButton, 
					ZpGlobalText.Instance.GetString("Option_Menu_Information") );
		}

		if (m_LabelTitle) {
			ZpUIHelper.AutoUILabelResize(m_LabelTitle, 
					ZpGlobalText.Instance.GetString("Information_Popup_Title") );
		}

		// copy id
		if(m_Copy) {
			ZpUIHelper.AutoUILabelResize(m_Copy,
										 ZpGlobalText.Instance.GetString("KaKaoID_Copy"));
		}

		// withdrawal
		if(m_WithDrawal) {
			ZpUIHelper.AutoUILabelResize(m_WithDrawal, ZpGlobalText.Instance.GetString("Option_Information_WithdrawalGame"));
		}

		// logout
		if(m_LogOut) {
			ZpUIHelper.AutoUILabelResize(m_LogOut, ZpGlobalText.Instance.GetString("Informaition_Popup_Btn_SNS_Logout"));
		}

		// Version
		if (m_Version) {
			ZpUIHelper.AutoUILabelResize(m_Version, 
						ZpGlobalText.Instance.GetString("Option_Version") + 
						"v" + 
						ZpNetwork.GetVersionString() );
		}

		// ID
		if (m_AppID) {
			ZpUIHelper.AutoUILabelResize(m_AppID,
											ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserPlatformID);
		}

		// Eula
		if (m_Info) {
			ZpUIHelper.AutoUILabelResize(m_Info, 
						   	ZpGlobalText.Instance.GetString("Label_mainmenu_option_information"));


			TweenPosition position = m_Info.GetComponent<TweenPosition>();
			if(position != null) {
				Vector3 fromPos = new Vector3(0,-300,-2);
				Vector3 toPos = new Vector3(0,0,-2);

				// The printed height is multiplied by font.size to give labelHeight.
				Vector3 boundsSize = m_Info.font.CalculatePrintedSize(m_Info.text,
																		false,
																		UIFont.SymbolStyle.None);

				float labelHeight = boundsSize.y * m_Info.font.size;
				// Longer text scrolls further: labelHeight 1000 gives an end y of 600, so the text
				// moves from y -300 to 600 over 20 seconds.
				toPos.y = labelHeight - 400;
				position.from = fromPos;
				position.to = toPos;
				position.delay = 0;
				position.duration = labelHeight/m_DurationRatio;
			}
		}

		// Unlike the labels above, these three calls have no null guard.
		ZpUIHelper.AutoUILabelResize(m_LabelInfo[0],
                            ZpGlobalText.Instance.GetString("Option_InfoPopup_Label1"));
		ZpUIHelper.AutoUILabelResize(m_LabelInfo[1],
                            ZpGlobalText.Instance.GetString("Option_InfoPopup_Label2"));

		ZpUIHelper.AutoUILabelResize(m_IdCopy,
									 ZpGlobalText.Instance.GetString("KaKaoID_Copy"));
	}
	
	override public void Show()
	{
		base.Show();

		if (m_Info) {
			TweenPosition position = m_Info.GetComponent<TweenPosition>();
			if(position) {
				// Resetting before Play restarts the scroll from its start position each time the
				// popup opens.
				position.Reset();
				position.Play(true);
			}
		}
	}
	#endregion
}

[System.Serializable]
public class OptionProfile : PopupOption
{
	#region Callbacks
	override public void Initialize()
	{
		base.Initialize();

		if (m_LabelButton) {
			ZpUIHelper.AutoUILabelResize(m_LabelButton, 
					ZpGlobalText.Instance.GetString("Cupon_Label"));
		}
	}
	
	override public void Show()
	{
		base.Show();

		ZpEventListener.Broadcast("PressButton_MyProfile");
	}
	#endregion
}

[System.Serializable]
public class OptionRestorePurchases : PopupOption
{
	#region Callbacks
	/// <summary>
	/// Sets only the button text and keeps the base Show.
	/// </summary>
	override public void Initialize()
	{
		base.Initialize();

		if (m_LabelButton) {
			ZpUIHelper.AutoUILabelResize(m_LabelButton, 
					ZpGlobalText.Instance.GetString("Option_Menu_Restore"));
		}
	}
	#endregion
}

[System.Serializable]
public class OptionCostumerCare : PopupOption
{
	#region Callbacks
	override public void Initialize()
	{
		base.Initialize();

		if (m_LabelButton) {
			ZpUIHelper.AutoUILabelResize(m_LabelButton, 
					ZpGlobalText.Instance.GetString("Option_Menu_Customer"));
		}
	}
	#endregion
}
