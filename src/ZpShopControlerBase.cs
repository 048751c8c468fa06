/*
 * Holds the shop's inspector-wired objects: tab checkboxes, part checkboxes and grids for normal
 * and aged vehicles, character boxes and grids, and the lists and bottom boards. It also defines
 * the selection enums and provides empty virtual lifecycle, coroutine and reset methods that
 * ZpShopControler overrides.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpShopControlerBase : MonoBehaviour
{

    /// <summary>
    /// The reset code casts these members to int and compares them with a saved integer, so
    /// reordering them changes which saved value selects which character.
    /// </summary>
    public enum ePlyaerList
    {
        RIO,
        VANILA,
        TOTO,
        MAX,
    }

    public GameObject m_CheckPlayerList;
    public GameObject m_CheckVehicleList;
    public GameObject m_CheckVehicleListAging;

    public GameObject m_CheckVehicleBody;
    public GameObject m_CheckVehicleSpoiler;
    public GameObject m_CheckVehicleWheel;
    public GameObject m_CheckVehiclePaint;
    public GameObject m_GridBody;
    public GameObject m_GridSpoiler;
    public GameObject m_GridWheel;
    public GameObject m_GridPaint;

    public GameObject m_CheckVehicleAgingBody;
    public GameObject m_CheckVehicleAgingSpoiler;
    public GameObject m_CheckVehicleAgingWheel;
    public GameObject m_CheckVehicleAgingPaint;
    public GameObject m_GridBodyAging;
    public GameObject m_GridSpoilerAging;
    public GameObject m_GridWheelAging;
    public GameObject m_GridPaintAging;

    public GameObject m_CheckBoxRio;
    public GameObject m_CheckBoxVanila;
    public GameObject m_CheckBoxToto;
    public GameObject m_GridBoxRio;
    public GameObject m_GridBoxVanila;
    public GameObject m_GridBoxToto;

    public GameObject m_PlayerList;
    public GameObject m_VehicleList;
    public GameObject m_VehicleAgingList;

    public GameObject m_BottomVehicleShop;
    public GameObject m_BottomDressShop;


    /// <summary>
    /// The current tab index, 0 to 2, in the same order as eShopList; the subclass assigns it and
    /// also persists it.
    /// </summary>
    protected int nSelectedList;
    protected enum eShopList
    {
        PLAYER,
        VEHICLE,
        VEHICLE_AGING,
        MAX,
    }
    eShopList eShop;
    ePlyaerList ePlayer;
    /// <summary>
    /// ZpShopVehicleList also uses this part order. Saved integers map BODY to 0 through PAINT to
    /// 3, and MAX (4) matches no case, so it lands in the default branches.
    /// </summary>
    public enum eVehilcleList
    {
        BODY,
        SPOILER,
        WHEEL,
        PAINT,
        MAX,
    }
    public eVehilcleList eVehicle;

    public virtual void OnEnable()
    {

    }


    public virtual void OnDisable()
    {

    }

    public virtual System.Collections.IEnumerator SetActive(int nOrder)
    {
        yield return new WaitForEndOfFrame();
    }

    public virtual void PlayerReset()
    {

    }

    public virtual void VehicleReset()
    {

    }

    public virtual void VehiclAgingeReset()
    {

    }

}
