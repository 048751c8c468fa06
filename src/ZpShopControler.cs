/*
 * Controls the shop screen's three tabs: player, vehicle and aged vehicle. On enable, it registers
 * the tab events, reads the last tab from ZpPlayerPrefs and starts the SetActive coroutine; each
 * tab handler saves its index and restarts that coroutine. At the end of the frame, SetActive
 * checks one tab's checkbox, shows that tab's list and bottom board, broadcasts
 * OnSelectedBottomBoard with the index and calls the matching reset. Each reset reads its own
 * saved sub-selection and checks one box and shows one grid. It broadcasts an OnActiveBox event
 * for every choice except paint.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpShopControler : ZpShopControlerBase
{
    /// <summary>
    /// The constructor does nothing; all setup happens in OnEnable.
    /// </summary>
    public ZpShopControler()
    {
    }

    /// <summary>
    /// Runs on every enable, so the shop reopens on the last saved tab each time it is shown.
    /// </summary>
    public override void OnEnable()
    {
        // These names match the three tab handler methods at the end of the class, and OnDisable
        // removes the same three.
        ZpEventListener.AddListener("OnActivePlayerList", this);
        ZpEventListener.AddListener("OnActiveVehicleList", this);
        ZpEventListener.AddListener("OnActiveVehicle_AgingList", this);

        // The saved tab defaults to 0. Negative values are clamped to 0, while values above 2 pass
        // through to SetActive's default case, which shows the player tab.
        nSelectedList = ZpPlayerPrefs.GetInt("SelectedShopList", 0);
        if (nSelectedList <= 0)
        {
            nSelectedList = 0;
        }

        // Both calls use the string form, so StopCoroutine can cancel a SetActive still waiting
        // from an earlier enable or click; the string form of StartCoroutine passes one argument,
        // here the tab index.
        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

    /// <summary>
    /// Removes the registrations made in OnEnable, so a disabled shop no longer reacts to tab
    /// events.
    /// </summary>
    public override void OnDisable()
    {
        ZpEventListener.RemoveListener("OnActivePlayerList", this);
        ZpEventListener.RemoveListener("OnActiveVehicleList", this);
        ZpEventListener.RemoveListener("OnActiveVehicle_AgingList", this);
    }

    /// <summary>
    /// Example: nOrder 1 unchecks the player and aged tabs and checks the vehicle tab. It shows
    /// m_VehicleList and the vehicle bottom board, broadcasts 1 and runs VehicleReset.
    /// </summary>
    public override System.Collections.IEnumerator SetActive(int nOrder)
    {
        // Defers every UI change to the end of the current frame.
        yield return new WaitForEndOfFrame();

        switch (nOrder)
        {
            // The player tab pairs with the dress-shop bottom board; both vehicle tabs use the
            // vehicle board instead.
            case 0:
                {
                    m_CheckPlayerList.GetComponent<UICheckbox>().isChecked = true;
                    m_CheckVehicleList.GetComponent<UICheckbox>().isChecked = false;
                    m_CheckVehicleListAging.GetComponent<UICheckbox>().isChecked = false;
                    m_PlayerList.SetActive(true);
                    m_VehicleList.SetActive(false);
                    m_VehicleAgingList.SetActive(false);
                    m_BottomVehicleShop.SetActive(false);
                    m_BottomDressShop.SetActive(true);
                    // The index is wrapped in an object array as the broadcast argument, telling
                    // listeners which bottom board is selected.
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", new object[] { 0 });
                    PlayerReset();
                    break;
                }
            case 1:
                {
                    m_CheckPlayerList.GetComponent<UICheckbox>().isChecked = false;
                    m_CheckVehicleList.GetComponent<UICheckbox>().isChecked = true;
                    m_CheckVehicleListAging.GetComponent<UICheckbox>().isChecked = false;
                    m_PlayerList.SetActive(false);
                    m_VehicleList.SetActive(true);
                    m_VehicleAgingList.SetActive(false);
                    m_BottomVehicleShop.SetActive(true);
                    m_BottomDressShop.SetActive(false);
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", new object[] { 1 });
                    VehicleReset();
                    break;
                }
            // The aged-vehicle tab shares the vehicle bottom board with case 1; only its list, its
            // broadcast index and its reset differ.
            case 2:
                {
                    m_CheckPlayerList.GetComponent<UICheckbox>().isChecked = false;
                    m_CheckVehicleList.GetComponent<UICheckbox>().isChecked = false;
                    m_CheckVehicleListAging.GetComponent<UICheckbox>().isChecked = true;
                    m_PlayerList.SetActive(false);
                    m_VehicleList.SetActive(false);
                    m_VehicleAgingList.SetActive(true);
                    m_BottomVehicleShop.SetActive(true);
                    m_BottomDressShop.SetActive(false);
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", new object[] { 2 });
                    VehiclAgingeReset();
                    break;
                }
            // Any index above 2 repeats case 0 exactly, including broadcasting 0 and resetting the
            // player grids.
            default:
                {
                    m_CheckPlayerList.GetComponent<UICheckbox>().isChecked = true;
                    m_CheckVehicleList.GetComponent<UICheckbox>().isChecked = false;
                    m_CheckVehicleListAging.GetComponent<UICheckbox>().isChecked = false;
                    m_PlayerList.SetActive(true);
                    m_VehicleList.SetActive(false);
                    m_VehicleAgingList.SetActive(false);
                    m_BottomVehicleShop.SetActive(false);
                    m_BottomDressShop.SetActive(true);
                    ZpEventListener.Broadcast("OnSelectedBottomBoard", new object[] { 0 });
                    PlayerReset();
                    break;
                }
        }

        // A second end-of-frame wait, after the reset has run; nothing follows it before the
        // coroutine ends.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Restores the saved character choice: it checks that character's box, shows its grid and
    /// unchecks and hides the other two.
    /// </summary>
    public override void PlayerReset()
    {
        // Defaults to 0, which is RIO; negative saved values are also treated as RIO.
        int nSelectedPlayer = ZpPlayerPrefs.GetInt("SelectedPlayer", 0);
        if (nSelectedPlayer <= 0)
        {
            nSelectedPlayer = 0;
        }

        // The enum casts give RIO 0, VANILA 1 and TOTO 2. Example: a saved 2 checks
        // m_CheckBoxToto, shows m_GridBoxToto and broadcasts OnActiveBoxToto.
        switch (nSelectedPlayer)
        {
            case (int)ePlyaerList.RIO:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxRio.SetActive(true);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxVanila.SetActive(false);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxToto.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxRio");
                    break;
                }
            case (int)ePlyaerList.VANILA:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxRio.SetActive(false);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxVanila.SetActive(true);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxToto.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxVanila");
                    break;
                }
            case (int)ePlyaerList.TOTO:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxRio.SetActive(false);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxVanila.SetActive(false);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxToto.SetActive(true);
                    ZpEventListener.Broadcast("OnActiveBoxToto");
                    break;
                }
            // Saved values of 3 or more, including MAX, fall back to RIO.
            default:
                {
                    m_CheckBoxRio.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBoxRio.SetActive(true);
                    m_CheckBoxVanila.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxVanila.SetActive(false);
                    m_CheckBoxToto.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBoxToto.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxRio");
                    break;
                }
        }
    }

    /// <summary>
    /// Restores the saved part tab for normal vehicles from the "SelectedVehicle" key, showing one
    /// of four grids and hiding the other three.
    /// </summary>
    public override void VehicleReset()
    {
        int nSelectedVehicle = ZpPlayerPrefs.GetInt("SelectedVehicle", 0);
        if (nSelectedVehicle <= 0)
        {
            nSelectedVehicle = 0;
        }

        // The enum casts give BODY 0, SPOILER 1, WHEEL 2 and PAINT 3. Example: a saved 1 checks
        // the spoiler box, shows m_GridSpoiler and broadcasts OnActiveBoxSpoiler.
        switch (nSelectedVehicle)
        {
            case (int)eVehilcleList.BODY:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBody.SetActive(true);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxBody");
                    break;
                }
            case (int)eVehilcleList.SPOILER:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = true;
                    m_GridSpoiler.SetActive(true);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxSpoiler");
                    break;
                }
            case (int)eVehilcleList.WHEEL:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = true;
                    m_GridWheel.SetActive(true);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxWheel");
                    break;
                }
            // Paint shows its grid without broadcasting any OnActiveBox event.
            case (int)eVehilcleList.PAINT:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = true;
                    m_GridPaint.SetActive(true);
                    break;
                }
            // Saved values of 4 or more fall back to body.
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
                    ZpEventListener.Broadcast("OnActiveBoxBody");
                    break;
                }
        }
    }

    /// <summary>
    /// Works like VehicleReset, but it reads the separate "SelectedVehicleAging" key and drives the
    /// Aging checkbox and grid fields. Its broadcast names carry the Aging suffix, so the normal
    /// and aged tabs remember their selections independently.
    /// </summary>
    public override void VehiclAgingeReset()
    {
        int nSelectedVehicle = ZpPlayerPrefs.GetInt("SelectedVehicleAging", 0);
        if (nSelectedVehicle <= 0)
        {
            nSelectedVehicle = 0;
        }

        // The mapping is the same as in VehicleReset. Example: a saved 2 checks
        // m_CheckVehicleAgingWheel, shows m_GridWheelAging and broadcasts OnActiveBoxWheelAging.
        switch (nSelectedVehicle)
        {
            case (int)eVehilcleList.BODY:
                {
                    m_CheckVehicleAgingBody.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBodyAging.SetActive(true);
                    m_CheckVehicleAgingSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoilerAging.SetActive(false);
                    m_CheckVehicleAgingWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheelAging.SetActive(false);
                    m_CheckVehicleAgingPaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaintAging.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxBodyAging");
                    break;
                }
            case (int)eVehilcleList.SPOILER:
                {
                    m_CheckVehicleAgingBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBodyAging.SetActive(false);
                    m_CheckVehicleAgingSpoiler.GetComponent<UICheckbox>().isChecked = true;
                    m_GridSpoilerAging.SetActive(true);
                    m_CheckVehicleAgingWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheelAging.SetActive(false);
                    m_CheckVehicleAgingPaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaintAging.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxSpoilerAging");
                    break;
                }
            case (int)eVehilcleList.WHEEL:
                {
                    m_CheckVehicleAgingBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBodyAging.SetActive(false);
                    m_CheckVehicleAgingSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoilerAging.SetActive(false);
                    m_CheckVehicleAgingWheel.GetComponent<UICheckbox>().isChecked = true;
                    m_GridWheelAging.SetActive(true);
                    m_CheckVehicleAgingPaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaintAging.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxWheelAging");
                    break;
                }
            // A saved PAINT selects the aged paint checkbox and grid.
            case (int)eVehilcleList.PAINT:
                {
                    m_CheckVehicleAgingBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBodyAging.SetActive(false);
                    m_CheckVehicleAgingSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoilerAging.SetActive(false);
                    m_CheckVehicleAgingWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheelAging.SetActive(false);
                    m_CheckVehicleAgingPaint.GetComponent<UICheckbox>().isChecked = true;
                    m_GridPaintAging.SetActive(true);
                    break;
                }
            // Saved values of 4 or more fall back to the aged body grid.
            default:
                {
                    m_CheckVehicleAgingBody.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBodyAging.SetActive(true);
                    m_CheckVehicleAgingSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoilerAging.SetActive(false);
                    m_CheckVehicleAgingWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheelAging.SetActive(false);
                    m_CheckVehicleAgingPaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaintAging.SetActive(false);
                    ZpEventListener.Broadcast("OnActiveBoxBodyAging");
                    break;
                }
        }
    }

    /// <summary>
    /// Stores index 0 both in the field and under "SelectedShopList", so the next OnEnable reopens
    /// the player tab.
    /// </summary>
    void OnActivePlayerList()
    {
        nSelectedList = 0;
        ZpPlayerPrefs.SetInt("SelectedShopList", nSelectedList);
        // Stopping first keeps a still-waiting SetActive from an earlier click from applying an
        // older tab after this one.
        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

    /// <summary>
    /// Same as the player handler, but with index 1 for the vehicle tab.
    /// </summary>
    void OnActiveVehicleList()
    {
        nSelectedList = 1;
        ZpPlayerPrefs.SetInt("SelectedShopList", nSelectedList);
        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }

    /// <summary>
    /// Same pattern, with index 2 for the aged-vehicle tab.
    /// </summary>
    void OnActiveVehicle_AgingList()
    {
        nSelectedList = 2;
        ZpPlayerPrefs.SetInt("SelectedShopList", nSelectedList);
        StopCoroutine("SetActive");
        StartCoroutine("SetActive", nSelectedList);
    }
}
