/*
 * A ranking popup that pages through a server ranking list in a draggable panel. Each
 * NET_RANK_LIST reply either feeds the Top 10 popup, when a Top 10 request is pending, or goes to
 * Initialize. Initialize builds the panel fresh after a reset, or updates it and keeps the scroll
 * anchored. Dragging past either end requests the next block of ranks, and m_IsReceived allows
 * only one request to be outstanding at a time. A coroutine counts the reset time down once per
 * second and reloads the list when it reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serializable so that its labels and buttons can be assigned in the inspector as a field of
/// ZpRanking.
/// </summary>
[System.Serializable]
public class RankingTime
{
    public UILabel LabelWeekly;
    public UILabel LabelTime;

    public UILabel LabelWeeklyBtnEnable;
    public UILabel LabelWeeklyBtnDisable;
    public UILabel LabelMonthlyBtnEnable;
    public UILabel LabelMonthlyBtnDisable;

    public GameObject ObjWeeklyBtn;
    public GameObject ObjMonthlyBtn;

    public void Init()
    {
        LabelWeeklyBtnEnable.text = ZpGlobalText.Instance.GetString("Ranking_Weekly");
        LabelWeeklyBtnDisable.text = ZpGlobalText.Instance.GetString("Ranking_Weekly");
        LabelMonthlyBtnEnable.text = ZpGlobalText.Instance.GetString("Ranking_Monthly");
        LabelMonthlyBtnDisable.text = ZpGlobalText.Instance.GetString("Ranking_Monthly");
    }

    /// <summary>
    /// True shows the weekly title and tints both the title and the countdown with the weekly
    /// color; false shows the monthly title with its own tint.
    /// </summary>
    public void SetWeeklyBtnEnable(bool _bEnable)
    {
        if (_bEnable)
        {
            LabelWeekly.text = ZpGlobalText.Instance.GetString("Ranking_Weekly");
            LabelWeekly.color = new Color(18.0f / 255.0f, 255.0f / 255.0f, 150.0f / 255.0f);
            LabelTime.color = LabelWeekly.color;
        }
        else
        {
            LabelWeekly.text = ZpGlobalText.Instance.GetString("Ranking_Monthly");
            LabelWeekly.color = new Color(0 / 255.0f, 200.0f / 255.0f, 255.0f / 255.0f);
            LabelTime.color = LabelWeekly.color;
        }
    }

    /// <summary>
    /// For true, the weekly enabled label and the monthly disabled label show; for false, the
    /// reverse.
    /// </summary>
    public void SetWeeklyBtnEnableState(bool _bEnable)
    {
        NGUITools.SetActive(LabelWeeklyBtnEnable.gameObject, _bEnable);
        NGUITools.SetActive(LabelWeeklyBtnDisable.gameObject, !_bEnable);

        NGUITools.SetActive(LabelMonthlyBtnDisable.gameObject, _bEnable);
        NGUITools.SetActive(LabelMonthlyBtnEnable.gameObject, !_bEnable);
    }
}

public class ZpRanking : ZpPopupDialogBase {
    const string kNameRankingTop = "prefabRanking_Top10";
    const string kNameRankingReward = "prefabRanking_Reward";

    public ZpDraggablePanel_MaintainFocus m_DragPanel;
    public RankingTime m_Time;

    public ZpUICheckboxButton m_PointTab;
    public ZpUICheckboxButton m_GoldTab;

    public UILabel m_LabelPointTabBtn;
    public UILabel m_LabelGoldTabBtn;
    public UILabel m_LabelExpTabBtn;
    public UILabel m_LabelTip;

    public GameObject m_TweenPositionRank;
    public GameObject m_ButtonReward;
    public GameObject m_GameObjectTip;


    public UISprite m_SpriteClass;

    /// <summary>
    /// One entry per received row, each holding the row and the player's own rank;
    /// SetRankingContents reads the entries by index.
    /// </summary>
    List<ZpParameter> m_RankingList = new List<ZpParameter>();
    int m_nMyRank;
    int m_nCurrPage;
    int m_nCurrRankType;
    /// <summary>
    /// Lowest and highest ranks of the shown block, not counting the player's trailing row. The Pre
    /// values hold the previous block, and both at zero marks a first load.
    /// </summary>
    int m_RangeMin;
    int m_RangeMax;
    int m_nPreRangeMin;
    int m_nPreRangeMax;
    /// <summary>
    /// Rank limits from the last reply; OnDragFinished requests more rows only while the shown
    /// range is inside them.
    /// </summary>
    int m_rankingTop;
    int m_rankingBottom;
    int m_Class;
    bool m_OnWeekTap;
    bool m_OnPointTap;
    /// <summary>
    /// Countdown in seconds. m_TimeStart stays true until a reset, so later page replies do not
    /// overwrite the running count.
    /// </summary>
    int m_RemainTime;
    bool m_TimeStart;
    /// <summary>
    /// True after an upward request, from m_RangeMin, and false after a downward one; Initialize
    /// uses it to pick the anchor row.
    /// </summary>
    bool direction;
    bool m_OnTopRank;
    /// <summary>
    /// Cleared when a request is sent and set when a reply arrives; sendPacket sends nothing while
    /// it is false.
    /// </summary>
    bool m_IsReceived;
    TweenScale tweenScale;

    [HideInInspector]
    public ZpRankingTop RankTop;
    [HideInInspector]
    public ZpRanking_Reward RankReward;

    Vector3 m_vEnabelLabelScale;

    void Awake()
    {
        base.Initialize(true);

        m_LabelTitle.text = ZpGlobalText.Instance.GetString("Ranking_TaskTitle");
        m_LabelPointTabBtn.text = ZpGlobalText.Instance.GetString("Ranking_PointTap");
        m_LabelGoldTabBtn.text = ZpGlobalText.Instance.GetString("Ranking_GoldTap");
        m_LabelExpTabBtn.text = ZpGlobalText.Instance.GetString("Ranking_EXPTap");
        m_LabelTip.text = ZpGlobalText.Instance.GetString("Ranking_RankPointUpdate_Message");

        ZpEventListener.AddListener(NETEVENT.NET_RANK_LIST.ToString(), this);

        m_nMyRank = 0;
        m_nCurrRankType = 0;
        m_nCurrPage = 0;
        m_RangeMax = 0;
        m_RangeMin = 0;
        m_nPreRangeMax = 0;
        m_nPreRangeMin = 0;
        // Starts true so that the first request can be sent.
        m_IsReceived = true;
        m_DragPanel.onDragFinished = this.OnDragFinished;
        m_EnableLabelColor = m_LabelPointTabBtn.color;
        m_vEnabelLabelScale = m_LabelPointTabBtn.transform.localScale;

        m_OnWeekTap = true;
        m_OnPointTap = false;

        m_TimeStart = false;
        m_OnTopRank = false;
        m_RemainTime = 0;
        m_Time.Init();

        NGUITools.SetActiveSelf(m_TweenPositionRank, false);

        // KR hides the weekly/monthly buttons and the tabs, the other listed countries show them,
        // and an unlisted country leaves them as they are.
        switch(ZpGlobals.SceneM.m_Country)
        {
            case ZpSceneManager.RMCountry.KR:
                NGUITools.SetActiveSelf(m_Time.ObjWeeklyBtn, false);
                NGUITools.SetActiveSelf(m_Time.ObjMonthlyBtn, false);

                NGUITools.SetActiveSelf(m_PointTab.gameObject, false);
                NGUITools.SetActiveSelf(m_GoldTab.gameObject, false);
                break;

            case ZpSceneManager.RMCountry.TW:
            case ZpSceneManager.RMCountry.CN:
            case ZpSceneManager.RMCountry.EN:
            case ZpSceneManager.RMCountry.JP:
                NGUITools.SetActiveSelf(m_Time.ObjWeeklyBtn, true);
                NGUITools.SetActiveSelf(m_Time.ObjMonthlyBtn, true);

                NGUITools.SetActiveSelf(m_PointTab.gameObject, true);
                NGUITools.SetActiveSelf(m_GoldTab.gameObject, true);
                break;
        }
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();
        StartCoroutine("CoroutineStart");
    }

    /// <summary>
    /// Starts the countdown loop, then hides the tip, pops it in after 0.4 s and shrinks it away 3
    /// s later.
    /// </summary>
    IEnumerator CoroutineStart()
    {
        StartCoroutine("CoroutineCheckUpdateTime");

        m_GameObjectTip.transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(0.4f);

        TweenScale tweenScale = TweenScale.Begin(m_GameObjectTip, 0.4f, Vector3.one);
        tweenScale.method = UITweener.Method.BounceIn;

        yield return new WaitForSeconds(3f);

        tweenScale = TweenScale.Begin(m_GameObjectTip, 0.1f, Vector3.zero);
        tweenScale.method = UITweener.Method.EaseIn;
    }

    /// <summary>
    /// Both branches clear the pending Top 10 flag and mark the reply as received. On the main
    /// path, the first reply activates the popup and picks the class sprite for rankingClass 0 to
    /// 4.
    /// </summary>
    private void NET_RANK_LIST(AldaRo.KMRankList[] _rankList, int _length, string _remainTime, int rankingTop, int rankingBottom, int rankingClass)
    {
        if (m_OnTopRank)
        {
            if (!NGUITools.GetActive(RankTop.gameObject))
            {
                NGUITools.SetActiveSelf(RankTop.gameObject, true);
            }
            RankTop.Initialize(_rankList, _length);
        }
        else
		{
            // bAnim is true only when this reply first activates the popup, which delays the rank
            // mark by 0.4 s. The mark plays forward only for a class from 0 to 4.
            bool bAnim = false;
            if (!NGUITools.GetActive(this.gameObject))
            {
                NGUITools.SetActiveSelf(this.gameObject, true);

                switch (rankingClass)
                {
                    case 0:
                        m_SpriteClass.spriteName = "Ranking_Img_Rank_S";
                        break;

                    case 1:
                        m_SpriteClass.spriteName = "Ranking_Img_Rank_A";
                        break;

                    case 2:
                        m_SpriteClass.spriteName = "Ranking_Img_Rank_B";
                        break;

                    case 3:
                        m_SpriteClass.spriteName = "Ranking_Img_Rank_C";
                        break;

                    case 4:
                        m_SpriteClass.spriteName = "Ranking_Img_Rank_D";
                        break;
                }
                bAnim = true;
            }

            StopCoroutine("CoroutineShowRankMark");
            StartCoroutine("CoroutineShowRankMark", new ZpParameter(new object[] { bAnim, (rankingClass >= 0 && rankingClass < 5) }));

			Initialize( _rankList, _length );
			m_rankingBottom = rankingBottom;
			m_rankingTop = rankingTop;
			m_Class = rankingClass;

			// Only the first reply after a reset sets the countdown; System.Convert.ToInt32 throws
			// on a string that is not an integer.
			if( m_TimeStart == false )
			{
				m_RemainTime = System.Convert.ToInt32( _remainTime );
				m_TimeStart = true;
			}

            m_Time.SetWeeklyBtnEnable(m_OnWeekTap);
			TimeStamp( m_RemainTime );
		}

		m_OnTopRank = false;
		m_IsReceived = true;
	}

	/// <summary>
	/// Ticks once per second. At zero it resets the range and requests the list again, and while a
	/// request is pending it re-checks every frame. Clearing m_TimeStart lets the next reply
	/// restart the count.
	/// </summary>
	IEnumerator CoroutineCheckUpdateTime()
	{
		while (true)
		{
			if (m_RemainTime <= 0)
			{
				if (m_IsReceived == true)
				{
					ResetRange();
					sendPacket(false , 0);

					m_TimeStart = false;
				}
				yield return null;
				continue;
			}
			yield return new WaitForSeconds(1f);
			m_RemainTime--;
			TimeStamp(m_RemainTime);
		}
	}

    /// <summary>
    /// Expects the pair [bAnim, bShow]. Without a TweenPosition the mark is hidden again. With one,
    /// true plays it forward in 0.8 s with a bounce, and false plays it backward in 0.2 s.
    /// </summary>
    IEnumerator CoroutineShowRankMark(ZpParameter _param)
    {
        if (_param == null || _param.Length() < 2)
            yield break;

        if ((bool)_param[0])
            yield return new WaitForSeconds(0.4f);

        NGUITools.SetActiveSelf(m_TweenPositionRank, true);
        TweenPosition tweenPos = m_TweenPositionRank.GetComponent<TweenPosition>();
        if (tweenPos == null)
        {
            // ±×³É º¸ÀÌ°Ô.
            NGUITools.SetActiveSelf(m_TweenPositionRank, false);
            yield break;
        }

        bool bShow = (bool)_param[1];
        tweenPos.duration = bShow ? 0.8f : 0.2f;
        tweenPos.method = bShow ? UITweener.Method.BounceIn : UITweener.Method.EaseOut;
        tweenPos.Play(bShow);
    }

	// ·©Å· ¸®½ºÆ® °»½Å
	public void Initialize( AldaRo.KMRankList[] _rankList, int _length )
	{
		m_RankingList.Clear();
		// The last row is taken as the player's own rank, and a one-row reply leaves the range at
		// zero. Example: ranks 11–20 followed by rank 35 give m_RangeMin 11, m_RangeMax 20 and
		// m_nMyRank 35.
		if (_length == 1)
		{
			m_RangeMin = 0;
			m_RangeMax = 0;
			m_nMyRank = _rankList[ 0 ].Ranking;
		}
		else if (_length == 2)
		{
			m_RangeMin = _rankList[ _length - 2 ].Ranking;
			m_RangeMax = _rankList[ _length - 2 ].Ranking;
			m_nMyRank = _rankList[ _length - 1 ].Ranking;
		}
		else
		{
			m_RangeMin = _rankList[ 0 ].Ranking;
			m_RangeMax = _rankList[ _length - 2 ].Ranking;
			m_nMyRank = _rankList[ _length - 1 ].Ranking;
		}

		//¸¶ÀÏ ·©Å· À§Ä¡ Ã£±â
		int MyRankIndex = 0;
		for(int i=0; i < _length; i++)
		{
			if(m_nMyRank == _rankList[ i ].Ranking)
			{
				MyRankIndex = i;
				break;
			}
		}

		for ( int i = 0; i < _length; i++ )
		{
			ZpParameter data = new ZpParameter( new object[] { _rankList[ i ], m_nMyRank } );
			m_RankingList.Add( data );
		}

		// On a first load, an unranked player (rank 0) shows every row. Otherwise the trailing row
		// is dropped when the player's rank equals m_RangeMax or the list holds at most
		// RANKING_LIST_SIZE rows.
		if( m_nPreRangeMin == 0 && m_nPreRangeMax == 0 )
		// Á¦ÀÏ ¾Õ¿¡ ·©Å©°¡ ¾øÀ»¶§ ¸ðµÎ ¸®½ºÆ®°¡ Á¼Çô¾ßµÈ´Ù. 900¼¼Æ® ÀÌ»óºÎÅÍ ¹®Á¦¹ß»ý
		{
			if (m_nMyRank == 0)
			{
				m_DragPanel.Initialize(m_RankingList.Count, SetRankingContents, _length);

				// A focus clone that has ZpRankingListContents receives the local player's uid.
				if (m_DragPanel.m_FocusContentsClone != null)
				{
					ZpRankingListContents clone = m_DragPanel.m_FocusContentsClone.GetComponent<ZpRankingListContents>();
					if (clone != null)
					{
						clone.GetSetUID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID;
					}
				}
			}
			else
			{
					// Èú´ö Çü½Ä No.016 ·©Å·¸®½ºÆ® º¯°æ ( 2014. 8.28)
					int Count = m_RankingList.Count;
					if(m_nMyRank == m_RangeMax || Count <= ZpDraggablePanel_MaintainFocus.RANKING_LIST_SIZE)
					   Count--;

					m_DragPanel.Initialize( Count, SetRankingContents, MyRankIndex );
					if(m_DragPanel.m_FocusContentsClone != null)
					{
						ZpRankingListContents clone = m_DragPanel.m_FocusContentsClone.GetComponent<ZpRankingListContents>();
						if(clone != null)
						{
							clone.GetSetUID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID;
						}
					}
			}
		}
		else
		{
			// Finds where the old block meets the new one: when scrolling up, one row before rank
			// m_nPreRangeMin-1; when scrolling down, one row after rank m_nPreRangeMax+1; 0 if no
			// row matches. Example: old block 11–20 and new rows 21–30 give MaintainIndex 1.
			int MaintainIndex = 0;	// °»½Å½Ã À¯ÁöÇØ¾ßÇÒ ÀÎµ¦½º
			for(int i = 0; i < _length; i++)
			{
				if(direction == true)
				{
					if(m_nPreRangeMin - 1 == _rankList[i].Ranking)
					{
						MaintainIndex = i - 1;	// ÀÌÀü ¸®½ºÆ®ÀÇ Ã¹¹øÂ° Æ÷½ºÆ®ÀÇ ÀÎµ¦½º
						break;
					}
				}
				else
				{
					if(m_nPreRangeMax + 1 == _rankList[i].Ranking)
					{
						MaintainIndex = i + 1;	// ÀÌÀü ¸®½ºÆ®ÀÇ ¸¶Áö¸· Æ÷½ºÆ®ÀÇ ¹Ù·Î ÀÌÈÄ Æ÷½ºÆ® ÀÎµ¦½º
						break;
					}
				}
			}

			// The trailing row is dropped unless the player is unranked. A player whose rank
			// number is below m_RangeMin gets focus index 0, and one above m_RangeMax gets the
			// last index.
			int IndexCount = 0;
			{
				if(m_nMyRank == 0)
				{
					MyRankIndex = _length - 1;
					IndexCount = m_RankingList.Count;
				}
				else if (m_RangeMin <= m_nMyRank && m_nMyRank <= m_RangeMax)
				{
					IndexCount = m_RankingList.Count - 1;
				}
				else if (m_RangeMin > m_nMyRank)
				{
					IndexCount = m_RankingList.Count - 1;
					MyRankIndex = 0;
				}
				else if (m_RangeMax < m_nMyRank)
				{
					IndexCount = m_RankingList.Count - 1;
					MyRankIndex = _length - 1;
				}
				m_DragPanel.listUpdate(IndexCount, SetRankingContents, MaintainIndex, m_nMyRank, MyRankIndex, m_RangeMin, m_RangeMax);

				if(m_DragPanel.m_FocusContentsClone != null)
				{
					ZpRankingListContents clone = m_DragPanel.m_FocusContentsClone.GetComponent<ZpRankingListContents>();
					if(clone != null)
					{
						// The rank label shows " - " for rank 0.
						clone.GetSetUID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID;

						// Çë´ö Çü½Ä: ·©Å·¸®½ºÆ® ¼öÁ¤ (2014. 9.24)
						if(m_nMyRank == 0) clone.m_LabelRank.text = " - ";
						else			   clone.m_LabelRank.text = m_nMyRank.ToString();
					}
				}
		}
		}

		// These limits make the next reply an update anchored on this block.
		m_nPreRangeMax = m_RangeMax;
		m_nPreRangeMin = m_RangeMin;
	}

	// ·©Å© °»½Å½Ã È£Ãâ contents
	private void SetRankingContents( ZpUIDraggablePanelEx.GridContents _Contents, int index )
	{
		// The panel calls this to fill a cell; cells without contents only get their index.
		_Contents.index = index;
		if (_Contents.contents)
		{
			_Contents.contents.Initialize( m_RankingList[ index ] );
		}
	}

	protected override void Close()
	{
		// Clears the lobby's reference to this popup after the base close.
		base.Close();

		if( ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene )
		{
			ZpGlobals.SceneM.MainMenuScene.Lobby.Ranking = null;
		}
	}

	/// <summary>
	/// Asks for ranks from m_RangeMin when going up and from m_RangeMax otherwise, with the current
	/// page (0 weekly, 1 monthly) and rank type. The Top 10 button uses searchType 1.
	/// </summary>
	void sendPacket( bool isUp, byte searchType )
	{
		if( ZpGlobals.UsingNetwork && m_IsReceived == true)
		{
			int target = 0;

			if( isUp == true )
				target =  m_RangeMin;
			else
				target = m_RangeMax;

			ZpGlobals.Network.SendTCP_Req_Rank_List(target , m_nCurrPage, m_nCurrRankType, searchType , false);
			m_IsReceived = false;
		}
	}


	void OnDragFinished( UIDraggablePanel _dragPanel )
	{
		// A positive y offset asks upward and a negative one downward. Example: with m_rankingTop
		// 1, m_RangeMin 11 sends a request and m_RangeMin 1 does not.
		Vector3 constraint = m_DragPanel.panel.CalculateConstrainOffset( m_DragPanel.bounds.min, m_DragPanel.bounds.max );

		if( constraint.y > 0f )
		{
			direction = true;
			if( m_RangeMin >= m_rankingTop + 1)
				sendPacket( direction , 0 );
		}
		else if( constraint.y < 0f )
		{
			direction = false;
			if( m_RangeMax <= m_rankingBottom - 1)
				sendPacket( direction , 0 );
		}
	}

	void TimeStamp( int _sec )
	{
		// One day or more uses the localized day text, and less uses hh:mm:ss. Example: 3725 s
		// shows 01:02:05.
		System.TimeSpan time = System.TimeSpan.FromSeconds( _sec );
		string txt = string.Empty;

		// ÀÏ°³¿ùÀÌ»óÀÏ °æ¿ì [~ÀÏÀÌ ÁöÇßÀ¸¹Ç·Î Á¤º¸°¡ ÃÊ±âÈ­µË´Ï´Ù]
		string sRemainResetDay = ZpGlobalText.Instance.GetString("Remain_Reset_Day");
		if(time.Days > 0)
		{
			txt = string.Format(sRemainResetDay,time.Days);
		}
		else
		{
			txt = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds );
		}

		m_Time.LabelTime.text = txt;
	}

	void showRewardButton( bool isVisiable )
	{	
		// Shown: grows from zero to full scale in 0.4 s with a bounce. Hidden: shrinks to zero in
		// 0.1 s.
		if( isVisiable )
		{
			m_ButtonReward.transform.localScale = Vector3.zero;
			tweenScale = TweenScale.Begin( m_ButtonReward , 0.4f , Vector3.one);
			tweenScale.method = UITweener.Method.BounceIn;
			tweenScale = TweenScale.Begin( m_ButtonReward , 0.4f , Vector3.one);
			tweenScale.method = UITweener.Method.BounceIn;
		}
		else
		{
			tweenScale = TweenScale.Begin( m_ButtonReward , 0.1f , Vector3.zero);
			tweenScale.method = UITweener.Method.EaseIn;
			tweenScale = TweenScale.Begin( m_ButtonReward , 0.1f , Vector3.zero);
			tweenScale.method = UITweener.Method.EaseIn;
		}
	}

	void ResetRange()
	{
		// With all limits at zero, the next Initialize rebuilds the panel instead of updating it.
		m_nPreRangeMax = 0;
		m_nPreRangeMin = 0;

		m_RangeMax = 0;
		m_RangeMin = 0;
	}

	// UI EVENT ==================================================
	void PressCheckButton_Weekly( bool _bCheck )
	{
		if( m_Time != null )
		{
            m_Time.SetWeeklyBtnEnableState(_bCheck);

			// Reloads from page 0 only when weekly changes from unchecked to checked, and lets the
			// next reply restart the countdown.
			if( _bCheck == true && m_OnWeekTap != _bCheck )
			{
				m_nCurrPage = 0;
				ResetRange();
				sendPacket( false , 0 );
				m_TimeStart = false;
			}

			m_OnWeekTap = _bCheck;
		}
    }

    void PressCheckButton_Monthly(bool _bCheck)
    {
        if (m_Time != null)
        {
            m_Time.SetWeeklyBtnEnableState(!_bCheck);
            // Reloads page 1 on every checked event.
            if (_bCheck == true)
            {
                m_nCurrPage = 1;
                ResetRange();
                sendPacket(false, 0);
                m_TimeStart = false;
            }
        }
    }

	void PressCheckButton_PointTab( bool _bCheck )
	{
		SetLabelDisableState(_bCheck, m_LabelPointTabBtn,Color.clear, m_vEnabelLabelScale,0.85f);
		if( _bCheck == true )
		{
			// Reloads only if m_OnPointTap is already true; since it starts false, the first check
			// only sets it.
			if ( _bCheck == true && m_OnPointTap == _bCheck )
			{
				m_nCurrRankType = 0;
				ResetRange();
				sendPacket( false , 0 );

				showRewardButton( true );
			}
			m_OnPointTap = _bCheck;
		}
	}

	void PressCheckButton_GoldTab( bool _bCheck )
	{
		SetLabelDisableState(_bCheck, m_LabelGoldTabBtn ,Color.clear, m_vEnabelLabelScale,0.85f);
		if( _bCheck == true )
		{
			// Each check sets rank type 1, reloads from the start and hides the reward button.
			if ( _bCheck == true )
			{
				m_nCurrRankType = 1;
				ResetRange();
				sendPacket( false , 0 );

				showRewardButton( false );
			}
		}
	}

	void PressCheckButton_ExpTab( bool _bCheck )
	{
		SetLabelDisableState(_bCheck, m_LabelGoldTabBtn ,Color.clear, m_vEnabelLabelScale,0.85f);
		if( _bCheck == true )
		{
			// Sets rank type 1 and reloads from the start; the label it passes is
			// m_LabelGoldTabBtn.
			if ( _bCheck == true )
			{
				m_nCurrRankType = 1;
				ResetRange();
				sendPacket( false , 0 );
			}
		}
	}

	void PressButton_Reward( GameObject _InObj )
	{
		// Loads the reward popup once and does nothing while RankReward is set.
		if(RankReward == null)
		{
			RankReward = zpPrefabLoadUtil.PrefabLoad( null , zpPrefabLoadUtil.kPathPopPrefabs + kNameRankingReward ).GetComponent<ZpRanking_Reward>();
		}
	}

	void PressButton_TopRank( GameObject _InObj )
	{
		// Routes the next reply to the Top 10 popup. On the first press it loads the popup, titles
		// it by rank type, hides it and sends the request; later presses send nothing.
		m_OnTopRank = true;
		if(RankTop == null)
		{
			RankTop = zpPrefabLoadUtil.PrefabLoad( null , zpPrefabLoadUtil.kPathPopPrefabs + kNameRankingTop ).GetComponent<ZpRankingTop>();
			// Top 10 title°ª ¼³Á¤
			if(m_nCurrRankType == 1) 
			{
				string sTop10 = ZpGlobalText.Instance.GetString("Ranking_GoldTap") + " " + ZpGlobalText.Instance.GetString("Top10_Title");

				RankTop.setTitle(sTop10);
			}
			else 
			{
				string sTop10 = ZpGlobalText.Instance.GetString("Ranking_PointTap") + " " + ZpGlobalText.Instance.GetString("Top10_Title");

				RankTop.setTitle(sTop10);
			}

			NGUITools.SetActive(RankTop.gameObject , false );

			//Æ÷ÀÎÆ® ·©Å·¸®½ºÆ® Çüµ¶

			sendPacket( false , 1);
		}
	}
}
