/*
 * Turns server announcement packets into formatted lobby notice strings and shows them as a
 * stacked list of spawned message objects. Incoming text is queued in a string list, and Update
 * turns the head of that queue into one prefab instance per frame while the list is enabled.
 * Object positions come from the first message's height and prefab position, and GetGapY places
 * each row. Event handlers shift, show, refresh, or disable the on-screen objects as earlier
 * messages leave.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class ZpLobby_WholeNoticeMessageList : MonoBehaviour
{
	//-------------------------------------------------------------
	// Macro ControlUI
	//-------------------------------------------------------------
	private const int 	MESSAGE_COUNT_MAX 			= 10;
	private const int	VIEW_COUNT_MAX    			= 3;
	private const float	MESSAGE_LIST_GAP 			= 5;
	private const float FULL_MESSAGE_REMOVE_DELAY 	= 1f;
	
	private const string NOTICE_MESSAGE_PREFAB_NAME = "PrefabWholeNoticeMessage";
		
	//-------------------------------------------------------------
	// Member Variables
	//-------------------------------------------------------------
	private LinkedList<ZpLobby_WholeNoticeMessage>	m_noticeMessageObjList;
	/// <summary>
	/// Formatted strings waiting to be turned into objects by Update.
	/// </summary>
	private LinkedList<string>						m_noticeMessageList;
	
	private bool									m_bEable;
	/// <summary>
	/// Height of one message row, taken from the first spawned message; zero means no layout base
	/// has been captured yet.
	/// </summary>
	private float									m_fHeight;
	private Vector3									m_vOriMessagePos;
		
	//-------------------------------------------------------------
	// Built-in Unity Function
	//-------------------------------------------------------------
	void Awake()
	{
		// Registers for four event names that match the handler methods below; OnDestroy
		// unregisters them all.
		ZpEventListener.AddListener("AddWholeNoticeMessage", this);
		ZpEventListener.AddListener("RemoveNoticeMessageRepositionList", this);
		ZpEventListener.AddListener("RefreshWholeNoticeMessageList", this);
		ZpEventListener.AddListener("ReleaseWholeNoticeMessageList", this);
	}
	
	void OnEable()
	{
		m_bEable = true;
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	//-------------------------------------------------------------
	// Custom Function
	//-------------------------------------------------------------
	void AddWholeNoticeMessage(PacketCSNtAnnouncement _notiMessage)
	{
		if (_notiMessage == null)
		{ 
			return;
		}
		
		// The announce type selects both the template text and the format arguments below.
		ANNOUNCE_TYPE eAnnouceType = (ANNOUNCE_TYPE)_notiMessage.AnnounceType;
		string strMessage = ZpGlobals.s_ScriptCSVDataPool.IfWholeNoticeMessageInfo.GetWholeNoticeMessage(eAnnouceType);
		
		if (string.IsNullOrEmpty(strMessage))
		{ 
			return;	
		}
		
		if (m_noticeMessageList == null)
		{
			m_noticeMessageList = new LinkedList<string>();
		}

		StringBuilder sbNoticeMessage = new StringBuilder();
	
		switch (eAnnouceType)
		{
		// {0} is the nickname and {1} is the item name wrapped in its class colour tag and closed
		// with "[-]", followed by the character or item label.
		case ANNOUNCE_TYPE.E_ANNOUNCE_TOTAL_GACHA:		// 신분 가챠
		case ANNOUNCE_TYPE.E_ANNOUNCE_PRODUCT_ITEM:		// 제조
			{
				int nItemID = _notiMessage.tdExtenedData.nItemID;
				ItemClass eItemClass = (ItemClass)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.i_Class);
				string strItemColor = ZpItemUtil.GetLabelColorTextFromItemClass(eItemClass);
				string strItemName	= (string)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.s_Name);
				string strType		= ZpItemUtil.IsAvatar(nItemID) ? ZpGlobals.s_ScriptCSVGlobalText.GetString("WholeNoticeMessage_Character") : ZpGlobals.s_ScriptCSVGlobalText.GetString("WholeNoticeMessage_Item");
				StringBuilder sbItemName = new StringBuilder(strItemColor);
				sbItemName.Append(strItemName);
				sbItemName.Append("[-] ");
				sbItemName.Append(strType);
				sbNoticeMessage.AppendFormat(strMessage, _notiMessage.tdExtenedData.Nickname, sbItemName.ToString());
			}
			break;
			
		case ANNOUNCE_TYPE.E_ANNOUNCE_PAINT_GACHA:		// 도색 가챠
			{
				int nItemID = _notiMessage.tdExtenedData.nItemID;
				string strItemName	= (string)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.s_Name);
				sbNoticeMessage.AppendFormat(strMessage, _notiMessage.tdExtenedData.Nickname, strItemName);	
			}
			break;
			
		case ANNOUNCE_TYPE.E_ANNOUNCE_TIMEATTACK:		// 타임어택 기록
			{
				int nTrackID 		= _notiMessage.tdExtenedData.nTrackID;
				int nTimeAttackRank = _notiMessage.tdExtenedData.RaceRanking;
				string strTrackName	= (string)ZpGlobals.s_ScriptItemDB.GetItemDB(nTrackID, KEY_ITEMDB.s_Name);
				// Time attack templates take a third argument, the ranking.
				sbNoticeMessage.AppendFormat(strMessage, _notiMessage.tdExtenedData.Nickname, strTrackName, nTimeAttackRank);	
			}
			break;
		}
		
		// When the queue already holds more than MESSAGE_COUNT_MAX strings, the oldest is dropped
		// before the new one is appended.
		if (m_noticeMessageList.Count > MESSAGE_COUNT_MAX)
		{
			m_noticeMessageList.RemoveFirst();
		}
		
		m_noticeMessageList.AddLast(sbNoticeMessage.ToString());	
	}
	
	/// <summary>
	/// Re-enables spawning and lays out the existing objects again from slot 0, showing up to
	/// VIEW_COUNT_MAX of them with a 0.1 second stagger per index.
	/// </summary>
	public void RefreshWholeNoticeMessageList()
	{
		m_bEable = true;
		
		if (m_noticeMessageObjList == null || m_noticeMessageObjList.Count == 0)
		{
			return;
		}
		
		int nIndex = 0;
		
		LinkedListNode<ZpLobby_WholeNoticeMessage> node = m_noticeMessageObjList.First;
		while (node != null)
		{
			node.Value.RefreshNoticeMessage();
			
			Vector3 vMessageSize = node.Value.GetNoticeMessageSize();
			Vector3 vMessagePos  = m_vOriMessagePos;
			vMessagePos.x = 0f;
			
			if (nIndex > 0)
			{
				vMessagePos.y = GetGapY(nIndex);	
			}
			
			// 지정된 뷰 갯수 안에 있을 경우
			if (nIndex < VIEW_COUNT_MAX)
			{
				node.Value.ShowNoticeMessage(vMessagePos, nIndex * 0.1f);
				
				// Only the top message starts leaving: it leaves after FULL_MESSAGE_REMOVE_DELAY
				// when more are waiting, otherwise it starts its normal countdown.
				if (nIndex == 0)
				{
					if (m_noticeMessageObjList.Count > VIEW_COUNT_MAX)
					{
						node.Value.RemoveNoticeMessage(FULL_MESSAGE_REMOVE_DELAY);	
					}
					else
					{
						node.Value.StartRemoveCount();	
					}
				}
			}
			else
			{
				// Each object beyond the visible slots again asks the first message to leave after
				// the delay.
				RemoveFirstNoticeMessage();
			}
			
			node = node.Next;
			nIndex++;
		}	
	}
	
	/// <summary>
	/// Stops Update from spawning and disables every object, but keeps them in the list so Refresh
	/// can show them again.
	/// </summary>
	public void ReleaseWholeNoticeMessageList()
	{
		m_bEable = false;
		
		if (m_noticeMessageObjList == null || m_noticeMessageObjList.Count == 0)
		{
			return;
		}
		
		LinkedListNode<ZpLobby_WholeNoticeMessage> node = m_noticeMessageObjList.First;
		while (node != null)
		{
			node.Value.DisableNoticeMessage();
			node = node.Next;
		}
	}
	
	void SetWholeNoticeMessage(string _strMessage)
	{
		if (m_noticeMessageObjList == null)
		{
			m_noticeMessageObjList = new LinkedList<ZpLobby_WholeNoticeMessage>();
		}
		
		ZpLobby_WholeNoticeMessage msgObj = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathGridContents + NOTICE_MESSAGE_PREFAB_NAME).GetComponent<ZpLobby_WholeNoticeMessage>();
		if (msgObj != null)
		{
			msgObj.InitailizeNoticeMessage(_strMessage);
			
			Vector3 vMessageSize = msgObj.GetNoticeMessageSize();
			// The first message spawned fixes the row height and base position that GetGapY and
			// the reposition step rely on.
			if (m_fHeight == 0f)
			{
				m_fHeight = vMessageSize.y;
				m_vOriMessagePos = msgObj.transform.localPosition;
			}
			
			Vector3 vMessagePos = m_vOriMessagePos;
			if (m_noticeMessageObjList.Count > 0)
			{
				vMessagePos.y = GetGapY(m_noticeMessageObjList.Count);
			}
			
			msgObj.transform.localPosition = vMessagePos;
			// The object keeps the prefab's x, while the show target uses x = 0.
			vMessagePos.x = 0f;
			
			// 지정된 뷰 갯수 안에 있을 경우 ( 3개는 내부 여유 )
			if (m_noticeMessageObjList.Count < VIEW_COUNT_MAX)
			{
				msgObj.ShowNoticeMessage(vMessagePos);
				
				if (m_noticeMessageObjList.Count == 0)
				{
					msgObj.StartRemoveCount();	
				}
			}
			else
			{
				RemoveFirstNoticeMessage();	
			}
			
			m_noticeMessageObjList.AddLast(msgObj);
			// The string is dequeued only after its object exists, so Update moves on to the next
			// one.
			m_noticeMessageList.RemoveFirst();
		}
	}
	
	/// <summary>
	/// Drops the oldest object, tweens each shown message up by one row over 0.2 seconds, starts
	/// the exit of the first shown one, and shows the first hidden one.
	/// </summary>
	void RemoveNoticeMessageRepositionList()
	{
		if (m_noticeMessageObjList != null)
		{
			m_noticeMessageObjList.RemoveFirst();
			
			if (m_noticeMessageObjList.Count > 0)
			{
				bool bShow = false;
				bool bRemove = false;
				
				LinkedListNode<ZpLobby_WholeNoticeMessage> node = m_noticeMessageObjList.First;
				while (node != null)
				{
					Vector3 vPos = node.Value.transform.localPosition;
	
					// 재정렬
					if (node.Value.IsShow())
					{
						vPos.y += m_fHeight + MESSAGE_LIST_GAP;
						TweenPosition.Begin(node.Value.gameObject, 0.2f, vPos).method = UITweener.Method.EaseInOut;
						
						// 먼저 생성된것 1개만 뺀다
						if (!bRemove)
						{
							if (m_noticeMessageObjList.Count > VIEW_COUNT_MAX)
							{
								node.Value.RemoveNoticeMessage(FULL_MESSAGE_REMOVE_DELAY);	
							}
							else
							{
								node.Value.StartRemoveCount();	
							}
							bRemove = true;
						}
					}
					// 표시
					else if (!bShow)
					{
						bShow = true;
						vPos.x = 0f;
						node.Value.ShowNoticeMessage(vPos);
					}
					
					node = node.Next;
				}
			}
		}
	}
	
	void RemoveFirstNoticeMessage()
	{
		if (m_noticeMessageObjList != null && m_noticeMessageObjList.First != null)
		{
			m_noticeMessageObjList.First.Value.RemoveNoticeMessage(FULL_MESSAGE_REMOVE_DELAY);
		}
	}
	
	/// <summary>
	/// Y offset for a row index, clamped to the last visible slot. With height 20 and gap 5, index
	/// 1 gives -25, while index 2 and higher give -50.
	/// </summary>
	float GetGapY(int _nCount)
	{
		return -(Mathf.Min(_nCount, VIEW_COUNT_MAX - 1) * (m_fHeight + MESSAGE_LIST_GAP));
	}
	
	void Update()
	{
		// Spawns at most one message per frame.
		if (m_bEable && m_noticeMessageList != null && m_noticeMessageList.Count > 0 && m_noticeMessageList.First != null)
		{
			SetWholeNoticeMessage(m_noticeMessageList.First.Value);	
		}
	}
}
