/*
 * Runs a two-item recommended shop dialog. A buy button reads the first or second item from the
 * CSV data pool, checks gold or cash, and opens a yes/no box that carries the item. The yes reply
 * arrives through the "MessageBox_Recommend_BuyConfirm_Yes" registration and sends the purchase,
 * and the completion event shows a message and requests a new-post check. Listeners are registered
 * in Awake and all removed in OnDestroy.
 */
using UnityEngine;

public class ZpRecommended : MonoBehaviour {

	public UILabel			LabelWarning;			// 경고 메시지
	public UITexture		TextureContent;			// 2종류의 아이템 이미지
		
	void Awake()
	{
		ZpEventListener.AddListener(NETEVENT.NET_RECOMMEND_BUY_COMPLATE.ToString(), this);
		ZpEventListener.AddListener("MessageBox_Recommend_BuyConfirm_Yes", this);
		ZpEventListener.AddListener("OnShowRecommendDlg", this);
		
		LabelWarning.text = ZpGlobalText.Instance.GetString("Recommand_DialogWarning");
	}
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	void OnEnable()
	{
		// Runs on every enable, so the item image is requested again each time the dialog is
		// shown.
		if(ZpSingleton<ZpDownloadTextureManager>.instance != null) 
		{
			string strURL = ZpAssetManager.MakeRecomendedImageURL();
			ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(strURL, TextureContent, null);
		}
	}
	
	void OnShowRecommendDlg(bool isShow)
	{
		NGUITools.SetActive(gameObject, isShow);
	}

	/**	초기화 */
	public void Initialize()
	{
	}

	/**	구입조건을 검사한다. */
	private bool CheckTermsofPurchase(tagRecommendInfo recommendInfo)
	{
		// 구입 전 구입조건이 충족되었는지 확인한다.
		switch(recommendInfo.priceType)
		{
		// Only gold and cash prices are checked; any other price type goes straight to the
		// confirmation box.
		case (int)PriceType.GOLD:
			if( !ZpItemUtil.CheckEnoughGameMoney(recommendInfo.priceValue, true) )	
				return false;
			break;
		case (int)PriceType.CASH:
			if( !ZpItemUtil.CheckEnoughCash(recommendInfo.priceValue, true) )	
				return false;
			break;
		}
		
		//--------------------------------------------------------------------------------------
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		
		//	구입 여부 메시지 상자를 출력한다.
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
									 "MessageBox_Recommend_BuyConfirm_Yes",	/** delegate */
									 null,	// 메시지상자를 닫을 때 
									 ZpGlobalText.Instance.GetString("Recommand_BuyWarning"),	// 메시지
									 ZpGlobalText.Instance.GetString("Recommand_Title"), 	// 타이틀 메시지
									 new ZpParameter(recommendInfo) );
		return true;
	}

	/**	추천 상품을 성공적으로 구입하였다.*/
	void NET_RECOMMEND_BUY_COMPLATE()
	{
		ZpGlobals.GlobalGUI.CreateDialog(   ZpGlobalGUI.DialogType.MessageBox,
											ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
											ZpGlobalText.Instance.GetString("Recommand_BuyComplate"),
											string.Empty,
											string.Empty );

		// 프로필을 갱신한다.
		ZpGlobals.Network.SendTCP_Post_NewCheck();
	}

	/**	왼쪽아이템을 구입하고자 한다. */
	void PressButton_Buy_Left()
	{
		tagRecommendInfo recommendInfo = new tagRecommendInfo();
		if( !ZpGlobals.s_ScriptCSVDataPool.IfRecommendShopInfo.getFirstItemInfo(ref recommendInfo) )
			return;
			
		if(!CheckTermsofPurchase(recommendInfo))
			return;
	}

	/**	오른쪽아이템을 구입하고자 한다. */
	void PressButton_Buy_Right()
	{
		tagRecommendInfo recommendInfo = new tagRecommendInfo();
		if( !ZpGlobals.s_ScriptCSVDataPool.IfRecommendShopInfo.getSecondItemInfo(ref recommendInfo) )
			return;	
		
		if(!CheckTermsofPurchase(recommendInfo))
			return;
	}	

	//--------------------------------------------------------------------------------------
	// 구입 메시지상자에서 '예'를 선택하였다.
	void MessageBox_Recommend_BuyConfirm_Yes(ZpParameter parms)
	{
		// 오류
		if(parms.Length() < 1)
			return;
			
		// The item travels to this handler inside the dialog's parameter from
		// CheckTermsofPurchase, so this object keeps no selection between the press and the reply.
		tagRecommendInfo recommendInfo = (tagRecommendInfo)parms[0];
		// The cast keeps only the low 8 bits, so productID 260 would be sent as 4.
		ZpGlobals.Network.SendTCP_Buy_Recommend((byte)recommendInfo.productID);
	}


	void PressButton_Close() 
	{
		// Signals that the next popup may be shown, then this dialog removes itself.
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG", new object[]{});
		Destroy(this.gameObject);
	}

}
