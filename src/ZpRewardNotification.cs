using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ----------------------------------------------
// => 아이템 획득 메시지 출력용 스크립트입니다.
// 기존에 아이템 획득 메시지를 출력에 사용되는 스크립트는 " ZpNotification.cs "
// ----------------------------------------------
public class ZpRewardNotification : MonoBehaviour
{
	private const float TexHalfSizeX = 30.0f;

	private const string kNamePrefab = "prefebRewardNotification";

    // 메세지 텍스트와 ItemID 리스트
	private static List<KeyValuePair<string, List<int>>> m_NotificationItemList;
    
	private static bool is_enable_show_noti_msg_ = false;
	/// <summary>
	/// Extra wait before the next banner; reset to 0 once used.
	/// </summary>
	public static float m_fShowDelay = 0.0f;

    public GameObject	m_NotificationPanel;
	public GameObject[] m_NotificationMove;
	public UITexture[]	m_NotificationIconTexture;
	public UILabel		m_NotificationLabel;

    public AnimationCurve m_CloseCurve;

	/// <summary>
	/// False means Update may start the next slide; it is set true while a slide or the closing
	/// runs.
	/// </summary>
	private bool	is_show_noti_msg_;		// 표시 syncronize
	private bool	is_begin_start_;		// start tween
	private bool	is_hide;
	private bool	is_show;
	//------------------------------------------------------------
	private float	m_fDuration;
	/// <summary>
	/// Which of the two movers (0 or 1) holds the current icon; it alternates after each pulse.
	/// </summary>
	private int		m_nNotiIndex;
	//------------------------------------------------------------
	private Vector3	m_vNotiShowPos;
	private Vector3	m_vNotiHidePos;
	//------------------------------------------------------------
	//------------------------------------------------------------
    // 보상 획득 박스 :: 본 프리팹은 항상 1개만 존재함으로, 이 변수를 활용하면 됨
    static ZpRewardNotification m_Noti_Box = null	;

    /// <summary>
    /// 획득 아이템 Notification Window에 넘겨줌
    /// </summary>
    /// <param name="_arrayID">획득 된 ItemID를 갖고 있는 Array</param>
    /// <param name="_strMessage">한국어화된 메시지: "---를 획득했습니다" 등</param>
	public static void AddNotifiBox(int[] _arrayID, string _strMessage)
	{
		// Setting is null
		if(m_Noti_Box==null)
		{
			// create instantiate Prefab
			m_Noti_Box	= InstantiatePrefab();

			// Create error check
			if(m_Noti_Box==null)
			{
				Debug.LogError("ZpRewardNotification Script is null");
				return;
			}
		}
		
		// 메시지
		if(m_NotificationItemList==null){
			m_NotificationItemList	= new List<KeyValuePair<string, List<int>>>();
		}

		// 아이템리스트 작성
		List<int> _itemList	= new List<int>();
		foreach(int i in _arrayID){
			_itemList.Add(i);
		}
		
		m_NotificationItemList.Add(new KeyValuePair<string, List<int>>(_strMessage, _itemList));	// 아이템을 모두 획득해서

		// 출력 루프가 시작되지 않은 상태라면
		if(!m_Noti_Box.is_begin_start_)
		{
			// is_begin_start_ is set only once ShowNotification runs, so after that new entries
			// are just queued and the running loop picks them up.
			m_Noti_Box.StartCoroutine("CoroutineShowNotification");			// 출력
		}
    }




    /// <summary>
	/// Instantiate prefab.
	/// </summary>
	/// <returns>The prefab.</returns>
	static ZpRewardNotification InstantiatePrefab() 
	{
		GameObject goPrefab	= zpPrefabLoadUtil.PrefabLoad( null, zpPrefabLoadUtil.kPathMessageBox + kNamePrefab );
		ZpRewardNotification Noti_Box	= goPrefab.GetComponent<ZpRewardNotification>();
		return Noti_Box; 
	} 

	/// <summary>
	/// 시작
	/// </summary>
    void Awake()
    {
		if (m_NotificationItemList == null) {
			m_NotificationItemList = new List<KeyValuePair<string, List<int>>>();
		}
		
        is_show_noti_msg_   	= true;
        is_show					= false;
		
		// 표시시간
        m_fDuration				= 2.0f;
		m_nNotiIndex			= 0;
		if(m_NotificationMove!=null && m_NotificationMove.Length > 1)
		{
			// 첫번째 Move 위치에 표시함
            Vector3 vPos		= m_NotificationMove[0].transform.localPosition;
			// Show Y comes from the second mover and hide Y is its mirror; e.g. mover 1 at y 80
			// gives show 80 and hide -80, matching the fallback.
			float fPosY			= m_NotificationMove[1].transform.localPosition.y;
			m_vNotiShowPos		= new Vector3(vPos.x, fPosY, vPos.z);
            m_vNotiHidePos		= new Vector3(vPos.x, -fPosY, vPos.z);
		}
		else
		{
			m_vNotiShowPos		= new Vector3( 0.0f, 80.0f, 0.0f);
			m_vNotiHidePos		= new Vector3( 0.0f, -80.0f, 0.0f);
		}

		// 출력 위치
		Vector3 vPosition	= m_NotificationPanel.transform.localPosition;
		// The panel starts at y 10; it tweens to -95 when shown and back to 0 when closed.
		vPosition.y			= 10.0f;
        m_NotificationPanel.transform.localPosition = vPosition;
		
		// 다시 생성될 때까지 삭제하지 않음
		DontDestroyOnLoad(gameObject);
    }

	/// <summary>
	/// 유효 체크를 Update에서 한다
	/// </summary>
	void Update()
    {
        // 표시가 가능하고 현재 표시 중이 아닌, 표시할 아이템이 1개 이상 있다
		if (is_enable_show_noti_msg_ && !is_show_noti_msg_ && m_NotificationItemList.Count > 0) {
			// 표시
			if(m_NotificationItemList[0].Value.Count > 0){
				BeginNotiTweenPosition(m_NotificationItemList[0], m_NotificationLabel, m_NotificationIconTexture[m_nNotiIndex]);
            }
		}
    }

	/// <summary>
	/// initialization
	/// </summary>
	private bool Reset()
	{
		if(m_NotificationMove!=null && m_NotificationMove.Length > 1)
        {
            Vector3 vPos					= m_NotificationMove[0].transform.localPosition;
            // Mover 0 sits at y 0 (visible) and mover 1 is parked at the show position, ready to
            // drop in.
            m_NotificationMove[0].transform.localPosition = new Vector3(vPos.x, 0.0f, vPos.z);
            m_NotificationMove[1].transform.localPosition = m_vNotiShowPos;
			
			m_nNotiIndex					= 0;

			return true;
		}
		return false;
	}
    /// <summary>
    /// 먼저 획득 된 아이템을 표시할 수 있을 때까지 대기한 후
    /// </summary>
    /// <returns></returns>
	IEnumerator CoroutineShowNotification()
	{
		// 표시가 가능해질 때까지 대기
		while(!is_enable_show_noti_msg_)
		{
			yield return new WaitForEndOfFrame();
		}

		// 알림 표시 중이면 대기
		bool bDelay		= ZpNotification.IsShowNoti();
		// Wait until the other notifier has finished; bDelay records that we had to wait, which
		// adds 0.2s.
		while(ZpNotification.IsShowNoti())
		{
			yield return new WaitForEndOfFrame();
		}

        if (bDelay) yield return new WaitForSeconds(0.2f + m_fShowDelay);
        else if (m_fShowDelay > 0.0f) yield return new WaitForSeconds(m_fShowDelay);
        // The extra delay is used for one showing only.
        m_fShowDelay = 0.0f;

        ShowNotification();

	}
	/// <summary>
	/// 표시 시작
	/// </summary>
	private void ShowNotification(bool _bDelay=false)
	{
        if (!Reset()) return;

		is_begin_start_	= true;
		is_show_noti_msg_= true;
        is_hide         = false;
        is_show         = true;
        SetDescription(m_NotificationItemList[0].Key, m_NotificationLabel);
        SetIconForNotification(m_NotificationItemList[0].Value[0], m_NotificationIconTexture[m_nNotiIndex]);
		
		// Texture Null
        if (m_NotificationIconTexture[m_nNotiIndex].mainTexture == null)
        {
			// Disable
			NGUITools.SetActive(m_NotificationIconTexture[m_nNotiIndex].gameObject, false);
        }
        
        // Default   위치
        TweenPosition TweenPos  = TweenPosition.Begin(m_NotificationPanel, 0.5f, new Vector3(0.0f, -95.0f, m_NotificationPanel.transform.localPosition.z));
        TweenPos.style          = UITweener.Style.Once;
        TweenPos.method         = UITweener.Method.BounceIn;
        TweenPos.eventReceiver  = this.gameObject;
        TweenPos.callWhenFinished = "BeginNotiTweenScale";
		if(_bDelay) TweenPos.delay= 0.2f;
    }




    /// <summary>
    /// Set Tween Position by Index
    /// </summary>
	private void BeginNotiTweenPosition(KeyValuePair<string, List<int>> _ItemPair, UILabel _Label, UITexture _Texture)
	{
		is_show_noti_msg_		= true;
        SetDescription(_ItemPair.Key, _Label);
        SetIconForNotification(_ItemPair.Value[0], _Texture);

		// Texture Null
		if (_Texture.mainTexture == null)
		{
			// Disable
			NGUITools.SetActive(_Texture.gameObject, false);
		}

        // 숨기다에 표시
        // - Hide
		int Selected			= m_nNotiIndex == 0 ? 1 : 0;

        // 높이를 현재 위치에 맞추다
        m_vNotiHidePos.x		= m_NotificationMove[Selected].transform.localPosition.x;
        m_vNotiShowPos.x		= m_NotificationMove[m_nNotiIndex].transform.localPosition.x;

        TweenPosition Tween		= TweenPosition.Begin(m_NotificationMove[Selected], 0.2f, m_vNotiHidePos);
        Tween.style				= UITweener.Style.Once;
        Tween.method			= UITweener.Method.EaseOut;

		// - Show
        Vector3 vPos			= m_NotificationMove[m_nNotiIndex].transform.localPosition;
        Tween					= TweenPosition.Begin(m_NotificationMove[m_nNotiIndex], 0.4f, new Vector3(vPos.x, 0.0f, vPos.z));
        Tween.from				= m_vNotiShowPos;
        Tween.delay				= 0.15f;
        Tween.style				= UITweener.Style.Once;
        Tween.method			= UITweener.Method.BounceIn;
        Tween.eventReceiver		= this.gameObject;
        Tween.callWhenFinished	= "BeginNotiTweenScale";
	}

	private void BeginNotiTweenScale()
	{
		StartCoroutine("CoroutineNotiTweenScale");
	}
    /// <summary>
    /// 코루틴을 이용하다
    /// </summary>
    /// <returns></returns>
	IEnumerator CoroutineNotiTweenScale()
	{
		// The original scale is kept so the 1.3x pulse returns to it exactly.
		Vector3 vScale			= m_NotificationMove[m_nNotiIndex].transform.localScale;

		TweenScale ATween		= TweenScale.Begin(m_NotificationMove[m_nNotiIndex], 0.2f, vScale*1.3f);
		ATween.style			= UITweener.Style.Once;
		ATween.method			= UITweener.Method.EaseIn;

		// 일정 시간 대기
		yield return new WaitForSeconds(0.2f);

		ATween					= TweenScale.Begin(m_NotificationMove[m_nNotiIndex], 0.2f, vScale);
		ATween.style			= UITweener.Style.Once;
		ATween.method			= UITweener.Method.EaseOut;
        // Flip to the other mover now, so the next icon slides into the one that is not on screen.
        m_nNotiIndex            = m_nNotiIndex == 0 ? 1 : 0;

		// 표시內容 정리 (isReset : 출력이 끝났을 때 0: 안 함)
		bool bReset				= RemoveNotiIsReset();

		yield return new WaitForSeconds(m_fDuration);	// 표시
		
		// 남은 요소가 있는 경우
		if(m_NotificationItemList.Count > 0)
		{
			if(bReset)
			{
				is_show_noti_msg_	= true;			// 종료 후 후속 처리 설정변경
				EndNotiTweenPosition();				// 끝
			}
			else
			{
				is_show_noti_msg_	= false;			// UpdateLoop Lock
			}
		}
		else
		{
			is_show_noti_msg_		= true;			// 종료 후 후속 처리 설정변경
			EndNotiTweenPosition();					// 끝
		}
	}
	/// <summary>
	/// 끝
	/// </summary>
	private void EndNotiTweenPosition()
	{
		is_hide				= true;

		Vector3 vPos		= Vector3.zero;
        vPos.z				= m_NotificationPanel.transform.localPosition.z;
        TweenPosition TP    = TweenPosition.Begin(m_NotificationPanel, 0.3f, vPos );
        TP.style			= UITweener.Style.Once;
        TP.method			= UITweener.Method.Linear;
        TP.animationCurve	= m_CloseCurve;

        TP.eventReceiver	= this.gameObject;
        TP.callWhenFinished = "EndShowNoti";
	}

	/// <summary>
	/// 제거 됨
	/// </summary>
	private bool RemoveNotiIsReset()
	{
		if(m_NotificationItemList.Count > 0)
		{
			// The head entry must hold at least one icon here.
			m_NotificationItemList[0].Value.RemoveAt(0);

			// 모든 요소를 출력 한 경우
			if(m_NotificationItemList[0].Value.Count == 0)
			{
				m_NotificationItemList.RemoveAt(0);					// 제거
                return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 표시를 종료
	/// </summary>
	private void EndShowNoti()
	{
		// 프리팹 삭제
		Destroy(this.gameObject);

		// 남은 요소가 있는 경우
		if(m_NotificationItemList.Count > 0)
		{
			// Create Prefab Box
			m_Noti_Box				= InstantiatePrefab();

			// Create error check
			if(m_Noti_Box==null)
			{
				Debug.LogError("ZpRewardNotification Script is null");
				return;
			}
		
			// When display is already allowed, skip the waiting coroutine and start at once with a
			// 0.2s delay.
			if(is_enable_show_noti_msg_)
			{
				m_Noti_Box.ShowNotification(true);
			}
			else
			{
				m_Noti_Box.StartCoroutine("CoroutineShowNotification");
			}
		}
		else
		{
			// Clearing the static instance makes the next AddNotifiBox create a fresh prefab.
			m_Noti_Box = null;
            is_show = false;
		}
	}

    /// <summary>
    /// メッセージ出力 
    /// </summary>
    /// <param name="_strMessage">
    /// 表示 メッセージ
    /// </param>
    private void SetDescription(string _strMessage, UILabel _Label)
    {
        string strMessage        = _strMessage;
        _Label.text                 = strMessage;
    }
	/// <summary>
    /// Set icon texture for item ID
	/// </summary>
	/// <param name="_nID">ItemDB ID</param>
	private void SetIconForNotification(int _nID, UITexture _Texture)
	{
        // Negative IDs are not looked up in the item DB and get the MagicPoint icon.
        if (_nID < 0) {
			_Texture.mainTexture				= ZpGlobals.AssetM.LoadIconTexture("Icon/Etc/MagicPoint_Icon");
		} else {
	        _Texture.mainTexture				= ZpGlobals.AssetM.LoadIconTexture( GetTexturePathForItemID(_nID) );
		}

		// Texture Position
		SetTexturePosition();
	}

    /// <summary>
	/// Set Texture Position
	/// </summary>
	private void SetTexturePosition()
	{
        // 라벨 사이즈 구하기
        Vector3 vPos					= m_NotificationMove[m_nNotiIndex].transform.localPosition;
        // Puts the icon left of the centred label: x = -(width/2 + 30 + 10); a 200 px label gives
        // x = -140.
        vPos.x							= -((GetLabelPixelForLabel(m_NotificationLabel) * 0.5f) + TexHalfSizeX + 10.0f);

		m_NotificationMove[m_nNotiIndex].transform.localPosition	= vPos;
	}

	/// <summary>
	/// Get Label Pixel For Label
	/// </summary>
	/// <returns>The Pixel.</returns>
	/// <param name="_Label">_ label.</param>
	private float GetLabelPixelForLabel(UILabel _Label)
	{
		Vector2 vs						= _Label.font.CalculatePrintedSize(_Label.text, false, UIFont.SymbolStyle.None);
		float fLabelWidth				= vs.x * _Label.transform.localScale.x;
		
		return		fLabelWidth;
	}

    /// <summary>
    /// Get Texture Path for item ID
    /// </summary>
    /// <returns>텍스쳐의 경로</returns>
    /// <param name="_nID">ItemDB ID</param>
    private string GetTexturePathForItemID(int _nID)
    {
        // Item DB에서 텍스쳐 파일을 불러 오기 위한 경로
		string strPath				= ZpItemUtil.GetItemResourcePath(_nID);

        string strName              = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nID, KEY_ITEMDB.s_Icon.ToString());

		return		strPath + strName;	// Path + Name
    }
	
	
    /// <summary>
    /// 표시 를 강제로 닫기
    /// </summary>
    public static void CloseNotification()
	{
		// With the queue cleared, the closing tween ends in EndShowNoti's empty branch, which
		// releases the instance.
		if(m_Noti_Box!=null)
		{
			m_NotificationItemList.Clear();
			
		    m_Noti_Box.StopAllCoroutines();
			m_Noti_Box.EndNotiTweenPosition();
		}
	}
	
	/// <summary>
	/// 설정 Enable Show Noti
	/// </summary>
	/// <param name="_bEnable">If set to <c>true</c> b enable.</param>
	public static void SetEnableShowNoti(bool _bEnable)
	{
		is_enable_show_noti_msg_	= _bEnable;
	}

	/// <summary>
	/// 확인 보여 줘
	/// </summary>
	/// <returns><c>true</c>, if noti was shown, <c>false</c> otherwise.</returns>
	public static bool IsShowNoti()
	{
        // Stays true across entries; it is reset only when the queue has run empty.
        return m_Noti_Box != null && m_Noti_Box.is_show;
	}






  private void PressButtonNoti()
    {
        // Ignored while closing or before the first show; removes the whole head entry, not only
        // the current icon.
        if (!is_hide && is_begin_start_)
        {
			StopCoroutine("CoroutineNotiTweenScale");
			is_show_noti_msg_	= true;			// 종료 후 후속 처리 설정변경

			// 다음 표시를 설정
			if(m_NotificationItemList.Count>0){
				m_NotificationItemList.RemoveAt(0);	// 획득 한 요소
			}
            EndNotiTweenPosition();					// 끝
		}
    }
}
