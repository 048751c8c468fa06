/*
 * Shows a warning icon for each player hit by an item attack, except the local player. It receives
 * events from ZpEventListener, which calls them by method name. Start registers the listener and
 * OnDestroy removes it. In career mode it first updates the item-attack conditions, then shows the
 * icons. Each target slot gets one ZpGUIAttackTargetInfo, made from a prefab the first time and
 * kept in m_dicAttackTarget for later attacks. Visible icons take places in a grid recorded in
 * m_showSlotList. When an icon's splash ends, it broadcasts the DISABLE event, and that frees its
 * place.
 */
using UnityEngine;

public class ZpGUIAttackTarget : MonoBehaviour
{
    /// <summary>
    /// In career mode, every item type except THUNDER adds to the general success count. Five types
    /// also add to their own count. PAINT, MAGNETIC_FIELD and any other type add nothing more. The
    /// splash runs in both modes.
    /// </summary>
    public void EVENT_UI_SPLASH_ATTACK_TARGET(System.Collections.Generic.List<int> ListTargetPlayerSlot, BMItemType InType, bool IsUpgraded)
    {
        if (ZpCareerManager.IsCareerModeGame())
        {
            if (InType != BMItemType.THUNDER)
            {
                ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.ITEMATTACK_SUCCESS_COUNT, null, false);
            }
            switch (InType)
            {
                case BMItemType.BANANA:
                    ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.BANANA_ITEMATTACK_SUCCESS_COUNT, null, false);
                    break;

                case BMItemType.HAMMER:
                    ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.HAMMER_ITEMATTACK_SUCCESS_COUNT, null, false);
                    break;

                case BMItemType.ICEBALL:
                    ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.ICEBALL_ITEMATTACK_SUCCESS_COUNT, null, false);
                    break;

                case BMItemType.MISSILE:
                    ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.MISSILE_ITEMATTACK_SUCCESS_COUNT, null, false);
                    break;

                case BMItemType.TURTLE:
                    ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.TURTLE_ITEMATTACK_SUCCESS_COUNT, null, false);
                    break;

                case BMItemType.PAINT:
                    break;

                case BMItemType.MAGNETIC_FIELD:
                    break;

                default:
                    break;
            }
        }
        this.SetTargetSplash(ListTargetPlayerSlot, InType);
    }

    /// <summary>
    /// Removes the slot's entry, which frees its grid place for other targets. It can return after
    /// the first match because GetShowPositionAndSetShowList keeps at most one entry per slot.
    /// </summary>
    private void EVENT_UI_SPLASH_ATTACK_TARGET_DISABLE(int _nSlot)
    {
        for (int i = 0; i < this.m_showSlotList.Count; i++)
        {
            Pair<int, Vector3> pair = this.m_showSlotList[i];
            if (pair.First == _nSlot)
            {
                this.m_showSlotList.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Finds a free grid place for the slot and records it. The search starts at index 0 and skips
    /// the slot's own entry. Whenever another entry holds the current place, it moves to the next
    /// index and scans the list again. The loop stops once the index reaches CountVehicles() - 1,
    /// and that last index is used without being checked. Example: other slots hold places 0 and 1,
    /// and there are four vehicles. The scan moves 0 -&gt; 1 -&gt; 2, finds 2 free, and records it.
    /// </summary>
    private Vector3 GetShowPositionAndSetShowList(int _nSlot)
    {
        Vector3 showPos = Vector3.zero;
        if (this.m_showSlotList != null)
        {
            int index = -1;
            for (int i = 0; i < this.m_showSlotList.Count; i++)
            {
                Pair<int, Vector3> pair = this.m_showSlotList[i];
                if (pair.First == _nSlot)
                {
                    index = i;
                    break;
                }
            }
            showPos = this.GetShowPosition(0);
            int otherVehicleCount = ZpGameGlobals.m_ScriptGM.CountVehicles() - 1;
            int positionIndex = 0;
            while (positionIndex < otherVehicleCount)
            {
                bool taken = false;
                for (int j = 0; j < this.m_showSlotList.Count; j++)
                {
                    if ((showPos == this.m_showSlotList[j].Second) && (index != j))
                    {
                        showPos = this.GetShowPosition(++positionIndex);
                        taken = true;
                        break;
                    }
                }
                if (!taken)
                {
                    break;
                }
            }
            // A new slot is appended, and a slot already listed is updated in place. This keeps a
            // single entry per slot, as EVENT_UI_SPLASH_ATTACK_TARGET_DISABLE expects.
            if (index < 0)
            {
                this.m_showSlotList.Add(new Pair<int, Vector3>(_nSlot, showPos));
            }
            else
            {
                this.m_showSlotList[index].Second = showPos;
            }
        }
        return showPos;
    }

    /// <summary>
    /// Rows hold four places each. Columns step 100 to the left, starting from -m_fMoveDistance,
    /// and rows step 160 down. Example: index 5 gives column 1 and row 1, so the place is
    /// (-m_fMoveDistance - 100, -160, 0).
    /// </summary>
    private Vector3 GetShowPosition(int _nIndex)
    {
        int column = _nIndex % m_constMaxHorizontalCount;
        int row = _nIndex / m_constMaxHorizontalCount;
        return new Vector3(-this.m_fMoveDistance - (column * m_constTargetPosXGap), -row * m_constTargetPosYGap, 0f);
    }

    private void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    /// <summary>
    /// Does nothing for an empty list. The icon name comes from casting InType to an index into
    /// m_ArrayRaceItemIcon, so the enum values must match that array's order.
    /// </summary>
    private void SetTargetSplash(System.Collections.Generic.List<int> ListTargetPlayerSlot, BMItemType InType)
    {
        if (ListTargetPlayerSlot.Count > 0)
        {
            string name = this.m_ArrayRaceItemIcon[(int)InType];
            int localSlot = ZpGameGlobals.GetVehicleLOCAL().m_PlayerSlot;
            for (int i = 0; i < ListTargetPlayerSlot.Count; i++)
            {
                ZpGUIAttackTargetInfo targetInfo;
                int targetSlot = ListTargetPlayerSlot[i];
                // The local player is skipped, so an attack that lists only the local slot shows
                // nothing.
                if (targetSlot != localSlot)
                {
                    if (!this.m_dicAttackTarget.ContainsKey(targetSlot))
                    {
                        GameObject targetObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabGUIAttackTarget");
                        // If the prefab or its component is missing, the method returns at once,
                        // and the remaining targets in the list are not shown either.
                        if (targetObject == null)
                        {
                            return;
                        }
                        targetInfo = targetObject.GetComponent<ZpGUIAttackTargetInfo>();
                        if (targetInfo == null)
                        {
                            return;
                        }
                        targetInfo.SetPlayerPhoto(targetSlot);
                        targetInfo.transform.localEulerAngles = Vector3.zero;
                        targetInfo.transform.localScale = Vector3.one;
                        // Cached by slot, so a later attack on the same player reuses this icon
                        // and its photo.
                        this.m_dicAttackTarget.Add(targetSlot, targetInfo);
                    }
                    else
                    {
                        targetInfo = this.m_dicAttackTarget[targetSlot];
                    }
                    // The place and icon name must be set before SplashAnimation, because its
                    // coroutine reads them when it starts.
                    Vector3 showPos = this.GetShowPositionAndSetShowList(targetSlot);
                    targetInfo.SetShowPos(showPos);
                    targetInfo.SetIconName(name);
                    targetInfo.SplashAnimation();
                }
            }
        }
    }

    private void Start()
    {
        ZpEventListener.AddListener("EVENT_UI_SPLASH_ATTACK_TARGET", this);
        ZpEventListener.AddListener("EVENT_UI_SPLASH_ATTACK_TARGET_DISABLE", this);
        ZpEventListener.AddListener("EVENT_UI_DEFENCE_SUCCESS", this);
        // The first column sits 40% of the screen width to the left; on a 1280-pixel screen that
        // is 512. This must be set before any splash, or column 0 starts at x = 0.
        this.m_fMoveDistance = ((float)Screen.width) * 0.4f;
    }

    /// <summary>
    /// Indexed by (int)BMItemType in SetTargetSplash.
    /// </summary>
    private string[] m_ArrayRaceItemIcon = new string[] { "nitro_level01", "misile_01", "hammer_01", "iceball_01", "turtle_01", "guard_01", "banna_01", "warp_01", "thunderbolt_01", "Paint_01", "Dragon", "god_shield_01", "MiniShield_01", "MagneticField_01" };
    private System.Collections.Generic.Dictionary<int, ZpGUIAttackTargetInfo> m_dicAttackTarget = new System.Collections.Generic.Dictionary<int, ZpGUIAttackTargetInfo>();
    /// <summary>
    /// Holds one (slot, place) pair per icon on screen. Entries are added in
    /// GetShowPositionAndSetShowList and removed on the DISABLE event.
    /// </summary>
    private System.Collections.Generic.List<Pair<int, Vector3>> m_showSlotList = new System.Collections.Generic.List<Pair<int, Vector3>>();
    private const string m_constTargetPrefabName = "prefabGUIAttackTarget";

    private const float m_constTargetPosXGap = 100f;

    private const float m_constTargetPosYGap = 160f;

    private const int m_constMaxHorizontalCount = 4;

    private float m_fMoveDistance;

    private void EVENT_UI_DEFENCE_SUCCESS(int InPlayerSlot)
    {
    }
}
