/*
 * Detail panel for the selected illustrated-book entry. InitItem loads the icon and name, then
 * fills the six description/value label pairs. Vehicle parts get speed, acceleration, turbo,
 * source, class and part type; everything else gets character data, namely theme and skill. Each
 * path sets its own descriptions, toggles the car detail block and picks which class icon is
 * visible.
 */
using UnityEngine;

public class ZpIllustratedBook_ItemInfo : MonoBehaviour
{
    public UITexture tex_ItemIcon;

    /// <summary>
    /// Rows 1 to 6 pair a description label with a value label. Character mode rewrites only rows 1
    /// and 2, so rows 3 to 6 keep the last text written to them.
    /// </summary>
    public UILabel txt_info1_desc;
    public UILabel txt_info2_desc;
    public UILabel txt_info3_desc;
    public UILabel txt_info4_desc;
    public UILabel txt_info5_desc;
    public UILabel txt_info6_desc;

    public UILabel txt_info1_value;
    public UILabel txt_info2_value;
    public UILabel txt_info3_value;
    public UILabel txt_info4_value;
    public UILabel txt_info5_value;
    public UILabel txt_info6_value;

    public UILabel txt_name;

    public UISprite spr_CarClass;
    public UITexture tex_CharacterClass;

    public GameObject obj_RareIcon;     //전시용 레어 아이콘

    // 자동차 일때만 활성화 한다.
    public GameObject car_state_object; //자동차 관련 정보 표시부(최고속력, 순간가속, 최대속력, 등급)

    public void InitItem(int itemID)
    {
        SetItemIcon(itemID);

        // Every item the DB does not class as a vehicle is shown as a character.
        if (ZpItemDB.IsVehicleTypeForItemID(itemID) == true)
        {
            // for car part
            SetCarPartsInfo(itemID);
        }
        else
        {
            // for character
            SetCharacterInfo(itemID);
        }
    }

    void SetItemIcon(int itemID)
    {
        // 아이템 아이콘 설정
        ItemType itemType = ZpItemUtil.GetItemType(itemID);
        // The icon path is the type's resource folder string with the DB icon name appended
        // directly.
        string path = ZpItemUtil.GetItemResourcePath(itemType);
        string name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Icon.ToString());

        path += name;

        tex_ItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);

        txt_name.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());
    }

    void SetCarPartsInfo(int ItemID)
    {
        car_state_object.SetActive(true);   //자동차 상세 정보 활성화

        // 설명
        SetCarPartsType();

        // 최고 속력, 순간 가속, 최대 출력
        int nSpeed = 0;
        int nAccel = 0;
        // This first turbo read is replaced in both branches below.
        int nTurbo = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_Turbo.ToString());

        tagVehicleStatusForUI partsStatus = null;
        // The UI stats table takes priority. Only when it has no row does the code fall back to
        // the raw item DB columns and log a warning.
        ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(ItemID, out partsStatus);
        if (partsStatus != null)
        {
            // Stats are cast to int, dropping any fraction; for example, 212.7 becomes 212.
            nSpeed = (int)partsStatus.maxSpeed;
            nAccel = (int)partsStatus.accel;
            nTurbo = (int)partsStatus.turbo;
        }
        else
        {
            Debug.LogWarning("ID : " + ItemID.ToString() + "\ntagVehicleStatusForUI data is none.");
            nSpeed = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_MaxSpeed.ToString());
            nAccel = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_Acceleration.ToString());
            nTurbo = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_Turbo.ToString());
        }

        // 수치
        txt_info1_value.text = ZpUIHelper.GetValueToCommaNumber(nSpeed) + ZpGlobalText.Instance.GetString("KilometerPerHour");
        // Each value is comma grouped and followed by its localized unit text.
        txt_info2_value.text = ZpUIHelper.GetValueToCommaNumber(nAccel) + ZpGlobalText.Instance.GetString("KilometerPerSecond");
        txt_info3_value.text = ZpUIHelper.GetValueToCommaNumber(nTurbo) + ZpGlobalText.Instance.GetString("NitroPower");

        // 획득 위치
        int nGetPosition = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_ItemGetPosition.ToString());
        int nPartsType = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_CarPartsType.ToString());

        int nCarClass = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_Class.ToString());

        // Text keys are built by suffixing the DB number; for example, source 2 reads
        // ItemGetPosition_2.
        txt_info4_value.text = ZpGlobalText.Instance.GetString("ItemGetPosition_" + nGetPosition.ToString());

        // A class of 0 or less falls back to the CarPartsClass_1 text.
        if (nCarClass > 0)
        {
            txt_info5_value.text = ZpGlobalText.Instance.GetString("CarPartsClass_" + nCarClass.ToString());
        }
        else
        {
            txt_info5_value.text = ZpGlobalText.Instance.GetString("CarPartsClass_1");    //기본 자동차 등급 미사용시 '노말' 등급 표시
        }

        ZpItemUtil.SetRareItemIcon(obj_RareIcon, ItemID); //전시용 레어 아이콘

        // 차량 등급 0일 경우 1로 표시
        ZpItemUtil.SetItemClassIcon(ref spr_CarClass, ItemID);

        // Car mode shows the class sprite and hides the character texture; SetCharacterInfo does
        // the reverse.
        NGUITools.SetActive(tex_CharacterClass.gameObject, false);
        NGUITools.SetActive(spr_CarClass.gameObject, true);

        // Same key scheme as above: part type 3 reads CarPartsType_3.
        txt_info6_value.text = ZpGlobalText.Instance.GetString("CarPartsType_" + nPartsType.ToString());//장착 부분
    }

    // 캐릭터 텍스트 설정
    void SetCharacterInfo(int ItemID)
    {
        car_state_object.SetActive(false);      //자동차 상세 정보 비활성화
        SetCharacterType();

        //테마
        txt_info1_value.text = (string)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.s_Theme.ToString());

        //효과정보(차종 효과,거리 효과)
        int nAffectType = ((int)ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID((int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_AffectID1.ToString())));
        txt_info2_value.text = ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetSkillNameForAffectType(nAffectType); ;


        ZpItemUtil.SetRareItemIcon(obj_RareIcon, ItemID); //레어 아이콘

        // 캐릭터 분류 타입 아이콘 변경
        int nTypeValue = (int)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_AffectID1.ToString());
        // The same first affect ID picks the property-type icon.
        tex_CharacterClass.mainTexture = ZpItemUtil.GetCharacterPropertyTypeIcon(nTypeValue);

        NGUITools.SetActive(tex_CharacterClass.gameObject, true);
        NGUITools.SetActive(spr_CarClass.gameObject, false);
    }

    void SetCarPartsType()
    {
        // Labels for all six car rows.
        txt_info1_desc.text = ZpGlobalText.Instance.GetString("MaxSpeed");
        txt_info2_desc.text = ZpGlobalText.Instance.GetString("Accel");
        txt_info3_desc.text = ZpGlobalText.Instance.GetString("Turbo");
        txt_info4_desc.text = ZpGlobalText.Instance.GetString("ItemGetPosition");
        txt_info5_desc.text = ZpGlobalText.Instance.GetString("CarPartsClass");
        txt_info6_desc.text = ZpGlobalText.Instance.GetString("CarPartsType");
    }

    void SetCharacterType()
    {
        // Character mode relabels only rows 1 and 2.
        txt_info1_desc.text = ZpGlobalText.Instance.GetString("CharacterTheme");
        txt_info2_desc.text = ZpGlobalText.Instance.GetString("ExpertSkillGuideCharacter_Title");
    }
}
