/*
 * A tooltip panel that shows a title and a one-line stat summary for an item, and hides itself
 * once the left mouse button is held. SetText builds a max speed, acceleration and turbo line for
 * car parts. It reads from the UI car parts stats table and falls back to the item database when
 * no entry exists. SetCharacterText shows the name and value of a character item's first affect.
 * Both methods write the same two labels, so the most recent call decides what is shown.
 */
using UnityEngine;

public class ZpItemTipHelp : MonoBehaviour
{
    public UILabel lbl_title;
    public UILabel lbl_message;

    void Update()
    {
        // GetMouseButton is true on every frame while the button is held, so a left click anywhere
        // deactivates the tip, and Update stops running until the object is activated again.
        if (Input.GetMouseButton(0))
            this.gameObject.SetActive(false);
    }

    public void SetText(int ItemID)
    {
        int maxspd = 0, accel = 0, turbo = 0;

        // This turbo value is overwritten in both branches below.
        turbo = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_Turbo.ToString());
        
        
        tagVehicleStatusForUI vehicleStatus = null;

        // Csv 데이터에서 값을 읽어와서 계산하는것으로 변경.
		ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(ItemID, out vehicleStatus);
        // Without a CSV entry, the item DB values are used instead, truncated toward zero by the
        // int casts; a stored max speed of 123.9 shows as 123.
        if (vehicleStatus != null)
        {
            maxspd = (int)vehicleStatus.maxSpeed;
            accel = (int)vehicleStatus.accel;
            turbo = (int)vehicleStatus.turbo;
        }					

        else
        {
            Debug.LogWarning("ID : " + ItemID.ToString() + "\ntagVehicleStatusForUI data is none.");

            maxspd = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_MaxSpeed.ToString());
            accel = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_Acceleration.ToString());
            turbo = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_Turbo.ToString());
        }

        
        string maxSpeed		= ZpGlobalText.Instance.GetString("MaxSpeed");
        string acceleration = ZpGlobalText.Instance.GetString("Accel");
        string tubulent		= ZpGlobalText.Instance.GetString("Turbo");

        string maxspd_txt	= ZpUIHelper.GetValueToCommaNumber(maxspd);
        string accel_txt	= ZpUIHelper.GetValueToCommaNumber(accel);
        string turbo_txt	= ZpUIHelper.GetValueToCommaNumber(turbo);

        // Produces three name:value pairs separated by single spaces, always in the order speed,
        // acceleration, turbo.
        string sFormat = string.Format("{0}:{1} {2}:{3} {4}:{5}", maxSpeed, maxspd_txt, acceleration, accel_txt, tubulent, turbo_txt);

        lbl_message.text = sFormat;
        lbl_title.text = ZpGlobalText.Instance.GetString("AllSynthesisParts");

    }

    public void SetCharacterText(int ItemID)
    {
        // Both labels are cleared first, so if the affect or its info is not found the title stays
        // empty, and that empty title is what the format below receives.
        lbl_title.text = string.Empty;
        lbl_message.text = string.Empty;

        int affectID = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemID, KEY_ITEMDB.i_AffectID1);
        tagAffect affect;
        tagAffectInfo affectInfo;

        if (ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(affectID, out affect))
        {
			if(ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(affect.AffectType, out affectInfo))
			{
                lbl_title.text = affectInfo.Name;
			}
        }
        // The localized "Percent2StringT" template gets the title as argument 0, and the affect
        // value with affect.Notify appended as argument 1.
        string sFormat = string.Format(ZpGlobalText.Instance.GetString( "Percent2StringT" ), lbl_title.text, ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValue(affectID) + affect.Notify);

        lbl_message.text = sFormat;
    }
}
