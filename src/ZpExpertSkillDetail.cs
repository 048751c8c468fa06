/*
 * Shows a popup describing one expert skill and the items that grant it, filled from the
 * ExpertSkillInfo passed to Initialize after the component wakes. A static IsActive flag lets only
 * one such popup accept an Initialize call at a time: Initialize sets it and Close clears it. In
 * store and my-room scenes the popup shows only the first part entry. In other scenes it lays out
 * one slot per part in a centred grid, adding a set-bonus label when the skill comes from a set. A
 * guide popup can be opened from it and is closed along with it.
 */
using UnityEngine;

public class ZpExpertSkillDetail : ZpPopupDialogBase
{
    /// <summary>
    /// Shared by all instances, this is true from a successful Initialize until Close, so a second
    /// Initialize call returns without touching the UI.
    /// </summary>
    public static bool IsActive = false;

    const string m_PrefabName = "prefabExpertSkillGuide";

    [HideInInspector]
    public ZpExpertSkillGuide m_ExpertSkillGuide;

    public GameObject PartsList_Lobby;
    public GameObject PartsList_Store;

    public TweenScale m_tweenSkillIcon;

    public UITexture TextureIcon;
    public UILabel LabelSkillName;
    public UILabel LabelSkillNameBG;
    public UILabel LabelSkillDesc;

    public GameObject[] Parts;

    public UITexture[] TexturePartsIcon_L;
    public UILabel[] LabelPartsChance_L;
    public UILabel LabelChanceTotal_L;
    public UILabel LabelSetBonus_L;

    public UITexture TexturePartsIcon_S;
    public UITexture TextureLockIcon_S;
    public UILabel LabelPartsName_S;
    public UILabel LabelPartsChance_S;
    public UILabel LabelChanceTotal_S;

    public UIGrid GridParts;

    public eAffectUseItemType AffectItemType;
    


    void Awake()
    {
        if(IsActive)
            Destroy(this.gameObject);

        base.Initialize(true);

        m_LabelTitle.text = ZpGlobalText.Instance.GetString("ExpertSkillInformation_Title");

        // Every part slot starts hidden, and Initialize turns on only as many slots as there are
        // part entries.
        foreach(GameObject go in Parts)
        {
            NGUITools.SetActive(go, false);
        }

        // The icon tween stays off until ShowEndAction, so it starts only after the popup's own
        // show animation ends.
        m_tweenSkillIcon.enabled = false;
    }

    public void Initialize(ExpertSkillInfo info, ZpMainMenuScene.MENU InScene)
    {
        if (IsActive) return;
        IsActive = true;

        SetCommonData(info);

        // An affect use-item type of 0 means the skill comes from parts, and any other value is
        // treated as a character skill. This choice also sets the title and the type later passed
        // to the guide popup.
        if( info.sAffectInfo.AffectUseItemType == 0 )
        {
            AffectItemType = eAffectUseItemType.PARTS;
            m_LabelTitle.text = ZpGlobalText.Instance.GetString("ExpertSkillInformation_Title");
        }
        else
        {
            AffectItemType = eAffectUseItemType.CHARACTER;
            m_LabelTitle.text = ZpGlobalText.Instance.GetString("Character_ExpertSkillInformation_Title");
        }

        if(InScene == ZpMainMenuScene.MENU.STORE || InScene == ZpMainMenuScene.MENU.STORE_AVATAR || InScene == ZpMainMenuScene.MENU.STORE_VEHICLE ||
           InScene == ZpMainMenuScene.MENU.MYROOM || InScene == ZpMainMenuScene.MENU.MYROOM_AVATAR || InScene == ZpMainMenuScene.MENU.MYROOM_VEHICLE)
        {
            NGUITools.SetActive(PartsList_Store, true);
            NGUITools.SetActive(PartsList_Lobby, false);

            // With an empty part list, the single-part icon, name, chance and lock widgets are
            // left unfilled.
            if (info.partsList.Count > 0)
            {
                int itemID = info.partsList[0].First;
                SetPartsTexture(itemID, info.partsList[0].Second.fValue, info.notify, ref TexturePartsIcon_S, ref LabelPartsChance_S);

                LabelPartsName_S.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());
                LabelChanceTotal_S.text = string.Format(ZpGlobalText.Instance.GetString("Percent2StringT"), LabelSkillName.text, ZpUtility.ConvertToString(info.GetTotalSkillValue()) + info.notify);

                NGUITools.SetActive(TextureLockIcon_S.gameObject, info.isLock);
            }
        }
        else
        {
            NGUITools.SetActive(PartsList_Store, false);
            NGUITools.SetActive(PartsList_Lobby, true);

            // Shifts the grid left by 100 for each part after the first, e.g. 3 parts give -200
            // and 1 part gives 0.
            float fPos = info.partsList.Count > 1 ? -100.0f * (info.partsList.Count - 1) : 0.0f;

            if (info.isSet)
            {
                // Slots are filled only when both the icon and label arrays have room for every
                // part; otherwise none of them are filled.
                if(TexturePartsIcon_L.Length >= info.partsList.Count && LabelPartsChance_L.Length >= info.partsList.Count)
                {
                    for (int i = 0; i < info.partsList.Count; ++i)
                    {
                        NGUITools.SetActive(Parts[i], true);

                        float fChance = 0.0f;
                        if(info.partsList.Count > i)
                            fChance = info.partsList[i].Second.fValue;

                        SetPartsTexture(info.partsList[i].First, fChance, info.notify, ref TexturePartsIcon_L[i], ref LabelPartsChance_L[i]);
                    }
                }

                NGUITools.SetActive(LabelSetBonus_L.gameObject, true);
                LabelSetBonus_L.text = ZpGlobalText.Instance.GetString("SetItem_Title") + " " + ZpGlobalText.Instance.GetString("Bonus_Label") + " " + info.setSkillValue.ToString() + info.notify;

                // The set layout uses narrower 180 cells plus a further 100 shift, e.g. 3 parts
                // end at -300, while the non-set layout keeps 200 cells.
                GridParts.cellWidth = 180.0f;
                fPos -= 100.0f;
            }
            else
            {
                if(TexturePartsIcon_L.Length >= info.partsList.Count && LabelPartsChance_L.Length >= info.partsList.Count)
                {
                    for(int i=0; i < info.partsList.Count; ++i)
                    {
                        NGUITools.SetActive(Parts[i], true);

                        float fChance = 0.0f;
                        if(info.partsList.Count > i)
                            fChance = info.partsList[i].Second.fValue;

                        SetPartsTexture(info.partsList[i].First, fChance, info.notify, ref TexturePartsIcon_L[i], ref LabelPartsChance_L[i]);
                    }
                }

                NGUITools.SetActive(LabelSetBonus_L.gameObject, false);
                GridParts.cellWidth = 200.0f;
            }

            Vector3 vTemp = GridParts.transform.localPosition;
            GridParts.transform.localPosition = new Vector3(fPos, vTemp.y, vTemp.z);
            // Reposition lays out the children again with the new cell width after the grid has
            // moved.
            GridParts.Reposition();
            
            // The total line puts the skill name and GetTotalSkillValue plus the notify suffix
            // into the localized two-argument format.
            LabelChanceTotal_L.text = string.Format(ZpGlobalText.Instance.GetString("Percent2StringT"), LabelSkillName.text, ZpUtility.ConvertToString(info.GetTotalSkillValue()) + info.notify);
        }
    }

    protected override void ShowEndAction()
    {
        m_tweenSkillIcon.enabled = true;
    }

    void Release()
    {
        // Hides every lobby chance label, so slots that SetPartsTexture does not refill show no
        // stale value.
        for (int i = 0; i < LabelPartsChance_L.Length; ++i)
        {
            NGUITools.SetActive(LabelPartsChance_L[i].gameObject, false);
        }
    }

    void SetCommonData(ExpertSkillInfo info)
    {
        // Release runs first so that SetPartsTexture can re-enable only the labels it fills.
        Release();

        SetSKillIcon(info.sAffectInfo.IconName_big, ref TextureIcon);

        LabelSkillName.text = info.sAffectInfo.Name;
        LabelSkillNameBG.text = LabelSkillName.text;
        LabelSkillDesc.text = info.sAffectInfo.Text;
    }

    /// <summary>
    /// Maps the item DB parts type to a slot type: 1 and 6 become 0, 2 becomes 1, 3 becomes 2, and
    /// any other value is returned as read.
    /// </summary>
    int GetPartsType(int partsID)
    {
        int nPartsType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(partsID, KEY_ITEMDB.i_PartsType.ToString());

        switch (nPartsType)
        {
            case 1:
            case 6:
                nPartsType = 0; break;
            case 2:
                nPartsType = 1; break;
            case 3:
                nPartsType = 2; break;
        }

        return nPartsType;
    }

    void SetPartsTexture(int partsID, float value, string strNotify, ref UITexture TextureIcon, ref UILabel LabelChance)
    {
        Debug.LogError("PartsID : " + partsID + "    value : " + value);

        int partsType = GetPartsType(partsID);
        // The icon path is the item's resource folder followed by its icon name from the item DB.
        string path = ZpItemUtil.GetItemResourcePath(partsID) + (string)ZpGlobals.s_ScriptItemDB.GetItemDB(partsID, KEY_ITEMDB.s_Icon.ToString());

        Texture2D texture = ZpGlobals.AssetM.LoadIconTexture(path);
        // The chance label is made visible only when the icon loads, though its text is written
        // either way.
        if (texture)
        {
            TextureIcon.mainTexture = texture;
            NGUITools.SetActive(LabelChance.gameObject, true);
        }

        LabelChance.text = value.ToString() + strNotify;
    }

    void SetSKillIcon(string _strIcon, ref UITexture texture)
    {
        // Expert skill icons are loaded by name from the Icon/ExpertSkill folder, and when loading
        // fails the texture keeps its previous image.
        string AffectIcon = "Icon/ExpertSkill/" + _strIcon;
        Texture2D icon = ZpGlobals.AssetM.LoadIconTexture(AffectIcon);
        if (icon)
            texture.mainTexture = icon;
    }

    void PressButton_OpenGuide()
    {
        // The guide prefab is created only while no guide is held, so later presses while one
        // exists do nothing.
        if(m_ExpertSkillGuide == null)
        {
            m_ExpertSkillGuide = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + m_PrefabName).GetComponent<ZpExpertSkillGuide>();
            m_ExpertSkillGuide.Initialize(AffectItemType);
        }
    }

    public override bool PressButton_Close()
    {
        // Closing this popup also closes an open guide popup first.
        if(m_ExpertSkillGuide)
            m_ExpertSkillGuide.PressButton_Close();

        return base.PressButton_Close();
    }

    protected override void Close()
    {
        // Clearing the flag here lets the next Initialize call go through, and the main menu's
        // reference to this popup is dropped after the base close.
        IsActive = false;

        base.Close();

        if ( ZpGlobals.SceneM != null && ZpGlobals.SceneM.MainMenuScene != null)
        {
            ZpGlobals.SceneM.MainMenuScene.ExpertSkillDetail = null;
        }
    }
}
