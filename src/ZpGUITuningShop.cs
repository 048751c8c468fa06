/*
 * Drives the tuning-shop screen inside the main menu. Show(true) activates it and slides the paint
 * info panel in from its hidden position, and after a 0.4 second coroutine delay it initializes
 * the shop and switches to the tuning sound. Show(false) hides the shop or its open gacha dialog,
 * the task bar and the info panel, and the info panel's hide callback names Hide, which restores
 * the task bar, inventory values and vehicle body and then fades the scene. Awake registers named
 * events that reach the handlers below. ChangeVehiclePaint previews a paint on the avatar, or
 * restores the original paint when it receives CHECKED_ITTEM_ID_NULL.
 */
using System.Collections;

using UnityEngine;

using AldaRo;


public class ZpGUITuningShop : ZpMenuBase
{
	#region PublicData
	#endregion

	#region PrivateData
	private int selectedItemSN = CHECKED_ITTEM_ID_NULL;
	#endregion


	#region public variable
	public ZpTuningShop m_TuningShopM;
	public ZpTuningShop_PaintItemInfo m_PaintItemInfo;
	#endregion


	#region Delegate & Handler
	#endregion


	#region Unity
    /// <summary>
    /// Sentinel item number meaning no paint is selected; the paint category and ZpTuningShop
    /// compare against it and broadcast it to clear a selection.
    /// </summary>
    public static readonly int CHECKED_ITTEM_ID_NULL = -1;
	/// <summary>
	/// Toggles the gacha dialog together with this menu; the null check covers a dialog that has
	/// not been assigned yet.
	/// </summary>
	void OnEnable()
	{
        if (m_TuningShopM.GachaDialog != null)
        {
            m_TuningShopM.GachaDialog.gameObject.SetActive(true);
        }
	}

	void OnDisable()
	{
        if (m_TuningShopM.GachaDialog != null)
        {
            m_TuningShopM.GachaDialog.gameObject.SetActive(false);
        }
	}
	
	new void Awake()
	{
		base.Awake();
		
		// Each event name matches a method of this class that receives it, so renaming either side
		// silences that event.
		ZpEventListener.AddListener("OnTuningShopButtonState", this);
		ZpEventListener.AddListener("GoLobbyFromTuningShop", this);
		ZpEventListener.AddListener("SetTuningShopGoLobbyButtonEvent", this);
        ZpEventListener.AddListener("ChangeVehiclePaint", this);

        // MainMenuScene is read by Show, Hide and HideMenuForEnterScene, so they depend on Awake
        // having run.
        MainMenuScene = ZpGlobals.SceneM.MainMenuScene.gameObject.GetComponent<ZpMainMenuScene>();
	}
	
	void OnDestroy()
	{
        ZpEventListener.RemoveListener(this);
	}
	#endregion

	/// <summary>
	/// Started by its string name from Show(true), so renaming it breaks that call; Initialize and
	/// the sound switch run only after the 0.4 second wait.
	/// </summary>
	IEnumerator ChangeMenu()
	{
		yield return new WaitForSeconds(0.4f);
		
		Initialize();
		
		ZpSoundControlManager.StopCurrentSound();
		ZpSoundControlManager.PlaySound(false, "JoinTunning");
		ZpSoundControlManager.SetCurrentPlaySound();
	}

	public void Show(bool _bVisible)
	{
		// Repeated calls with the current active state return here and do not restart the
		// animations.
		if (_bVisible == ZpUtility.GetActive(gameObject))
		{
			return;
		}
		
		float fDuration = MainMenuScene.m_fDuration;
		
		if (true == _bVisible)
		{
			NGUITools.SetActive(gameObject, _bVisible);
			
            // Snapping the info panel to m_HidePos makes its show animation start from the hidden
            // spot.
            m_PaintItemInfo.transform.localPosition = m_PaintItemInfo.m_HidePos;
			
			float fNextQTime = MainMenuScene.m_fShowDelay;
			
			m_TuningShopM.Show(_bVisible);
			
            m_PaintItemInfo.Show(_bVisible, fDuration, fNextQTime, null, null, null);
			
			StartCoroutine("ChangeMenu");
		}
		else
		{
			float fNextQTime = MainMenuScene.m_fHideDelay;

			// The info panel is made active before hiding because its hide animation carries the
			// Hide callback; an open gacha dialog is closed in place of the paint category.
			NGUITools.SetActiveSelf(m_PaintItemInfo.gameObject, true);
			
			if (ZpUtility.GetActive(m_TuningShopM.GachaDialog.gameObject))
			{
				m_TuningShopM.GachaDialog.Show(_bVisible, eGachaType.PAINT_NORMAL_GACHA, 0);
			}
			else
			{
				m_TuningShopM.Show(_bVisible);
			}
			
			ZpTaskBar.TaskBar().Show(_bVisible, fDuration, fNextQTime, null, null, null);
			
            // Passes this GameObject and the name "Hide" as the completion target, which is how
            // Hide is reached after the slide-out.
            m_PaintItemInfo.Show(_bVisible, fDuration, fNextQTime, m_PaintItemInfo.gameObject, gameObject, "Hide");
		}
	}
	
	/// <summary>
	/// Restores the task bar for the current menu state, deactivates and clears the shop, resets
	/// current inventory values to the originals, restores the vehicle body on the avatar and fades
	/// the scene.
	/// </summary>
	void Hide()
	{
		ZpTaskBar.TaskBar().SetReplacingForMenuType(MainMenuScene.menuState);
		ZpTaskBar.TaskBar().Show(true, MainMenuScene.m_fDuration, MainMenuScene.m_fHideDelay, null, null, null);
		
		ZpTaskBar.TaskBar().SetButtonEnable(true);
		
		NGUITools.SetActive(gameObject, false);
		
		Clear();

        ZpGlobals.s_ScriptInventoryM.UpdateCurrentItemValueByOriginalItemValue(ZpInventory.UpdateType.ALL);
        ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, true);
		
		MainMenuScene.FadeOut(MainMenuScene.m_fFadeOutDelay, MainMenuScene.m_fFadeDuration);
	}
	
    /// <summary>
    /// Repeats the Show(false) hide sequence with the caller's duration and no Hide callback, then
    /// fades the global GUI when it exists.
    /// </summary>
    protected override void HideMenuForEnterScene(float _fDuration)
    {
        float fNextQTime = MainMenuScene.m_fHideDelay;

        NGUITools.SetActiveSelf(m_PaintItemInfo.gameObject, true);

        if (ZpUtility.GetActive(m_TuningShopM.GachaDialog.gameObject))
        {
            m_TuningShopM.GachaDialog.Show(false, eGachaType.NONE , 0);
        }
        else
        {
            m_TuningShopM.Show(false);
        }

        ZpTaskBar.TaskBar().Show(false, _fDuration, fNextQTime, null, null, null);

        m_PaintItemInfo.Show(false, _fDuration, fNextQTime, m_PaintItemInfo.gameObject, null, null);

        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.FadeOut(_fDuration);
        }
    }   

	public void TaskUI_Refresh()
	{
		ZpTaskBar.TaskBar().TaskBar_RefreshUI(false);
	}
	
	void Initialize()
	{
		ZpTaskBar.TaskBar().TaskBar_RefreshUI(false);

		MainMenuScene.LoadExpertSkillInfo(m_PaintItemInfo.gameObject);
		m_TuningShopM.Initialize();
		
		// Turns off the global collider that ShowPaintGachaDialog turns on.
		ZpGlobals.GlobalGUI.ActiveCollider(false);
        ZpSingleton<ZpAvatar>.instance.SetVehicleModelViewTarget();
	}
	
	void Clear()
	{
		m_TuningShopM.Clear();
	}
	
	#region Event Receiver
	void OnTuningShopButtonState(bool isEnable)
	{
		ZpTaskBar.TaskBar().SetButtonEnable(isEnable);
	}
	
    void ChangeVehiclePaint(int itemSN)
    {
		// With the sentinel, the camera returns to the no-info view and the avatar gets the
		// original paint from the inventory, or the default paint part when no original paint is
		// found.
		if (CHECKED_ITTEM_ID_NULL == itemSN)
		{
            ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_HideInfo);

            KMUserItem userItem;
            if (ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.PAINT, out userItem))
            {
                ZpSingleton<ZpAvatar>.instance.OnChangePaint(userItem.itemId, true, false);
            }
            else
            {
                ZpSingleton<ZpAvatar>.instance.OnChangePaint(ZpInventory.Instance.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.PAINT), true, false);
            }

            StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
 
			return;
		}
		
		tagShopItemInfo item;
		// An item number missing from the shop item table is ignored, leaving paint and camera
		// unchanged.
		if (false == ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(itemSN, out item))
		{
			return;
		}
        ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo);
        ZpSingleton<ZpAvatar>.instance.OnChangePaint(item.ItemID, true, false);

        StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
    }
    #endregion

	#region Button Event
	private void PressButton_GoGarage()
	{
		ChangeMenuButton(ZpMainMenuScene.MENU.MYROOM_VEHICLE);
	}
	
	private void PressButton_GoStore()
	{
        ChangeMenuButton(ZpMainMenuScene.MENU.STORE_VEHICLE);
	}

    private void ChangeMenuButton(ZpMainMenuScene.MENU _Menu)
    {
        MainMenuScene.SetMenuState(_Menu);
    }
    
    /// <summary>
    /// Disables task bar buttons before switching to the lobby, then broadcasts RestoreOriginal to
    /// its listeners.
    /// </summary>
    void GoLobbyFromTuningShop()
    {
        ZpTaskBar.TaskBar().SetButtonEnable(false);
        ChangeMenuButton(ZpMainMenuScene.MENU.LOBBY);
        ZpEventListener.Broadcast("RestoreOriginal");
    }

	void SetTuningShopGoLobbyButtonEvent()
	{
        ZpTaskBar.TaskBar().SetCloseButtonEvent(gameObject, "GoLobbyFromTuningShop");
	}
	#endregion
}
