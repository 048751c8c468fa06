/*
 * Click handlers for the right lobby menu's buttons. The notice and event buttons open NMUiView
 * web views whose callbacks log each state and, on REWARDED, send a reward request to the server.
 * Before opening its view, the event button hands the session's player ID and game token to
 * PlatformManager as a JSON cookie. The league button asks the server for league info. The daily
 * mission button either requests a fresh mission list once the day has turned or broadcasts the
 * event that shows the mission screen.
 */
using System;
using System.Collections.Generic;

public partial class ZpLobby_MenuRight {
    private void PressButton_Notice() {
        // Only the REWARDED state leads to a server call; the other states are only logged.
        NMUiView.ShowNoticeView(2, (viewState) => {
            UnityEngine.Debug.Log("[Callback] OnShowNoticeView : " + viewState);
            if (viewState == NMUiViewState.OPENED) {
                UnityEngine.Debug.Log("Notice view is opened.");
            } else if (viewState == NMUiViewState.FAILED) {
                UnityEngine.Debug.Log("Notice view is failed.");
            } else if (viewState == NMUiViewState.CLOSED) {
                UnityEngine.Debug.Log("Notice view is closed.");
            } else if (viewState == NMUiViewState.REWARDED) {
                UnityEngine.Debug.Log("Rewarded.");
                ZpGlobals.Network.SendTcp_AddReward_postToSender();
            }
        });
    }

    private void PressButton_League() {
        // Offline there is no server to ask for the league.
        if (ZpGlobals.UsingNetwork)
            ZpGlobals.Network.SendTCP_UserLeagueDialogInfo();
    }

    private void PressButton_Event_Third() {
        // The cookie is built and set before ShowPromotionView is called, as one JSON object with
        // playerId and gameToken keys.
        Dictionary<string, string> customCookie = new Dictionary<string, string>();
        customCookie.Add("playerId", NMSession.GetInstance().GetPlayerID());
        customCookie.Add("gameToken", NMSession.GetInstance().GetGameToken());
        string gameInfoJson = MiniJSON.Json.Serialize(customCookie);
        ZpSingleton<PlatformManager>.instance.SetCustomCookie(gameInfoJson);

        NMUiView.ShowPromotionView(4, (viewState) => {
            UnityEngine.Debug.Log("[Callback] OnShowPromotionView : " + viewState);
            if (viewState == NMUiViewState.OPENED) {
                UnityEngine.Debug.Log("Promotion view is opened.");
            } else if (viewState == NMUiViewState.FAILED) {
                UnityEngine.Debug.Log("Promotion view is failed.");
            } else if (viewState == NMUiViewState.CLOSED) {
                UnityEngine.Debug.Log("Promotion view is closed.");
            } else if (viewState == NMUiViewState.REWARDED) {
                UnityEngine.Debug.Log("Rewarded.");
                ZpGlobals.Network.SendTcp_AddReward_postToSender();
            }
        });
    }

    private void PressButton_DailyMission() {
        // The turnover is one minute past midnight after the day the game started. A start at
        // 23:50 gives a turnover at 00:01 the next day, eleven minutes later, while a start at
        // 00:30 gives one about 23.5 hours later.
        var nowDate = new DateTime(ZpRealTime.StartGameTime.Year, ZpRealTime.StartGameTime.Month, ZpRealTime.StartGameTime.Day);
        var chageDate = nowDate.AddDays(1);
        chageDate = chageDate.AddMinutes(1);

        // Past the turnover, and unless ChageOneDayMisstionList is already set, ChageDay is raised
        // and a new list is requested. Since ChageDay is then true, the broadcast below is skipped
        // on this press.
        if (!ZpGlobals.PlayerM.ChageOneDayMisstionList) {
            if (ZpRealTime.NowRealTime().Ticks >= chageDate.Ticks) {
                ZpGlobals.PlayerM.ChageDay = true;
                if (ZpGlobals.UsingNetwork) {
                    ZpGlobals.Network.SendTCP_RequestMissionList();
                }
            }
        }

        // The mission screen is not broadcast while ChageDay is true, whoever set it, nor offline,
        // where no server has sent the missions it lists.
        if (!ZpGlobals.PlayerM.ChageDay && ZpGlobals.UsingNetwork) {
            ZpEventListener.Broadcast("MissionShowStep");
        }
    }
}
