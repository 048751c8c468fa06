/*
 * Drives one user-item cell in the garage. RefreshElement stores the item and fills the name,
 * icon, class sprite, level-limit lock, upgrade level and magnifier button from the item DB and
 * the inventory, then starts a period-expiry timer. The checkbox handler checks expiry and
 * broadcasts the selection, playing a sound chosen from the part kind found during the refresh. A
 * press clears is_check_decompose and a vehicle decompose request sets it; while it is set, the
 * next checkbox toggle undoes itself. Awake has to run before RefreshElement, because it captures
 * the icon's base layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGarage_GarageManager_Grid_Item_Element : MonoBehaviour
{
    /// <summary>
    /// Set by RefreshElement before its inventory lookup and null until then. The handlers below
    /// read its itemId or itemUid.
    /// </summary>
    AldaRo.KMUserItem value = null;
    public AldaRo.KMUserItem getValue { get { return value; } }

    public UICheckbox CheckBoxItem;

    public UILabel LabelName;

    public UITexture TextureItemIcon;

    public UISprite SpriteClass;

    public GameObject HaveIcon;

    public UILabel LabelLevel;
    public GameObject obj_level_limit;
    public UISprite SpriteUpgradeTimer;

    public Transform m_LevelDots;
    public UISprite[] m_LevelDotsBG;
    public UISprite[] m_LevelDotsOn;

    public GameObject m_PeriodExpirationIcon;

    public UIButton ButtonMagnifier;

    public GameObject PeriodMask;

    public UILabel txt_upgradeLV;
    public GameObject obj_upgradeLV;
    /// <summary>
    /// Values start at 1 because the sound index is (int)type - 1, so Body plays 0 and Destroy
    /// plays 5. Vehicle parts are compared with and cast straight from i_PartsType, so Body, Spolier,
    /// Wheel and Paint must keep the item DB's parts type numbers.
    /// </summary>
    private enum SOUND_TYPE
    {
        Body = 1,
        Spolier,
        Wheel,
        Costume,
        Paint,
        Destroy,
        NONE
    }

    /// <summary>
    /// Stays NONE until RefreshElement sees a costume or a known vehicle part. The checkbox handler
    /// plays sound index (int)m_itemType - 1, so Costume (4) gives index 3.
    /// </summary>
    private SOUND_TYPE m_itemType = SOUND_TYPE.NONE;

    /// <summary>
    /// This is the small-icon layout, used for costumes, spoilers and wheels. Bodies and paint go
    /// back to the base layout captured in Awake.
    /// </summary>
    private Vector3 m_IconMinPos = new Vector3(64, -60, -3);
    private Vector3 m_IconMinScale = new Vector3(100, 100, 1);
    private Vector3 m_IconBasePos;
    private Vector3 m_IconBaseScale;

    private Vector3 m_DotBasePos;

	// Use this for initialization
	void Awake ()
    {
        // The base icon layout and dot position are read from the scene here, before any refresh
        // moves the icon.
        m_IconBasePos = TextureItemIcon.transform.localPosition;
        m_IconBaseScale = TextureItemIcon.transform.localScale;

        m_DotBasePos = m_LevelDots.transform.localPosition;

        press_time = 0;
        is_press_btn = false;
        is_check_decompose = false;

        NGUITools.SetActive(SpriteClass.gameObject, false);
        // Passing false never reads value, which is still null at this point.
        SetActiveMagnifierButton(false);
	}

    void OnDisable()
    {
        // Stops the expiry timer while the cell is disabled; SetPeriodTimer starts a new one on
        // the next refresh.
        StopCoroutine("CoroutinePeriodTimer");
    }

    /// <summary>
    /// Runs after the checkbox has toggled, so isChecked already holds the new state.
    /// </summary>
    private void PressCheckBox_Element()
    {
        // 영웅 분해 영역 일 경우 이전 체크 여부를 원복하고 리턴
        if (is_check_decompose == true)
        {
            // Flips the box back, undoing the toggle caused by the press that opened the decompose
            // request.
            GetComponent<UICheckbox>().isChecked = !GetComponent<UICheckbox>().isChecked;
            return;
        }

        // 세팅 유효 기간 체크
        AldaRo.KMUserItem myItemrData = new AldaRo.KMUserItem();
        // If the item is no longer in the inventory, the toggle stays but nothing is broadcast and
        // no sound plays.
        if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(value.itemUid, out myItemrData) == false)
        {
            return;
        }

        if (myItemrData.bPeriod == true)
        {
            // Expiry compares the tick count of ZpRealTime's current time with the stored
            // expiration tick; an equal value counts as expired.
            long serverNow = ZpRealTime.NowRealTime().Ticks;
            long endTime = myItemrData.lExpirationDateTick;
            if (endTime <= serverNow)
            {
                GetComponent<UICheckbox>().isChecked = false;
                // An expired period item is unticked, and a repurchase dialog for its itemId opens
                // instead of the selection going through.
                ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("OnRepurchaseConfirm", null, ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Period_Title"),
                    myItemrData.itemId, string.Format(ZpGlobalText.Instance.GetString("Period_Repurchase_Confirm"), (string)ZpItemDB.Instance.GetItemDB(myItemrData.itemId, KEY_ITEMDB.s_Name.ToString())), new ZpParameter(new object[] { myItemrData.itemId }));
                return;
            }
        }



        bool isChecked = GetComponent<UICheckbox>().isChecked;
        long checkedItemUID = ZpStore.CHECKED_ITTEM_ID_NULL;
        ItemType itemType = ZpItemUtil.GetItemType(value.itemId);

        // A vehicle part reports its UID whether it was checked or unchecked, but a costume
        // reports it only when checked. Any other type, or an unchecked costume, sends
        // CHECKED_ITTEM_ID_NULL.
        if (itemType == ItemType.VEHICLE) // 모델 체크
            checkedItemUID = value.itemUid;
        else if (itemType == ItemType.COSTUME && isChecked == true) // 코스튬 체크
            checkedItemUID = value.itemUid;

        // 내 방 그리드 아이템 엘리먼트 체크 여부 (checkedItemUID 값 비우지 않음, 이전 엘리먼트 체크 여부를 처리에 대비)
        ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", checkedItemUID, true);
        
        //타입에 따라 다른 사운드 출력(사운드 출력 임시 구현)
        ZpPlaySound play = this.gameObject.GetComponent<ZpPlaySound>();
        play.PlaySoundByIndex((int)m_itemType - 1);
    }

    void PressButton_PackageMagnifier()
    {
        // 묶음 상품 상세 정보
        tagSetItemInfo packageInfo;
        if (ZpItemUtil.GetSetItemInfo(value.itemId, out packageInfo, false) == true)
        {
            // The initializer has three values, so ItemPackagePartsID.COUNT must equal 3 for this
            // to compile. The order is body, spoiler, wheel.
            int[] arrayPackagePartsID = new int[(int)ZpItemUtil.ItemPackagePartsID.COUNT] {
                packageInfo.BodyID, packageInfo.SpoilerID, packageInfo.WheelID };
            ZpEventListener.Broadcast("ShowPackageViewPopup", false, arrayPackagePartsID);
        }
    }

    /// <summary>
    /// Passing true turns the button on only when IsSetitem is true for value.itemId, and off
    /// otherwise. Passing false always hides it, and a missing ButtonMagnifier is ignored.
    /// </summary>
    public void SetActiveMagnifierButton(bool _bActive)
    {
        if (_bActive == true)
        {
            if (ZpItemUtil.IsSetitem(value.itemId))
            {
                if (ButtonMagnifier) NGUITools.SetActive(ButtonMagnifier.gameObject, _bActive);
            }
            else
            {
                if (ButtonMagnifier)
                {
                    NGUITools.SetActive(ButtonMagnifier.gameObject, false);
                }
            }
        }
        else
        {
            if (ButtonMagnifier) NGUITools.SetActive(ButtonMagnifier.gameObject, _bActive);
        }
    }

    public void RefreshElement(AldaRo.KMUserItem myRoomItemInfo)
    {
        NGUITools.SetActive(gameObject, true);

        //강화 타이머 아이콘 활성화 처리
        if ( myRoomItemInfo.UpgradeCompleteDate > 0 )
        {
            NGUITools.SetActive(SpriteUpgradeTimer.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(SpriteUpgradeTimer.gameObject, false);
        }

        //등급 아이콘 비활성화 처리
        for (int i = 0; i < m_LevelDotsBG.Length; ++i )
        {
            NGUITools.SetActive(m_LevelDotsBG[i].gameObject, false);
            NGUITools.SetActive(m_LevelDotsOn[i].gameObject, false);
        }

        CheckBoxItem.isChecked = false;

        value = myRoomItemInfo;

        int itemID = value.itemId;
        LabelName.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());

        ItemType itemType = ZpItemUtil.GetItemType(itemID);
        int partsType = ZpItemUtil.GetPartsID(itemID);
        string resPath = ZpItemUtil.GetItemResourcePath(itemType);
        long itemUID = value.itemUid;

        AldaRo.KMUserItem invenItem = new AldaRo.KMUserItem();
        // If the lookup fails, the method returns with the timer icon, dots, checkbox, value and
        // name already updated, but with the icon, class, level and period state still left from
        // the previous item.
        if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(itemUID, out invenItem) == false)
        {
            return;
        }

        int nClass = invenItem.itemClass;
        int nLevel = invenItem.upgradeLevel;

        //파츠 타입이 코스튬 일때
        if (itemType == ItemType.COSTUME)
        {
            m_itemType = SOUND_TYPE.Costume;
            TextureItemIcon.transform.localPosition = m_IconMinPos;
            TextureItemIcon.transform.localScale = m_IconMinScale;

            #region 전문의 강화 레벨 표시
            // For costumes, the level text first shows the first property's MasteryLevel. The
            // enhance lookup further down overwrites it when it finds a row.
            if (invenItem.PropertyInfoArray.Length > 0)
            {
                obj_upgradeLV.SetActive(true);
                txt_upgradeLV.text = "LV." + invenItem.PropertyInfoArray[0].MasteryLevel.ToString();
            }
            else
            {
                obj_upgradeLV.SetActive(false);
            }
            #endregion
        }
        //파츠 타입이 차량 파츠 일때
        else if (itemType == ItemType.VEHICLE)
        {
            //차량 파츠의 구분
            int partslevel = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(
                   itemID,
                   KEY_ITEMDB.i_PartsType.ToString());

            // i_PartsType is compared with the enum values. Any value other than Body, Spolier,
            // Wheel or Paint leaves m_itemType and the icon layout as they were.
            if (partslevel == (int)SOUND_TYPE.Body)
            {
                //파츠바디 일때
                m_itemType = (SOUND_TYPE)partslevel;
                TextureItemIcon.transform.localPosition = m_IconBasePos;
                TextureItemIcon.transform.localScale = m_IconBaseScale;
            }
            else if (partslevel == (int)SOUND_TYPE.Spolier)
            {
                //파츠스포일러 일때
                m_itemType = (SOUND_TYPE)partslevel;
                TextureItemIcon.transform.localPosition = m_IconMinPos;
                TextureItemIcon.transform.localScale = m_IconMinScale;
            }
            else if (partslevel == (int)SOUND_TYPE.Wheel)
            {
                //파츠휠 일때
                m_itemType = (SOUND_TYPE)partslevel;
                TextureItemIcon.transform.localPosition = m_IconMinPos;
                TextureItemIcon.transform.localScale = m_IconMinScale;
            }
            else if(partslevel == (int)SOUND_TYPE.Paint)
            {
                //파츠페인트
                m_itemType = (SOUND_TYPE)partslevel;
                TextureItemIcon.transform.localPosition = m_IconBasePos;
                TextureItemIcon.transform.localScale = m_IconBaseScale;
            }
        }

        // 구매 레벨 제한 표시
        int limit_lv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_ReqLv.ToString());
        // The lock shows only when the required level is positive and above the player's, e.g.
        // required level 10 at player level 7. In that case the level text is greyed to 50/255 on
        // each colour channel.
        if (limit_lv > 0 && limit_lv > ZpGlobals.PlayerM.Level)
        {
            obj_level_limit.SetActive(true);
            txt_upgradeLV.color = new Color(50.0f / 255.0f, 50.0f / 255.0f, 50.0f / 255.0f);
            ZpItemUtil.SetLabelForLevelInfo(ref LabelLevel, limit_lv, string.Empty);
        }
        else
        {
            obj_level_limit.SetActive(false);
            txt_upgradeLV.color = Color.white;
        }

        //파츠 아이콘 표시( 코스튬, 차량파츠)
        string resIcon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(
                             itemID,
                             KEY_ITEMDB.s_Icon.ToString());

        // The icon path is the item type's resource folder followed by the icon name from the DB.
        resPath += resIcon;

        TextureItemIcon.mainTexture = (Texture)ZpGlobals.AssetM.LoadIconTexture(resPath);


        //아이템 클레식 (맵)표시
        int nitemclass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(
                             itemID, KEY_ITEMDB.i_Class.ToString());

        // 임시 처리 - 클래스 0은 일반으로 처리
        if (nitemclass == 0)
        {
            nitemclass = 1;
        }

        if (nitemclass > 0)
        {
            NGUITools.SetActive(SpriteClass.gameObject, true);
            SpriteClass.spriteName = ZpItemUtil.GetItemSpriteClassName(nitemclass);
            SpriteClass.MakePixelPerfect();
        }

        //아이템 업그레이드 레벨 표시(별 갯수)
        if (myRoomItemInfo.PropertyInfoArray.Length > 0)
        {
            SpriteClass.gameObject.SetActive(true);
            int nSpriteClass = myRoomItemInfo.PropertyInfoArray[0].PropertyID;
            SpriteClass.spriteName = ZpItemUtil.GetItemSpriteClassName(nSpriteClass);
            SpriteClass.MakePixelPerfect();
        }

        // The enhance table is looked up by the item's class and upgrade level. The level text is
        // set from the inventory copy only when a row exists.
        tagStatEnhanceInfo enhanceInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)myRoomItemInfo.itemClass, myRoomItemInfo.upgradeLevel);
        if (enhanceInfo != null)
        {
            txt_upgradeLV.text = "LV." + invenItem.upgradeLevel.ToString();
        }

        // 돋보기 버튼 활성/비활성 처리
        SetActiveMagnifierButton(true);

        #region 세팅 아이템 기간제 타입
        // The expiry timer is restarted last, so the mask reflects the item just stored.
        SetPeriodTimer(myRoomItemInfo.bPeriod, myRoomItemInfo.lExpirationDateTick);
        #endregion
    }

    /// <summary>
    /// Shows the mask at once when expirationTick has already passed. Any timer left from the
    /// previous item is stopped and the expiration icon hidden before a new timer starts, so at
    /// most one timer runs per element.
    /// </summary>
    void SetPeriodTimer(bool isPeriodFlag, long expirationTick)
    {
        // 유효 여부 기본 처리
        if (ZpRealTime.NowRealTime().Ticks > expirationTick)
        {
            PeriodMask.SetActive(true);
        }
        else
        {
            PeriodMask.SetActive(false);
        }

        StopCoroutine("CoroutinePeriodTimer");
        NGUITools.SetActive(m_PeriodExpirationIcon, false);

        if (isPeriodFlag == true)
        {
            // The string form of StartCoroutine is used so that the StopCoroutine calls by name
            // can end this timer.
            StartCoroutine("CoroutinePeriodTimer", expirationTick);
        }
    }

    /// <summary>
    /// Polls until expiry is near, then shows the mask and the expiration icon. In dev mode it
    /// checks every second and fires 10 seconds before expiry. Otherwise it checks every 60 seconds
    /// and fires once less than an hour remains; with 3 hours left, that is about 120 checks over 2
    /// hours.
    /// </summary>
    IEnumerator CoroutinePeriodTimer(long expirationTick)
    {
        if (ZpPeriodManager.s_DevMode == true)
        {
            while (ZpRealTime.NowRealTime().AddSeconds(10).Ticks < expirationTick)
            {
                yield return new WaitForSeconds(1.0f);
            }
        }
        else
        {
            while (ZpRealTime.NowRealTime().AddHours(1).Ticks < expirationTick) // 만료 한시간 전
            {
                yield return new WaitForSeconds(60.0f);
            }
        }

        PeriodMask.SetActive(true);
        NGUITools.SetActive(m_PeriodExpirationIcon, true);
    }

    /// <summary>
    /// is_check_decompose is cleared on each press and set by a vehicle decompose request. While it
    /// is true, the checkbox handler reverts its own toggle.
    /// </summary>
    private float press_time = 0.0f;
    private bool is_press_btn = false;
    private bool is_check_decompose = false;
    private void OnPress_Item()
    {
        is_check_decompose = false;

        is_press_btn = true;
    }
    private void OnRelease_Item()
    {
        is_press_btn = false;

        press_time = 0.0f;
    }

    /// <summary>
    /// A vehicle item goes through four refusal checks in order: checked, period item, not
    /// decomposable, and all-in-one set part. Each refusal shows a 3-second message. Only after all
    /// four pass is the UID stored and the confirm dialog opened under the
    /// NET_DECOMPOSE_VEHICLE_ITEM event name.
    /// </summary>
    private void PopDecomposeVehicleItem()
    {
        // 카레이스 분해 버튼은 항상 true 로 처리하도록 PressCheckBox_Element 함수 처리부에서 체크
        if (ZpItemDB.IsVehicleTypeForItemID(value.itemId))
        {
            // 카레이스 분해 버튼을 구분하도록 처리
            is_check_decompose = true;

            // 선택되어 있다면 장착중인 아이템
            if (GetComponent<UICheckbox>().isChecked == true)
            {
                Debug.LogError("Impossible Decompose Item Is Checked Item" );
                ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("EquipItemIsNotDecomposed"), 3.0f);
                return;
            }

            // 기간제
            if (value.bPeriod == true)
            {
                Debug.LogError("Impossible Decompose Item Is Period Item");
                ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("PeriodItemIsNotDecomposed"), 3.0f);
                return;
            }

            // 분해 비대상
            if ((int)ZpItemDB.Instance.GetItemDB(value.itemId, KEY_ITEMDB.i_Decompose.ToString()) == 0)
            {
                Debug.LogError("Impossible Decompose Item Is Not Decompose Item");
                ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("ThisItemIsNotDecomposed"), 3.0f);
                return;
            }

            // 통파츠 분해 비대상
            if (ZpGlobals.s_ScriptCSVDataPool.IfSetItemInfo.IsAllInOneParts((int)ZpItemDB.Instance.GetItemDB(value.itemId, KEY_ITEMDB.i_SetID.ToString())) == true)
            {
                Debug.LogError("Impossible Decompose AllInOneParts Is Not Decompose Item");
                ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("AllInOnePartsItemIsNotDecomposed"), 3.0f);
                return;
            }

            Debug.LogError("DecomposeSelectItemUID : " + value.itemUid);

            {
                //사운드 출력(임시)
                ZpPlaySound play = this.gameObject.GetComponent<ZpPlaySound>();
                // Destroy is 6, so this plays sound index 5.
                play.PlaySoundByIndex((int)SOUND_TYPE.Destroy - 1);
            }
            
            // The UID goes into a static field on ZpGarage_GarageManager, because the dialog call
            // itself is given only the itemId.
            ZpGarage_GarageManager.DecomposeSelectItemUID = value.itemUid;
            ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot(NETEVENT.NET_DECOMPOSE_VEHICLE_ITEM.ToString(), ZpGlobalGUI.MsgBoxTitleIcon.None,
                ZpGlobalText.Instance.GetString("DecomposeVehiclePopupTitle"), value.itemId, ZpGlobalText.Instance.GetString("DecomposeVehiclePopupDesc"), null);
        }
        else
        {
            // A non-vehicle item is refused without setting is_check_decompose.
            ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("AvatarItemIsNotDecomposed"), 3.0f);
        }
    }
}
