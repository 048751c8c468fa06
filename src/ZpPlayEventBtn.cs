/*
 * Shows the play event title and a live countdown, and on click tells the player the event goal or
 * that it is complete. State is shared through the player manager: end ticks, event goals, user
 * progress and a forced-end flag. Start calls InitEventOn, which either runs the countdown
 * coroutine and works out completion, or calls StopEevet. StopEevet clears the shared event data,
 * hides the labels and polls every 30 seconds until a future end time appears, then starts over.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class ZpPlayEventBtn : MonoBehaviour
{
    public UILabel m_TitleLabel;
    public UILabel m_TimeLabel;
    
    /// <summary>
    /// True when any user progress entry reaches its event goal.
    /// </summary>
    private bool EventSucces = false;
    /// <summary>
    /// True between StopEevet and the next active event; clicks are ignored then.
    /// </summary>
    private bool StandByState = false;

    private List<string> EventString = new List<string>();
   
    // Use this for initialization
    void Start()
    {
        InitEventOn();
    }

    void InitEventOn()
    {
        EventSucces = false;

        if (ZpRealTime.NowRealTime() < ZpGlobals.PlayerM.PlayEventEndTicks)
        {
            m_TitleLabel.text = ZpGlobalText.Instance.GetString("PlayEventTilte");
            // Started by name, so it runs as a Unity coroutine beside this method, which goes on
            // to InitEvent.
            StartCoroutine("CheckEevetTime");
            InitEvent();
        }
        else
        {
            StopEevet();
        }
    }

    void InitEvent()
    {
        StandByState = false;
        EventString.Clear();
        for (int i = 0; i < ZpGlobals.PlayerM.PlayEventInfo.Count; i++)
        {
            string eventText = ZpGlobals.s_ScriptCSVDataPool.IfCSVPlayEvent.GetEevetInfoString(ZpGlobals.PlayerM.PlayEventInfo[i].Type, ZpGlobals.PlayerM.PlayEventInfo[i].Action);
            EventString.Add(eventText);

            for (int n = 0; n < ZpGlobals.PlayerM.UserPlayEventInfo.Count; n++ )
            {
                // An entry counts when type and action match and its value is at least the
                // condition, so condition 5 is met by value 5 or more. A single match sets
                // success; it is only reset in InitEventOn.
                if ( ZpGlobals.PlayerM.PlayEventInfo[i].Type == ZpGlobals.PlayerM.UserPlayEventInfo[n].Type &&
                    ZpGlobals.PlayerM.PlayEventInfo[i].Action == ZpGlobals.PlayerM.UserPlayEventInfo[n].Action &&
                    ZpGlobals.PlayerM.PlayEventInfo[i].Condition <= ZpGlobals.PlayerM.UserPlayEventInfo[n].Value 
                    )
                {
                    EventSucces = true;                    
                }
            }
        }

    }

    void ClickBtn()
    {
        if (StandByState)
            return;

        if (EventSucces)
        {
            string Finish = ZpGlobalText.Instance.GetString("PlayEventEnd");
            ZpGlobals.GlobalGUI.CreateTweetBox(Finish, 2.0f); 
        }
        else
        {
            // Only the first event entry is described; an empty result shows nothing.
            string EventText = MakeStringEvent();
            if ( !string.IsNullOrEmpty(EventText))
            {
                ZpGlobals.GlobalGUI.CreateTweetBox(EventText, 2.0f);
            }
        }    
    }

    void StopEevet()
    {
        // DateTime(0) is earlier than any real time, so the standby poll waits until new end ticks
        // are stored.
        ZpGlobals.PlayerM.PlayEventEndTicks = new DateTime(0);
		ZpGlobals.PlayerM.PlayEventInfo.Clear();
		ZpGlobals.PlayerM.UserPlayEventInfo.Clear();
        m_TitleLabel.gameObject.SetActive(false);
        m_TimeLabel.gameObject.SetActive(false);
        StandByState = true;

        StartCoroutine("StandByEvent");
    }

    IEnumerator StandByEvent()
    {
        while (true)
        {
            // Checked before the first wait, so an event already active resumes at once.
            if (ZpRealTime.NowRealTime() < ZpGlobals.PlayerM.PlayEventEndTicks)
            {
                InitEventOn();
                yield break;
            }
            yield return new WaitForSeconds(30);
        }
    }

    IEnumerator CheckEevetTime()
    {
        m_TitleLabel.gameObject.SetActive(true);
        m_TimeLabel.gameObject.SetActive(true);
        while (true)
        {
            // Ends on the end time or on the forced-end flag; both lead to StopEevet and standby.
            if(ZpRealTime.NowRealTime() >= ZpGlobals.PlayerM.PlayEventEndTicks  || ZpGlobals.PlayerM.PlayEventCompulsionEnd)
            {
                StopEevet();
                yield break;
            }
            TimeSpan limitTime = ZpGlobals.PlayerM.PlayEventEndTicks - ZpRealTime.NowRealTime();

            int days = limitTime.Days;
            int hour = limitTime.Hours;
            int min = limitTime.Minutes;
            int sec = limitTime.Seconds;

            string strText = string.Empty;

            // With 1 day, 2 h, 3 min and 4 s left, the text is the localized day string then
            // "02:03:04"; under a day it is "02:03:04" alone.
            if(days > 0)
            {
                string DayStr = string.Format(ZpGlobalText.Instance.GetString("Day"),days);
                strText = string.Format("{0} {1:00}:{2:00}:{3:00}", DayStr, hour, min, sec);
            }
            else
            {
                strText = string.Format("{0:00}:{1:00}:{2:00}", hour, min, sec);   
            }

            m_TimeLabel.text = strText;
            // Refreshed twice a second.
            yield return new WaitForSeconds(0.5f);
        }
    }

    string MakeStringEvent(int listNumber = 0)
    {
        if (ZpGlobals.PlayerM.PlayEventInfo == null || ZpGlobals.PlayerM.PlayEventInfo.Count <= listNumber)
        {
            return string.Empty;
        }

        string retStr = string.Empty; 
        string ActionText = string.Empty; 
        string TypeText = string.Empty;
        // Action 2 and action 1 pick different texts around the condition count; any other action
        // leaves this part empty.
        if (ZpGlobals.PlayerM.PlayEventInfo[listNumber].Action == 2)
        {
            ActionText = string.Format("{0} {1}{2}",ZpGlobalText.Instance.GetString("FirstText"), ZpGlobals.PlayerM.PlayEventInfo[listNumber].Condition, ZpGlobalText.Instance.GetString("FirstCountText"));
        }
        else if(ZpGlobals.PlayerM.PlayEventInfo[listNumber].Action == 1)
        {
            ActionText = string.Format("{0} {1}{2}", ZpGlobalText.Instance.GetString("PlayText"), ZpGlobals.PlayerM.PlayEventInfo[listNumber].Condition, ZpGlobalText.Instance.GetString("PlayCountText"));
        }
        
        switch(ZpGlobals.PlayerM.PlayEventInfo[listNumber].Type)
        {
            case 3:
                TypeText = ZpGlobalText.Instance.GetString("BattleAll");
                break;
            case 2:
                TypeText = ZpGlobalText.Instance.GetString("BattleItem");
                break;
            case 1:
                TypeText = ZpGlobalText.Instance.GetString("BattleSpeed");
                break;
        }

        //여기까지 배틀게임에서 승리하겠다

        
        string ItemText = string.Empty;
        // Reward id 2 and 3 pick a currency word after the quantity, for example quantity 100 with
        // id 2 gives "100" followed by the GameMoney_TaskTitle text; other ids leave the reward
        // part empty.
        switch(ZpGlobals.PlayerM.PlayEventInfo[listNumber].RewardItemID)
        {
            case 2:
                ItemText = string.Format("{0}{1}", ZpGlobals.PlayerM.PlayEventInfo[listNumber].RewardItemQuantity, ZpGlobalText.Instance.GetString("GameMoney_TaskTitle"));
                break;
            case 3:
                ItemText = string.Format("{0}{1}", ZpGlobals.PlayerM.PlayEventInfo[listNumber].RewardItemQuantity, ZpGlobalText.Instance.GetString("Cash_TaskTitle"));
                break;
        }

        // Parts are joined with spaces in this order, so empty parts leave extra spaces.
        retStr = string.Format("{0} {1} {2} {3}!!", TypeText, ActionText, ZpGlobalText.Instance.GetString("PlayEventComplete"), ItemText);

        return retStr;
    }
}
