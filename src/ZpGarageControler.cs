/*
 * Drives a two-tab screen that switches between a player list and a vehicle list, each holding
 * sub-tabs of item grids. OnEnable and the two tab events read or save the chosen tab under the
 * SelectedMyRoomList preference and restart the SetActive coroutine. SetActive sets the checkboxes
 * and panels, broadcasts OnSelectedBottomBoard, then calls PlayerReset or VehicleReset. Those read
 * SelectedPlayerRoom or SelectedVehicleRoom and show exactly one grid; every grid except paint
 * also gets a broadcast event naming it. Each saved index is clamped below at 0, and higher
 * unknown values fall back to the first tab.
 */
using UnityEngine;
using System.Collections;

public class ZpGarageControler : ZpShopControlerBase
{
    public ZpGarageControler()
    {

    }

    // Use this for initialization
    public override void OnEnable()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "ZpGarageControler");

        // Tab events are heard only while the component is enabled. OnDisable removes the same
        // two.
        ZpEventListener.AddListener("OnActivePlayerRoomList", this);
        ZpEventListener.AddListener("OnActiveVehicleRoomList", this);

        // Restores the last saved tab; a missing key gives 0, the player list.
        nSelectedList = ZpPlayerPrefs.GetInt("SelectedMyRoomList", 0);

        // Negative saved values become 0. Values above 1 pass through unchanged and reach
        // SetActive's default case.
        if (nSelectedList <= 0)
            nSelectedList = 0;

        // Stopping by name first cancels a SetActive run still waiting on its frame-end yield, so
        // an older run cannot overwrite a newer choice. Stopping by string works here because
        // every start in this class uses the string form.
        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

    public override void OnDisable()
    {
        ZpEventListener.RemoveListener("OnActivePlayerRoomList", this);
        ZpEventListener.RemoveListener("OnActiveVehicleRoomList", this);
    }

    /// <summary>
    /// Waits for the end of the current frame before touching any UI, then applies the tab given by
    /// nOrder. 0 and any unlisted value show the player list; 1 shows the vehicle list.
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

                    // Index 0 makes ZpBoxContentInfo target its dress-room sprite.
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", 0);

                    // Restores the player sub-tab saved under SelectedPlayerRoom.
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

                    // Index 1 makes ZpBoxContentInfo target its garage sprite.
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", 1);

                    // Restores the vehicle sub-tab saved under SelectedVehicleRoom.
                    VehicleReset();
                }
                break;
            // Only values of 2 or more land here, because OnEnable clamps negatives and the tab
            // events send 0 or 1. It behaves exactly like case 0.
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
    /// Shows one of three character grids from the saved SelectedPlayerRoom index. It checks the
    /// matching box, unchecks the other two and broadcasts an event naming the grid. For example, a
    /// saved 1 shows Vanila and broadcasts OnActiveBoxVanilaRoom. A saved 3 hits the default case,
    /// and -4 is clamped to 0; both show Rio.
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
    /// Shows one of four vehicle grids from SelectedVehicleRoom: 0 is body, 1 spoiler, 2 wheel and
    /// 3 paint. It checks the matching box and unchecks the rest. A saved 9 uses the default case
    /// and -1 is clamped to 0, so both show body.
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
            // The paint case only switches the checkbox and grid; it sends no broadcast.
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
    /// Saves 0 so the player list comes back on the next OnEnable, then reapplies the tab through a
    /// fresh SetActive run.
    /// </summary>
    void OnActivePlayerRoomList()
    {
        nSelectedList = 0;
        ZpPlayerPrefs.SetInt("SelectedMyRoomList", nSelectedList);

        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

    /// <summary>
    /// Saves 1 under SelectedMyRoomList and restarts SetActive to show the vehicle list. Receiving
    /// the event while that list is already open simply reapplies the same state.
    /// </summary>
    void OnActiveVehicleRoomList()
    {
        nSelectedList = 1;
        ZpPlayerPrefs.SetInt("SelectedMyRoomList", nSelectedList);

        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }
}
