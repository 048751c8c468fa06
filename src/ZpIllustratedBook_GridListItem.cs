/*
 * One cell of the illustrated-book grid. InitItems shows the new badge and a mask over unowned
 * items, and SetIcons adds a class texture or sprite by item type plus a rare marker. Pressing a
 * cell broadcasts CheckMarkDiable with its item ID so other cells clear their marks, then
 * broadcasts SelectGridItem for the popup. It also clears the new flag on the entry and in the
 * player's book list. The listener registered in Awake is removed in OnDestroy.
 */
using UnityEngine;
using AldaRo;

public class ZpIllustratedBook_GridListItem : ZpGridListItem<IllustratedBookItem>
{
    public GameObject m_objMask;
    public UITexture tex_itemclass;
    public UITexture tex_new;
    public UISprite spr_Class;
    public GameObject go_Rare;
    void Awake()
    {
        // 그리드리스트 트리거에서 호출
        ZpEventListener.AddListener("CheckMarkDiable", this);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    public override bool InitItems(IllustratedBookItem _item)
    {
        // Applies the incoming entry's selection state before base initialization.
        SetCheck(_item.is_Selected);

        if (false == base.InitItems(_item)) return false;

        tex_new.gameObject.SetActive(m_itemInfo.is_New);

        m_objMask.SetActive(!m_itemInfo.Is_HadItem);

        return true;
    }

    protected override void SetIcons()
    {
        SetIcons(m_itemInfo.itemID);
    }

    protected override void SetItemName()
    {
        if (m_labelItemName != null)
        {
            ZpUIHelper.AutoUILabelResize(m_labelItemName, ((string)ZpItemDB.Instance.GetItemDB(m_itemInfo.itemID, KEY_ITEMDB.s_Name.ToString())), true);
        }
    }

    //CsvItemDB 테이블 내용에 맞게 수정
    protected override bool SetIcons(int _nitemID)
    {
        if (false == base.SetIcons(_nitemID))
        {
            return false;
        }

        ItemType rTemType = ZpItemUtil.GetItemType(_nitemID);

        // 캐릭터 분류 타입 아이콘 변경
        if (rTemType == ItemType.COSTUME)
        {
            // A costume with a positive first affect ID shows its property-type texture and hides
            // the class sprite; otherwise only the texture is hidden.
            if (0 < (int)ZpItemDB.Instance.GetItemDB(_nitemID, KEY_ITEMDB.i_AffectID1.ToString()))
            {
                spr_Class.gameObject.SetActive(false);
                tex_itemclass.gameObject.SetActive(true);
                int nTypeValue = (int)ZpItemDB.Instance.GetItemDB(_nitemID, KEY_ITEMDB.i_AffectID1.ToString());
                tex_itemclass.mainTexture = ZpItemUtil.GetCharacterPropertyTypeIcon(nTypeValue);
            }
            else
                tex_itemclass.gameObject.SetActive(false);

        }
        
        // 승용차 등급 아이콘 변경
        if (rTemType == ItemType.VEHICLE)
        {
            // Vehicles use the class sprite instead of the texture; other item types change
            // neither.
            tex_itemclass.gameObject.SetActive(false);
            ZpItemUtil.SetItemClassIcon(ref spr_Class, _nitemID);
        }

        // 레어 수준용 아이콘 표시 박스.
        ZpItemUtil.SetRareItemIcon(go_Rare, _nitemID);

        return true;
    }

    private void CheckMarkDiable(int _nitemID)
    {
        // The pressed cell skips itself, since its own ID is the one broadcast, so it keeps its
        // mark.
        if(m_spriteCheck != null && _nitemID != m_itemInfo.itemID)
        {
            m_spriteCheck.gameObject.SetActive(false);
            m_itemInfo.is_Selected = false;
            SetCheck(false);
        }
    }

    protected override void SetCheckSprite(bool _bCheck)
    {
        // Only ever shows the mark; hiding is done through CheckMarkDiable.
        if (_bCheck && m_spriteCheck != null)
        {
            m_spriteCheck.gameObject.SetActive(_bCheck);
        }
    }

    public override bool PressCheckItem()
    {
        // true일 경우 선택
        if (base.PressCheckItem())
        {
            // Other cells are cleared first, then this cell's mark is shown.
            ZpEventListener.Broadcast("CheckMarkDiable", m_itemInfo.itemID);
            ZpEventListener.Broadcast("SelectGridItem", m_itemInfo);
            m_spriteCheck.gameObject.SetActive(true);

            tex_new.gameObject.SetActive(false);
            m_itemInfo.is_New = false;
            m_itemInfo.is_Selected = true;

            // The guard skips entries absent from the player's book list.
            if(ZpGlobals.PlayerM.IllustrateBookList.ContainsKey(m_itemInfo.itemID))
            {
                ZpGlobals.PlayerM.IllustrateBookList[m_itemInfo.itemID].IsNew = false;
            }

            return true;
        }

        return false;
    }

    private bool CheckItemID(int InItemID)
    {
        // Item ID 0 hides the cell and returns false.
        if (InItemID == 0)
        {
            gameObject.SetActive(false);
            return false;
        }
        else
        {
            gameObject.SetActive(true);
        }

        return true;
    }

    public bool GetIsNew()
    {
        return m_itemInfo.is_New;
    }
}
