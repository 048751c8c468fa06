/*
 * Switches a two-tab screen between a player list and a vehicle list, each with sub-tabs of item
 * grids. The chosen tab is kept under the SelectedMyRoomList preference, and OnEnable or either
 * tab event restarts the SetActive coroutine. SetActive toggles checkboxes and panels, broadcasts
 * OnSelectedBottomBoard, and hands off to PlayerReset or VehicleReset. Those restore a saved
 * sub-tab and show exactly one grid; every grid except paint also gets a broadcast event naming
 * it. Saved indexes below 0 become 0, and too-high ones fall back to the first tab.
 */
using UnityEngine;
using System.Collections;

public class ZpMyRoomControler : ZpShopControlerBase
{
    public ZpMyRoomControler()
    {

    }

    // Use this for initialization
    public override void OnEnable()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "ZpMyRoomControler");

        // Registered only while enabled and removed again in OnDisable.
        ZpEventListener.AddListener("OnActivePlayerRoomList", this);
        ZpEventListener.AddListener("OnActiveVehicleRoomList", this);

        // A missing key reads as 0, which opens the player list.
        nSelectedList = ZpPlayerPrefs.GetInt("SelectedMyRoomList", 0);

        // Negatives are forced to 0. Indexes above 1 pass through and end up in SetActive's
        // default branch.
        if (nSelectedList <= 0)
            nSelectedList = 0;

        // A string-started coroutine can only be stopped by name. Stopping first drops any pending
        // run, so the newest tab choice is the one applied.
        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

    public override void OnDisable()
    {
        ZpEventListener.RemoveListener("OnActivePlayerRoomList", this);
        ZpEventListener.RemoveListener("OnActiveVehicleRoomList", this);
    }

    /// <summary>
    /// Delays one frame end before changing the UI, then applies nOrder. 1 opens the vehicle list;
    /// 0 and every other value open the player list.
    /// </summary>
    public override IEnumerator SetActive(int nOrder)
    {
        yield return new WaitForEndOfFrame();

        ZpLog.Normal(ZpLog.E_Category.None, "nOrder==" + nOrder.ToString());

        switch (nOrder)
        {
            case 0:
                {
                    m_CheckPlayerList.GetComponent<UICheckbox>().isChecked = true;
                    m_CheckVehicleList.GetComponent<UICheckbox>().isChecked = false;
                    m_PlayerList.SetActive(true);
                    m_VehicleList.SetActive(false);
                    m_BottomVehicleShop.SetActive(false);
                    m_BottomDressShop.SetActive(true);

                    // ZpBoxContentInfo maps 0 to its dress-room sprite.
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", 0);

                    // Applies the saved player sub-tab.
                    PlayerReset();
                }
                break;
            case 1:
                {
                    m_CheckPlayerList.GetComponent<UICheckbox>().isChecked = false;
                    m_CheckVehicleList.GetComponent<UICheckbox>().isChecked = true;
                    m_PlayerList.SetActive(false);
                    m_VehicleList.SetActive(true);
                    m_BottomVehicleShop.SetActive(true);
                    m_BottomDressShop.SetActive(false);

                    // ZpBoxContentInfo maps 1 to its garage sprite.
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", 1);

                    // Applies the saved vehicle sub-tab.
                    VehicleReset();
                }
                break;
            // Reachable only with a saved value of 2 or more; same result as case 0.
            default:
                {
                    m_CheckPlayerList.GetComponent<UICheckbox>().isChecked = true;
                    m_CheckVehicleList.GetComponent<UICheckbox>().isChecked = false;
                    m_PlayerList.SetActive(true);
                    m_VehicleList.SetActive(false);
                    m_BottomVehicleShop.SetActive(false);
                    m_BottomDressShop.SetActive(true);

                    ZpEventListener.Broadcast("OnSelectedBottomBoard", 0);

                    PlayerReset();
                }
                break;
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Reads SelectedPlayerRoom and shows the Rio, Vanila or Toto grid for 0, 1 or 2. It checks
    /// that box, unchecks the other two and broadcasts the matching event. Example: a saved 2 shows
    /// Toto and sends OnActiveBoxTotoRoom. A saved 5 takes the default branch and a saved -2 is
    /// clamped to 0, so both show Rio.
    /// </summary>
    public override void PlayerReset()
    {
        int l_nOrder = ZpPlayerPrefs.GetInt("SelectedPlayerRoom", 0);

        if (l_nOrder <= 0)
            l_nOrder = 0;

        switch (l_nOrder)
        {
            case 0:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxRio.SetActive(true);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxVanila.SetActive(false);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxToto.SetActive(false);

                    ZpEventListener.Broadcast("OnActiveBoxRioRoom");
                }
                break;
            case 1:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxRio.SetActive(false);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxVanila.SetActive(true);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxToto.SetActive(false);

                    ZpEventListener.Broadcast("OnActiveBoxVanilaRoom");
                }
                break;
            case 2:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxRio.SetActive(false);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxVanila.SetActive(false);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxToto.SetActive(true);

                    ZpEventListener.Broadcast("OnActiveBoxTotoRoom");
                }
                break;
            default:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxRio.SetActive(true);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxVanila.SetActive(false);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxToto.SetActive(false);

                    ZpEventListener.Broadcast("OnActiveBoxRioRoom");
                }
                break;
        }
    }

    /// <summary>
    /// Reads SelectedVehicleRoom and shows the body, spoiler, wheel or paint grid for 0 to 3, with
    /// only that box checked. A saved 3 shows paint. A saved 6 takes the default branch and a saved
    /// -1 is clamped to 0, so both show body.
    /// </summary>
    public override void VehicleReset()
    {
        int l_nOrder = ZpPlayerPrefs.GetInt("SelectedVehicleRoom", 0);

        if (l_nOrder <= 0)
            l_nOrder = 0;

        switch (l_nOrder)
        {
            case 0:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBody.SetActive(true);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);

                    ZpEventListener.Broadcast("OnActiveBoxBodyRoom");
                }
                break;
            case 1:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = true;
                    m_GridSpoiler.SetActive(true);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);

                    ZpEventListener.Broadcast("OnActiveBoxSpoilerRoom");
                }
                break;
            case 2:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = true;
                    m_GridWheel.SetActive(true);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);

                    ZpEventListener.Broadcast("OnActiveBoxWheelRoom");
                }
                break;
            // This branch switches the paint checkbox and grid without broadcasting any event.
            case 3:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = true;
                    m_GridPaint.SetActive(true);
                }
                break;
            default:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBody.SetActive(true);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);

                    ZpEventListener.Broadcast("OnActiveBoxBodyRoom");
                }
                break;
        }
    }

    /// <summary>
    /// Persists 0 so the player list returns on the next enable, then restarts SetActive to apply
    /// it.
    /// </summary>
    void OnActivePlayerRoomList()
    {
        nSelectedList = 0;
        ZpPlayerPrefs.SetInt("SelectedMyRoomList", nSelectedList);

        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

    /// <summary>
    /// Persists 1 and restarts SetActive so the vehicle list is shown now and on the next enable.
    /// </summary>
    void OnActiveVehicleRoomList()
    {
        nSelectedList = 1;
        ZpPlayerPrefs.SetInt("SelectedMyRoomList", nSelectedList);

        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

}
