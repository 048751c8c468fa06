/*
 * Provides a paint shop panel whose two buttons both broadcast ShowPaintGachaDialog with true; the
 * second argument is true for the normal button and false for the high button.
 */
using UnityEngine;
using AldaRo;

public class ZpTuningShop_PaintItem : MonoBehaviour
{
	public ZpTuningShop_PaintItemElement[] ItemElementPare;

	public UIButton m_BtnGachapon;
	private ZpTweetBox m_TweetBox;

	void Awake()
	{
	}
	#region UI Event Handler
	private void PressButton_Gachapon_Normal()
	{
		ZpEventListener.Broadcast("ShowPaintGachaDialog", true, true);
	}

	private void PressButton_Gachapon_High()
	{
		ZpEventListener.Broadcast("ShowPaintGachaDialog", true, false);
	}
	#endregion
}
