/*
 * Queues item-acquisition and text notices and plays them one at a time in a single persistent
 * popup, which is built from a prefab on demand. The static AddNotifiBox calls create the instance
 * if needed, append to the queue and start a coroutine. That coroutine waits until display is
 * enabled and any reward notice has cleared, then slides the panel in. Two message slots then
 * alternate: each finished slide triggers a scale pulse, drops the queue head and waits the
 * display duration. After that wait, Update feeds the next message into the other slot, or the
 * panel slides out and destroys itself, clearing the static reference so the next add builds a
 * fresh popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpNotification : MonoBehaviour {
    private const float TexHalfSizeX = 30.0f;

    private const string kNamePrefab = "prefebNotification";
    /// <summary>
    /// The single live instance; it is null until the first add and again after the popup is
    /// destroyed.
    /// </summary>
    private static ZpNotification m_Noti_Box = null;

    /// <summary>
    /// 아이템 획득시
    /// </summary>
    static bool is_enable_show_noti_msg_ = false;

    public GameObject m_NotificationPanel = null;
    public GameObject[] m_NotificationMove = null;
    
    public UILabel[] m_NotificationLabel = null;
    public UITexture[] m_NotificationIconTexture = null;
    public AnimationCurve m_CloseCurve = null;

    List<NotificationMsg> m_NotificationItemList;

    /// <summary>
    /// Held true while a slide, pulse or wait is in progress, which stops Update from starting
    /// another message; it is cleared only when the wait after a pulse ends with messages still
    /// queued.
    /// </summary>
    bool is_show_noti_msg_ = false;
    /// <summary>
    /// Set once the first slide-in starts; until then each add starts the opening coroutine, and
    /// PressButtonNoti ignores presses.
    /// </summary>
    bool is_begin_start_ = false;
    bool is_hide = false;
    bool is_show = false;
    float m_fDuration = 0;
    /// <summary>
    /// Selects which of the two slots in the label, icon and move arrays holds the current message;
    /// it flips between 0 and 1 after each pulse.
    /// </summary>
    int m_nNotiIndex = 0;

    Vector3 m_vNotiShowPos;
    Vector3 m_vNotiHidePos;

    #region Standard Unity
    void Awake() 
    {
        if (m_NotificationItemList == null)
        {
            m_NotificationItemList = new List<NotificationMsg>();
        }
        // Starts true so Update cannot begin a slot slide before ShowNotification has run.
        is_show_noti_msg_ = true;
        is_show = false;
        m_fDuration = 2.0f;
        m_nNotiIndex = 0;

        m_vNotiShowPos = new Vector3(0.0f, 80.0f, 0.0f);
        m_vNotiHidePos = new Vector3(0.0f, -80.0f, 0.0f);

        Vector3 Height = m_NotificationPanel.transform.localPosition;
        Height.y = 10.0f;
        m_NotificationPanel.transform.localPosition = Height;

        // The popup survives scene loads; only EndShowNoti destroys it.
        DontDestroyOnLoad(this.gameObject);
    }

    void OnDestroy()
    {
        m_Noti_Box = null;
    }

    /// <summary>
    /// Places slot 0 at the centre and slot 1 at the waiting position above it, and selects slot 0;
    /// it returns false, which aborts the show, when fewer than two move slots are assigned.
    /// </summary>
    bool Reset()
    {
        if (m_NotificationMove != null &&
            m_NotificationMove.Length > 1)
        {
            m_NotificationMove[0].transform.localPosition = Vector3.zero;
            m_NotificationMove[1].transform.localPosition = m_vNotiShowPos;
            m_nNotiIndex = 0;
            return true;
        }

        return false;
    }

    void Update()
    {
        if (is_enable_show_noti_msg_)
        {
            if (is_show_noti_msg_ == false &&
            m_NotificationItemList.Count > 0 )
            {
                // The head is removed only after its pulse, so index 0 is still the message about
                // to be shown.
                BeginNotiTweenPosition(m_NotificationItemList[0], m_NotificationLabel[m_nNotiIndex], m_NotificationIconTexture[m_nNotiIndex]);
            }
        }
    }

    IEnumerator CoroutineShowNotification()
    {
        while (is_enable_show_noti_msg_ == false)
        {
            yield return new WaitForEndOfFrame();
        }

        // Records whether a reward notice was showing, so the 0.2 s gap is added only after
        // waiting for one.
        bool bDelay = ZpRewardNotification.IsShowNoti();

        while (ZpRewardNotification.IsShowNoti())
        {
            yield return new WaitForEndOfFrame();
        }

        if (bDelay)
        {
            yield return new WaitForSeconds(0.2f);
        }

        ShowNotification();
    }
    #endregion
    /// <summary>
    /// 게임 아이템 획득 메세지 띄우기(아이템 ID로)
    /// </summary>
    public static void AddNotifiBox(int _nID)
    {
        if (m_Noti_Box == null)
        {
            CreateNoti();
        }
        m_Noti_Box.m_NotificationItemList.Add(new NotificationMsg(_nID));

        // Only the first show goes through the coroutine; later messages are picked up by Update.
        if (m_Noti_Box.is_begin_start_ == false)
        {
            m_Noti_Box.StartCoroutine("CoroutineShowNotification");
        }
        
    }
    /// <summary>
    /// 게임 아이템 획득 메세지 띄우기(아이템 Msg로)
    /// </summary>
    public static void AddNotifiBox(string _nMSG)
    {
        if (m_Noti_Box == null)
        {
            CreateNoti();
        }
        m_Noti_Box.m_NotificationItemList.Add(new NotificationMsg(_nMSG));

        if (m_Noti_Box.is_begin_start_ == false)
        {
            m_Noti_Box.StartCoroutine("CoroutineShowNotification");
        }
    }
    
    static void CreateNoti()
    {
        m_Noti_Box = InstantiatePrefab();
        if (m_Noti_Box == null)
        {
            Debug.LogError("ZpNotification Script is null");
            return;
        }
        
        if (m_Noti_Box.m_NotificationItemList == null)
        {
            m_Noti_Box.m_NotificationItemList = new List<NotificationMsg>();
        }
    }
    /// <summary>
    /// 게임 아이템 획득 메세지 띄우기(배열로)
    /// </summary>
    public static void AddNotifiBox(int[] _arrayID)
    {
        foreach(int id in _arrayID)
        {
            AddNotifiBox(id);
        }
    }

    static ZpNotification InstantiatePrefab()
    {
        GameObject PrefebDialog = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + kNamePrefab);

        ZpNotification newDialog = PrefebDialog.GetComponent<ZpNotification>();

        return newDialog;
    }
    
    void ShowNotification()
    {
        if (Reset() == false)
        {
            return;
        }
        is_begin_start_ = true;
        is_show_noti_msg_ = true;
        is_hide = false;
        is_show = true;
        // Text must be set before the icon because the icon's x position is computed from the
        // label's printed width.
        SetDescription(m_NotificationItemList[0], m_NotificationLabel[m_nNotiIndex]);
        SetIconForNotification(m_NotificationItemList[0], m_NotificationIconTexture[m_nNotiIndex]);

        if (m_NotificationIconTexture[m_nNotiIndex].mainTexture == null)
        {
            NGUITools.SetActive(m_NotificationIconTexture[m_nNotiIndex].gameObject, false);
        }

        // Drops the panel to y = -95 over 0.5 s; on completion it starts the first scale pulse
        // directly, so the first message skips BeginNotiTweenPosition.
        TweenPosition TweenPos = TweenPosition.Begin(m_NotificationPanel, 0.5f, new Vector3(0,-95));
        TweenPos.style = UITweener.Style.Once;
        TweenPos.method = UITweener.Method.BounceIn;
        TweenPos.eventReceiver = this.gameObject;
        TweenPos.callWhenFinished = "BeginNotiTweenScale";
    }

    void BeginNotiTweenPosition(NotificationMsg _nID, UILabel _Label, UITexture _Texture)
    {
        is_show_noti_msg_ = true;
        SetDescription(_nID, _Label);
        SetIconForNotification(_nID, _Texture);

        NGUITools.SetActive(_Texture.gameObject, _Texture.mainTexture != null);

        // Moves the slot holding the previous message down to y = -80 while the current slot drops
        // from y = 80 to 0 after a 0.15 s delay, so the new text replaces the old one from above.
        TweenPosition TweenPos = TweenPosition.Begin(m_NotificationMove[m_nNotiIndex == 0 ? 1 : 0], 0.2f, m_vNotiHidePos);
        TweenPos.style = UITweener.Style.Once;
        TweenPos.method = UITweener.Method.EaseOut;
        
        Vector3 vNotiMovePos = m_NotificationMove[m_nNotiIndex].transform.localPosition;
        TweenPos = TweenPosition.Begin(m_NotificationMove[m_nNotiIndex], 0.4f, new Vector3(vNotiMovePos.x, 0.0f, vNotiMovePos.z));
        TweenPos.from = m_vNotiShowPos;
        TweenPos.delay = 0.15f;
        TweenPos.style = UITweener.Style.Once;
        TweenPos.method = UITweener.Method.BounceIn;

        TweenPos.eventReceiver = this.gameObject;
        TweenPos.callWhenFinished = "BeginNotiTweenScale";
    }

    void BeginNotiTweenScale()
    {
        StartCoroutine("CoroutineNotiTweenScale");        
    }

    IEnumerator CoroutineNotiTweenScale()
    {
        // Captures the resting scale so the 1.2x pulse returns exactly to it.
        Vector3 vScale = m_NotificationMove[m_nNotiIndex].transform.localScale;
        TweenScale ATween = TweenScale.Begin(m_NotificationMove[m_nNotiIndex], 0.2f, vScale * 1.2f);
        ATween.style = UITweener.Style.Once;
        ATween.method = UITweener.Method.EaseIn;

        yield return new WaitForSeconds(0.2f);

        ATween = TweenScale.Begin(m_NotificationMove[m_nNotiIndex], 0.2f, vScale);
        ATween.style = UITweener.Style.Once;
        ATween.method = UITweener.Method.EaseOut;

        // Flips the slot and drops the shown message before the wait, so the next message lands in
        // the slot that just moved out.
        m_nNotiIndex = (m_nNotiIndex == 0)? 1 : 0;
        RemoveNoti();

        yield return new WaitForSeconds(m_fDuration);

        // With messages left, clearing the flag lets Update start the next slide; otherwise the
        // flag stays set and the panel slides out.
        if (m_NotificationItemList.Count > 0)
        {
            is_show_noti_msg_ = false;
        }
        else
        {
            is_show_noti_msg_ = true;
            EndNotiTweenPosition();
        }
    }

    void EndNotiTweenPosition()
    {
        is_hide = true;

        // Returns the panel to the origin over 0.3 s, shaped by m_CloseCurve; EndShowNoti runs
        // when it finishes.
        TweenPosition TweenPos = TweenPosition.Begin(m_NotificationPanel, 0.3f, Vector3.zero);
        TweenPos.style = UITweener.Style.Once;
        TweenPos.method = UITweener.Method.Linear;
        TweenPos.animationCurve = m_CloseCurve;

        TweenPos.eventReceiver = this.gameObject;
        TweenPos.callWhenFinished = "EndShowNoti";
    }

    void RemoveNoti()
    {
        m_NotificationItemList.RemoveAt(0);
    }

    void EndShowNoti()
    {
        is_show = false;

        // Destroying the popup triggers OnDestroy, which clears the static reference.
        Destroy(this.gameObject);

        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_Post_NewCheck();            
        }
    }

    #region 텍스트, 텍스쳐 세팅
    /// <summary>
    /// 디스크립션 세팅
    /// </summary>
    /// <param name="_nID">아이템ID</param>
    void SetDescription(NotificationMsg _nID, UILabel _Label)
    {
	    // Positive IDs show the item's database name inside the localized Noti_PopText template;
	    // any other value shows Msg unchanged.
	    if(_nID.itemID > 0)
	    {
	        string strName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nID.itemID, KEY_ITEMDB.s_Name.ToString());
				    
	        string strText = ZpGlobalText.Instance.GetString("Noti_PopText");
	        strText = string.Format(strText, strName);
	        _Label.text = strText;	
	    }
        else
        {
            _Label.text = _nID.Msg;
        }
    }
    
    /// <summary>
    /// 노티 아이콘 설정
    /// </summary>
    void SetIconForNotification(NotificationMsg _nID, UITexture _Texture)
    {
        if(_nID.itemID > 0)
        {
            _Texture.enabled = true;
            _Texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(GetTexturePathForItemID(_nID.itemID));
            SetTexturePosition();
        }
        else
        {
            _Texture.enabled = false;
        }
    }

    /// <summary>
    /// 노티 아이콘 위치 설정
    /// </summary>
    void SetTexturePosition()
    {
        Vector3 vPos = m_NotificationIconTexture[m_nNotiIndex].transform.localPosition;

        // Places the icon left of the centred label, offset by half the label width plus the icon
        // half-width and a 10 px gap; e.g. a 200 px label gives x = -(100 + 30 + 10) = -140. It
        // reads the slot at m_nNotiIndex, which is the slot both callers pass in.
        vPos.x = -((GetLabelPixelForLabel(m_NotificationLabel[m_nNotiIndex]) * 0.5f) + TexHalfSizeX + 10.0f);

        m_NotificationIconTexture[m_nNotiIndex].transform.localPosition = vPos;
    }

    /// <summary>
    /// 라벨의 픽셀(길이)을 반환한다.
    /// </summary>
    float GetLabelPixelForLabel(UILabel _Label)
    {
        
        Vector2 vSize = _Label.font.CalculatePrintedSize(_Label.text, false, UIFont.SymbolStyle.None);

        // The printed size is multiplied by the label's x scale to give its width in the parent's
        // space; e.g. 5 × 20 = 100.
        float fTextPixel = vSize.x * _Label.transform.localScale.x;
        
        return fTextPixel;
    }
    /// <summary>
    /// 아이템 ID에 해당하는 텍스쳐 파일 경로 반환
    /// </summary>
    string GetTexturePathForItemID(int _nID)
    {
        string strPath = ZpItemUtil.GetItemResourcePath(_nID);

        string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nID, KEY_ITEMDB.s_Icon.ToString());
        
        // Concatenates the item's resource folder with the icon name taken from the item database.
        return strPath + strIconName;
    }

    #endregion

    #region Interface Funtion

    /// <summary>
    /// 아이템 획득 메세지 강제로 닫기.
    /// </summary>
    public static void CloseNotification()
    {
        if (m_Noti_Box != null)
        {
            // Stopping coroutines first keeps a pending pulse or wait from starting another slide
            // once the close begins.
            m_Noti_Box.StopAllCoroutines();
            m_Noti_Box.EndNotiTweenPosition();
        }
    }

    /// <summary>
    /// 노티 출력 가능한지 설정
    /// </summary>
    public static void SetEnableShowNoti(bool _bEnable)
    {
        is_enable_show_noti_msg_ = _bEnable;
    }

    /// <summary>
    /// 아이템 획득 메시지 보여지는 상태인지 반환
    /// </summary>
    public static bool IsShowNoti ()
    {
        // True from ShowNotification until the close tween finishes.
        return (m_Noti_Box != null) && m_Noti_Box.is_show;
    }

    #endregion

    #region Button Event

    void PressButtonNoti()
    {
        // Ignores presses before the first show and after closing has begun, so the close tween is
        // not restarted.
        if (is_hide == false &&
            is_begin_start_ == true)
        {
            EndNotiTweenPosition();
        }
    }
    #endregion
}
