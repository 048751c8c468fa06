/*
 * Shows a short message popup that closes itself once Life seconds of real time have passed since
 * it was placed or last given text. Setting TweetMessage resizes the background to the text height
 * and restarts that timer. Closing goes through PressButton_Close, which also removes the box from
 * the global popup list, and Close clears GlobalGUI.GetSetTweet.
 */
using UnityEngine;

// ---------------------------------------------------------------------------------
// popup Box
// ---------------------------------------------------------------------------------
public class ZpTweetBox : ZpPopupDialogBase
{
	public Transform m_transformBG;

	private bool m_bClose;
	private float m_Time;
	public float Life = 3f;

	/// <summary>
	/// Awake 호출
	/// </summary>
	private void Awake()
	{
		ZpEventListener.AddListener("CloseTweetBoxInPopup", this);
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="_vStartPos">Start position.</param>
	public void InitTweenBox(Vector3 _vStartPos)
	{		
		
		m_ShowPos = _vStartPos;
		
		// The given position serves as both the show position and the start point, so the box
		// later hides back to where it opened.
		SetStartCenterPosition(_vStartPos);
		
        SetPopupStartPosition();
        
        m_Time = Time.realtimeSinceStartup;
	}


	
	/// <summary>
	/// メッセージボックスを 設定
	/// </summary>
	public string TweetMessage
	{
		set
		{
			if(null !=m_LabelTitle)
			{
				ZpUIHelper.AutoUILabelResize(m_LabelTitle, value, false);
                // 長さ バックグラウンド表示
				Vector3 vTransformScale = m_transformBG.localScale;
                // The background height is the label's Y scale times its printed text height, plus
                // 20; for example, scale 24 and printed height 2 give 68.
                vTransformScale.y = m_LabelTitle.transform.localScale.y * m_LabelTitle.font.CalculatePrintedSize(m_LabelTitle.text, m_LabelTitle.supportEncoding, m_LabelTitle.symbolStyle).y + 20;
				m_transformBG.localScale = vTransformScale;
				
				// New text restarts the countdown, so a replaced message gets a full Life again.
				m_Time = Time.realtimeSinceStartup;
			}
		}
	}
	

	
	//Update
	private void Update()
	{
		// realtimeSinceStartup ignores Time.timeScale, so the box still closes while the game is
		// paused.
		float fCurTime = Time.realtimeSinceStartup - m_Time;
		if(Life <= fCurTime) {
			// 닫기
			if(!m_bClose)
                PressButton_Close();                       
			
			m_bClose = true;
			
		}
	}
	

    /// <summary>
    /// 팝업을 강제로 닫을 때 호출
    /// </summary>
    private void CloseTweetBoxInPopup()
    {
        PressButton_Close();
    }

    //팝업 끝날때 시작 액션
    protected override void CloseStartAction() { }
	protected override Vector3 GetHidePos() 
	{				
		// Hiding tweens toward m_vStartPos, the point passed to InitTweenBox.
		return m_vStartPos;
	}
	
	/// <summary>
	/// 닫고 팝업 리스트에서 제거
	/// </summary>
    public override bool PressButton_Close()
	{		
        if (base.PressButton_Close())
		{
            // 포함되는 리스트가 있으면
            if (ZpGlobals.GlobalGUI)
            {
                // Removal happens only when the base close succeeded, and only if GlobalGUI
                // exists.
                ZpGlobals.GlobalGUI.RemovePopupList(this);
            }
            return true;
		}
        return false;
	}
	

    protected override void Close()
    {
        base.Close();
        if (ZpGlobals.GlobalGUI.GetSetTweet) ZpGlobals.GlobalGUI.GetSetTweet = null;
    }
}
