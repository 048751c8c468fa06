/*
 * A single gacha reel slot that shows an icon for an item or affect ID. It slides horizontally
 * with wraparound and reports whether it sits in the centered focus window. Move and IsFocus work
 * on local x over a 900-unit lap.
 */
using UnityEngine;

public class ZpGachaSlotItem : MonoBehaviour
{
    public UITexture m_TextureItemIcon;

    static readonly float HALF_ROTATION_DISTANCE = 75.0f * 6;
    static readonly float HALF_INTERVAL_SLOT_SPACE = 75.0f;

    private Vector3 m_OrgLocalPosition;

    public int m_ResultItemID = 0;
    public int m_CurrentItemID = 0;

    public UILabel item_label;
    void Awake()
    {
        m_OrgLocalPosition = transform.localPosition;
    }

    //:슬롯 - 결과값, 현재값을 저장하면서, 모양이 변함

    public void Initialize(int resultItemID)
    {
        m_ResultItemID = resultItemID;
    }

    public void SetItemIcon(int _nID, bool _bResult)
    {
        m_CurrentItemID = _nID;

        // _bResult의 역할은 Rotation이 끝나고, ResultItemID와 FocusItemID가 다를 경우, 강제로 ResultItemID를 보여주게 하는 역할
        if (_bResult)
            m_CurrentItemID = m_ResultItemID;

        string dirPath = ZpItemUtil.GetItemResourcePath(m_CurrentItemID);
        string szfilename = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_CurrentItemID, KEY_ITEMDB.s_Icon.ToString());
        dirPath = dirPath + szfilename;

        m_TextureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(dirPath);
    }
    public void SetItemIconExpertSkill(int Affect_ID, bool is_result)
    {
        m_CurrentItemID = Affect_ID;
        if (is_result)
            m_CurrentItemID = m_ResultItemID;
        // Skill slots load the big icon for the affect's type from the skill path and show the
        // affect value in a label that is switched on here.
        int affect_type = (int)ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID(m_CurrentItemID);
        string dirPath = ZpItemUtil.GetItemResourcePath(ItemType.PARTS_SKILL);
        string szfilename = ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetBigIconNameForAffectType(affect_type);
        m_TextureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(dirPath + szfilename);
        item_label.gameObject.SetActive(true);
        item_label.text = ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValueNotiForID(m_CurrentItemID);
    }

    public bool Move(float movement)
    {
        transform.localPosition = new Vector3(transform.localPosition.x + movement, transform.localPosition.y, transform.localPosition.z);

        // Past −450 the slot jumps a full 900 units to the right end; for example, x −460 becomes
        // 440, and returning true tells the caller the slot wrapped.
        if (transform.localPosition.x < -HALF_ROTATION_DISTANCE)
        {
            transform.localPosition = new Vector3(transform.localPosition.x + (HALF_ROTATION_DISTANCE * 2), transform.localPosition.y, transform.localPosition.z);
            return true;
        }

        return false;
    }

    public bool IsFocus()
    {
        // The slot is focused when x lies strictly between −75 and 75, a 150-unit window at the
        // center.
        if (-HALF_INTERVAL_SLOT_SPACE < transform.localPosition.x && transform.localPosition.x < HALF_INTERVAL_SLOT_SPACE)
        {
            return true;
        }

        return false;
    }

    public int GetCurrentItemID()
    {
        return m_CurrentItemID;
    }

    public void ResetPosition()
    {
        // Restores the position captured in Awake.
        transform.localPosition = m_OrgLocalPosition;
    }
}
