/*
 * Shows two agreement pages as platform web views side by side and removes them again. It also has
 * helpers that build a white background texture and size it to a screen rectangle inset by
 * margins. CreateWebView and DestroyWebView must be paired, because each view is identified by the
 * URL it was opened with.
 */
using UnityEngine;


public class Agreement : MonoBehaviour
{

	//-----------------------------------------------------------------
	
	//웹뷰영역
	public Vector4 m_WebViewAreaL;
	/// <summary>
	/// Each rectangle's x, y, z and w go to the platform call in that order, truncated to int.
	/// </summary>
	public Vector4 m_WebViewAreaR;
	
	//배경
	public UITexture m_BackTextureL;
	public UITexture m_BackTextureR;
	
	//배경 사용안함
	public bool m_WhiteBackGround = true;
	
	//-----------------------------------------------------------------
	
	void Awake()
	{
	}
	
	void Start ()
	{
	}
	
	void Update () 
	{
	}
	
	public void CreateWebView()
	{
		ZpSingleton<PlatformManager>.instance.CreateWebView(ZpGlobalURL.Instance.GetURL("Agreement1"), "",
															(int)m_WebViewAreaL.x,
															(int)m_WebViewAreaL.y,
															(int)m_WebViewAreaL.z,
															(int)m_WebViewAreaL.w);
		
		ZpSingleton<PlatformManager>.instance.CreateWebView(ZpGlobalURL.Instance.GetURL("Agreement2"),"",
															(int)m_WebViewAreaR.x,
															(int)m_WebViewAreaR.y,
															(int)m_WebViewAreaR.z,
															(int)m_WebViewAreaR.w);
	}
	
	public void DestroyWebView()
	{
		// The keys must match those used in CreateWebView, because the URL is what names the view
		// to close.
		ZpSingleton<PlatformManager>.instance.DestroyWebView(ZpGlobalURL.Instance.GetURL("Agreement1"));
		ZpSingleton<PlatformManager>.instance.DestroyWebView(ZpGlobalURL.Instance.GetURL("Agreement2"));
 	}
	
	
	// 웹뷰 그릴바탕화면 : 샘플정도로 하겠음, 실제 만들어줄때는 팝업화 된걸로 만들어서 접촉안되게 하자
	void CreateBackTexture(ref UITexture uibacktexture)
	{
		// Needs a UIAnchor somewhere under this object; the new texture becomes its child.
		UIAnchor root = GetComponentInChildren<UIAnchor>();
		
		GameObject backTexture = new GameObject("webviewbackground");
		
		uibacktexture = backTexture.AddComponent<UITexture>();
		uibacktexture.mainTexture = Texture2D.whiteTexture;
		uibacktexture.transform.parent = root.transform;
	}
	
	void DrawBackTexture(Vector4 margin, UITexture uibacktexture)
	{
		float l = margin.x;
		float t = margin.y;
		float r = ZpConst.SCREEN_WIDTH - margin.z;
		float b = ZpConst.SCREEN_HEIGHT - margin.w;
		
		//center Origin
		uibacktexture.transform.localPosition = new Vector3((margin.x - margin.z)*0.5f, (margin.w - margin.y)*0.5f , -1);
		uibacktexture.transform.localScale 	  = new Vector3(r-l, b-t , 1);
		
	}
}
