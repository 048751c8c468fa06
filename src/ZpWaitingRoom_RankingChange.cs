/*
 * Shows a timed popup with the player's name, score and the size of a given friend list, picks the
 * top scorer of that list, and sends the server a reward request and a push message for that
 * friend. A countdown coroutine destroys the popup, together with any open confirmation dialog,
 * after seven seconds unless it is closed first. Confirming the boast dialog arrives as a named
 * event registered in Awake. It shows a result message and then closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using AldaRo;

public class ZpWaitingRoom_RankingChange : MonoBehaviour
{
    /// <summary>
    /// Seconds before the popup closes by itself. It is also the count effect's maximum, so the
    /// visible countdown and the timer match.
    /// </summary>
    private const int DEF_COUNT_TIMER_BOAST = 7;
    /// <summary>
    /// A fixed value for the point label, not derived from the score.
    /// </summary>
    private const int DEF_POINT_MAGIC = 4;

    public ZpWaitingRoom_WarningCountEffect CountEffect;
    public UITexture m_UIKakaoImg;
    public UILabel m_UIMyName;
    public UILabel m_UIMyScore;
    public UILabel m_UIFriendCount;
    public UILabel m_UIMagicPoint;
    public GameObject m_CarAnimation;

    KMAppFriendInfo m_HighScoreFriend;
    GameObject m_MessageBoxConfrim;
    Texture m_DefaultKakaoImg;
    long m_myScore;
    bool m_msgBlock;

    void Awake()
    {
        // Keeps the texture set in the scene as the fallback when the profile download fails or
        // cannot start.
        m_DefaultKakaoImg = m_UIKakaoImg.mainTexture;
        ZpEventListener.AddListener("MessageBoxBoastConfirmYes", this);
    }

    void Start()
    {
        CountEffect.MaxCount = DEF_COUNT_TIMER_BOAST;
        CountEffect.Show(true);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
        StopCoroutine("CoroutineBoastTimer");
    }

    public void Initialize(long myScore, List<KMAppFriendInfo> TurnAroundFriends)
    {
        m_myScore = myScore;

        m_UIMyName.text = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName;
        m_UIMyScore.text = ZpUtility.ScoreLongToString(m_myScore);
        m_UIMagicPoint.text = DEF_POINT_MAGIC.ToString();
        m_UIFriendCount.text = TurnAroundFriends.Count.ToString();

        // If the download cannot start, the fallback is applied at once; otherwise the manager
        // also receives the fallback.
        if (false == ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL, m_UIKakaoImg, m_DefaultKakaoImg))
            m_UIKakaoImg.mainTexture = m_DefaultKakaoImg;
        
        //TurnAroundFriends
        // - 내림차순 정렬
        TurnAroundFriends.Sort(delegate(KMAppFriendInfo aFriend, KMAppFriendInfo bFriend)
        {
            // Sorts by score in descending order, in place on the caller's list, so index 0 is the
            // top scorer. The list must not be empty.
            return aFriend.score > bFriend.score ? -1 : aFriend.score == bFriend.score ? 0 : 1;
        });
        
        m_HighScoreFriend = TurnAroundFriends[0];

        StopCoroutine("CoroutineBoastTimer");
        StartCoroutine("CoroutineBoastTimer", DEF_COUNT_TIMER_BOAST);

		// player list와 동기화가 다시 이루어진 시점에서 메세지블락 상태 갱신
		if(ZpGlobals.PlayerM.AppFriends.ContainsKey(m_HighScoreFriend.platformID))
		{
			// Read only when the friend is in the local friend map; otherwise the flag keeps its
			// current value, false for a new popup.
			m_msgBlock = ZpGlobals.PlayerM.AppFriends[m_HighScoreFriend.platformID].m_bMessageBlock;
		}

        // Both requests are sent as soon as the popup initializes, before the player chooses to
        // boast.
        ZpGlobals.Network.SendTCP_Weekly_Boast_Reward();
        ZpGlobals.Network.SendTCP_Push_Message(m_HighScoreFriend.platformID, 1);
    }

    IEnumerator CoroutineBoastTimer(int timeCount)
    {
        // Waits one second per tick, so a count of 7 closes the popup after about seven seconds.
        while (0 < timeCount)
        {
            yield return new WaitForSeconds(1.0f);
            

            timeCount--;
        }

        // The confirmation dialog is a separate object and would outlive the popup if it were not
        // destroyed here.
        if (null != m_MessageBoxConfrim)
        {
            Destroy(m_MessageBoxConfrim);
            m_MessageBoxConfrim = null;
        }
        
        Destroy(gameObject);
    }

    void Button_Close()
    {
        Destroy(gameObject);
    }
    
    void Button_Boast()
    {
        ZpPopupDialogBase.m_bForceStartClickPos = true;

        // Uses an empty nickname when the top friend is not in the local friend map.
        string strMessage = string.Format(ZpGlobalText.Instance.GetString("Send_Boast_Confirm"), ZpGlobals.PlayerM.AppFriends.ContainsKey(m_HighScoreFriend.platformID) ? ZpGlobals.PlayerM.AppFriends[m_HighScoreFriend.platformID].m_strNickName : string.Empty);

        m_MessageBoxConfrim = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
            "MessageBoxBoastConfirmYes",
            null,
            strMessage,
            ZpGlobalText.Instance.GetString("Send_Boast_Title"));
    }

    void MessageBoxBoastConfirmYes()
    {
        // Success is shown only when the friend accepts alarms and has not blocked messages, and
        // both failures show the same text. The popup is destroyed in every case.
        if (m_HighScoreFriend.msgAlarm)
        {
			if(false == m_msgBlock)
			{
				// 내 닉네임
				string strNickName = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName;
				if (ZpGlobals.PlayerM.isKakaoLinkEnable)
				{
					Dictionary<string, string> dict = new Dictionary<string, string>();
					dict.Add("executeurl", string.Empty);
					dict.Add("sender_nick", strNickName);// SenderNickName
					dict.Add("score", m_myScore.ToString());
					dict.Add("imagePath", "message_boast_01.png");
					
					long template_id = 0;
					ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("kakao_boast_template_id", out template_id);
				}

				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                                ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
	                                            ZpGlobalText.Instance.GetString("Send_Boast_Confirm_Result"));
			}
			else
			{
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                                ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
	                                            ZpGlobalText.Instance.GetString("Send_Boast_Failed_MsgBlock"));
			}
        }
        else
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                            ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
	                                        ZpGlobalText.Instance.GetString("Send_Boast_Failed_MsgBlock"));
        }

        Destroy(gameObject);
    }
}
