/*
 * On Awake, builds an encrypted token from the current real time and the game code and opens the
 * Horoscope page with it. On iOS and Android the page opens in an in-app web view, elsewhere in
 * the system browser. Closing removes that web view and this object.
 */
using UnityEngine;
using System.Text;

public class ZpEvent_NewYearLucky : MonoBehaviour {

	public string m_Key;
	public string m_IV;

	public Vector4 m_WebViewArea;
	
	void Awake()
	{
		Aes aes = new Aes(m_Key, m_IV);
		StringBuilder sb = new StringBuilder();
		sb.Append("token=");

		string tokenString = ZpRealTime.NowRealTime().ToString("yyyyMMddHHmmss");
		tokenString = tokenString + "|" + ZpConst.GAME_CODE;
		
		tokenString = aes.Encrypt(tokenString);
		
		// Escapes space, plus and equals so the encrypted text survives as a URL parameter value.
		tokenString = tokenString.Replace(" ", "%20");
		tokenString = tokenString.Replace("+", "%2B");
		tokenString = tokenString.Replace("=", "%3D");
		
		sb.Append(tokenString);

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			ZpSingleton<PlatformManager>.instance.CreateWebView( ZpGlobalURL.Instance.GetURL("Horoscope"), sb.ToString(), (int)m_WebViewArea.x, (int)m_WebViewArea.y, (int)m_WebViewArea.z, (int)m_WebViewArea.w );
			
		}
		else
		{
			string strURL = ZpGlobalURL.Instance.GetURL("Horoscope") + "?" + sb.ToString();
			Debug.Log(strURL);
			Application.OpenURL(strURL);
		}
	}
	
	void PressButton_Close() 
	{
		ZpSingleton<PlatformManager>.instance.DestroyWebView( ZpGlobalURL.Instance.GetURL("Horoscope") );
		Destroy( gameObject );
	}

}
