/*
 * Restores a vehicle-part selection on its own. Reset reads "SelectedVehicle" from ZpPlayerPrefs,
 * checks one of four part checkboxes, shows the matching grid and hides the rest. It uses the part
 * order of ZpShopControlerBase.eVehilcleList and follows the same steps as
 * ZpShopControler.VehicleReset, but it broadcasts no events. Its fields are wired in the
 * inspector.
 */
using UnityEngine;

public class ZpShopVehicleList : MonoBehaviour {

    public GameObject m_CheckVehicleBody;
    public GameObject m_CheckVehicleSpoiler;
    public GameObject m_CheckVehicleWheel;
    public GameObject m_CheckVehiclePaint;
    public GameObject m_GridBody;
    public GameObject m_GridSpoiler;
    public GameObject m_GridWheel;
    public GameObject m_GridPaint;

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset, so
    /// this code runs then as well as when called directly.
    /// </summary>
    public void Reset()
    {
        int nSelectedVehicle = ZpPlayerPrefs.GetInt("SelectedVehicle", 0);
        // Negative saved values become 0, which is body; values above 3 are left for the switch's
        // default branch.
        if (nSelectedVehicle <= 0)
        {
            nSelectedVehicle = 0;
        }

        // Example: a saved 2 checks the wheel box and shows m_GridWheel, while the body, spoiler
        // and paint boxes are unchecked and their grids hidden.
        switch (nSelectedVehicle)
        {
            case (int)ZpShopControlerBase.eVehilcleList.BODY:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBody.SetActive(true);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);
                    break;
                }
            // Spoiler, value 1: only the spoiler checkbox and grid end up on.
            case (int)ZpShopControlerBase.eVehilcleList.SPOILER:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = true;
                    m_GridSpoiler.SetActive(true);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);
                    break;
                }
            case (int)ZpShopControlerBase.eVehilcleList.WHEEL:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = false;
                    m_GridBody.SetActive(false);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = true;
                    m_GridWheel.SetActive(true);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = false;
                    m_GridPaint.SetActive(false);
                    break;
                }
            // A saved PAINT selects the paint checkbox and grid.
            case (int)ZpShopControlerBase.eVehilcleList.PAINT:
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
            default:
                {
                    m_CheckVehicleBody.GetComponent<UICheckbox>().isChecked = true;
                    m_GridBody.SetActive(true);
                    m_CheckVehicleSpoiler.GetComponent<UICheckbox>().isChecked = false;
                    m_GridSpoiler.SetActive(false);
                    m_CheckVehicleWheel.GetComponent<UICheckbox>().isChecked = false;
                    m_GridWheel.SetActive(false);
                    m_CheckVehiclePaint.GetComponent<UICheckbox>().isChecked = true;
                    m_GridPaint.SetActive(true);
                    break;
                }
        }
    }

    /// <summary>
    /// Empty, so disabling leaves the current checkboxes and grids as they are.
    /// </summary>
    void OnDisable()
    {

    }

}
