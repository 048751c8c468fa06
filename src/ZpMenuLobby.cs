/*
 * Shows a lobby list of hosted games. Hosts arrive through OnAddRoomList, which drops any whose
 * first IP is already stored. Every half second, Update redraws a pool of room-info items under a
 * UIGrid from that list. Items beyond the host count are hidden, and when there are more hosts
 * than items, new items are loaded from a prefab and the grid is repositioned. A host whose
 * comment is exactly "ready to play" shows as waiting and uses its IP as the click parameter; any
 * other host shows as playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpMenuLobby : MonoBehaviour
{

    /// <summary>
    /// Hosts gathered since the last clear; their order decides which pooled item shows which host.
    /// </summary>
    private List<HostData> hostList = new List<HostData>();
    private UIGrid roomInfoRoot;
    /// <summary>
    /// Item pool: first the items found under the grid in Start, then any prefab instances appended
    /// by OnUpdateRoomUI; nothing ever removes entries.
    /// </summary>
    private List<GameObject> RoomInfoItemList = new List<GameObject>();

    private float startTime;
    // Use this for initialization
    void Start()
    {
        roomInfoRoot = gameObject.GetComponentInChildren<UIGrid>();


        // Only children carrying ZpRoomInfo join the pool, and with this default overload inactive
        // items are not found.
        ZpRoomInfo[] arrRoomInfo = roomInfoRoot.GetComponentsInChildren<ZpRoomInfo>();
        foreach (ZpRoomInfo roominfo in arrRoomInfo)
        {
            RoomInfoItemList.Add(roominfo.gameObject);
        }


        // Hides every pooled item until the first timed refresh decides which to show.
        ClearHostList();

        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (ZpUtility.GetActive(this.gameObject))
        {
            float limit = Time.time - startTime;
            // Example: startTime 10.0 and Time.time 10.6 give 0.6, which is above 0.5, so the
            // timer restarts at 10.6 and the list is redrawn.
            if (limit > 0.5f)
            {
                startTime = Time.time;
                OnUpdateRoomUI();
            }
        }
    }

    public void OnClearRoomList()
    {
        hostList.Clear();
    }

    public void OnAddRoomList(HostData hdata)
    {
        if (ZpUtility.GetActive(this.gameObject))
        {
            // Duplicates are matched on the first IP entry only, so a repeat host with changed
            // name or player count is ignored rather than updated.
            foreach (HostData knownHost in hostList)
            {
                if (hdata.ip[0].Equals(knownHost.ip[0]))
                    return;
            }
            hostList.Add(hdata);
        }
        else
        {
            // While the lobby is inactive, incoming hosts are discarded and any stored list is
            // emptied.
            hostList.Clear();
        }
    }
    public void ClearHostList()
    {
        foreach (GameObject roomInfoItem in RoomInfoItemList)
        {
            roomInfoItem.SetActive(false);
        }
    }

    public void OnUpdateRoomUI()
    {
        if (ZpUtility.GetActive(this.gameObject))
        {
            int nCnt = 0;
            // Example: 3 hosts and 5 pooled items activate items 0–2 and deactivate items 3–4.
            foreach (GameObject gobj in RoomInfoItemList)
            {
                if (nCnt >= hostList.Count)
                {
                    gobj.SetActive(false);
                }
                else
                {
                    gobj.SetActive(true);
                }
                nCnt++;
            }



            int i = 0;
            bool bUpdate = false;
            foreach (HostData data in hostList)
            {
                string hostIP = string.Empty;
                // The loop overwrites hostIP on each pass, so it ends as the last entry of ip, or
                // stays empty when ip has no entries.
                for (int port = 0; port < data.ip.Length; port++)
                {
                    hostIP = data.ip[port];
                }

                GameObject roomInfoObj;
                // Hosts reuse pooled items by position; only a host past the end of the pool gets
                // a new prefab instance.
                if (i < RoomInfoItemList.Count)
                    roomInfoObj = RoomInfoItemList[i];
                else
                {
                    roomInfoObj = GameObject.Instantiate(Resources.Load("Prefabs/Menu/MultiGame/RoomInfoItem")) as GameObject;
                    // The new item is parented under the grid with local position and scale reset,
                    // so the grid's Reposition lays it out like the existing items.
                    roomInfoObj.transform.parent = roomInfoRoot.transform;
                    roomInfoObj.transform.localPosition = Vector3.zero;
                    roomInfoObj.transform.localScale = Vector3.one;
                    RoomInfoItemList.Add(roomInfoObj);
                    // Repositioning runs once after the loop, and only when an item was added.
                    bUpdate = true;
                }

                ZpRoomInfo roomInfoComponent = roomInfoObj.GetComponent<ZpRoomInfo>();
                ZpUIButtonClick buttonClickEventComponent = roomInfoObj.GetComponent<ZpUIButtonClick>();

                // The comparison is exact and case-sensitive; any other comment text counts as a
                // game in progress.
                if (data.comment.Equals("ready to play"))
                {
                    roomInfoComponent.SetState(RoomInfoState.WAITING);
                    buttonClickEventComponent.m_EventParam = hostIP.ToString();
                }
                else
                {
                    roomInfoComponent.SetState(RoomInfoState.PLAYING);
                    buttonClickEventComponent.m_EventParam = "playing";
                }


                roomInfoComponent.SetRoomName(data.gameName);
                roomInfoComponent.SetRoomMember(data.connectedPlayers);

                i++;
            }

            if (bUpdate)
                roomInfoRoot.Reposition();
        }
    }
}
