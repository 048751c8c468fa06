// Stand-in for the sign-in platform SDK's web views (NMUiView): no web view can be shown here, so each view reports FAILED.
using UnityEngine;

/// <summary>
/// Views report FAILED a frame later and ShowExitView only logs, where the real SDK opens web
/// views.
/// </summary>
public static class NMUiView
{
	public delegate void ShowViewDelegate(NMUiViewState viewState);

	public static void ShowCouponView(ShowViewDelegate callback)
	{
		Failed("coupon", callback);
	}

	public static void ShowCustomerSupportView(NMCustomerSupportPage page, ShowViewDelegate callback)
	{
		Failed("customer support " + page, callback);
	}

	public static void ShowGameReviewView(ShowViewDelegate callback)
	{
		Failed("game review", callback);
	}

	public static void ShowNoticeView(int noticeID, ShowViewDelegate callback)
	{
		Failed("notice " + noticeID, callback);
	}

	public static void ShowPromotionView(int promotionID, ShowViewDelegate callback)
	{
		Failed("promotion " + promotionID, callback);
	}

	public static void ShowExitView(string url)
	{
		Debug.Log("[NMUiView] exit view " + url + ": no web view here");
	}

	static void Failed(string view, ShowViewDelegate callback)
	{
		Debug.Log("[NMUiView] " + view + " view: no web view here");
		NMCallbacks.Post(() => callback(NMUiViewState.FAILED));
	}
}
