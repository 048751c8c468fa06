/*
 * Hosts the item upgrade panel and a skill gacha dialog that Awake loads from a prefab. Show opens
 * the screen and resets the panel. Hiding does not deactivate directly: it closes whichever
 * sub-dialog is showing, with "CloseUpgrade" as the callback that deactivates the screen. The
 * "ShowSkillGachaDialog" event swaps between the upgrade panel and the gacha. The gacha's active
 * state follows this object's enable and disable.
 */
using UnityEngine;

/// <summary>
/// 아이템 업그레이드 화면과 스킬 Gacha Dialog를 관리한다.
/// </summary>
public class ZpItemUpgrade : MonoBehaviour 
{
    /// <summary>
    /// Appended to zpPrefabLoadUtil.kPathPopPrefabs to form the load path.
    /// </summary>
    const string kNamePrefabGacha = "PrefabGachaSystem";

    public ZpItemUpgrade_ItemUpgradeManager ItemUpgradeManager;
    public ZpGachaSystem GachaDialog;
    public GameObject Gacha_Parent;

	/// <summary>
	/// GachaDialog is created here because Unity runs Awake before the first OnEnable, which
	/// already uses it.
	/// </summary>
	void Awake ()
    {        
        ZpEventListener.AddListener( "ShowSkillGachaDialog", this );

        GameObject Gacha = zpPrefabLoadUtil.PrefabLoad(Gacha_Parent, zpPrefabLoadUtil.kPathPopPrefabs+kNamePrefabGacha );
        GachaDialog = Gacha.GetComponent<ZpGachaSystem>();
        GachaDialog.transform.localPosition = new Vector3( 800.0f, 0.0f, 0.0f );
    }

    void OnEnable()
    {
        GachaDialog.gameObject.SetActive( true );
    }

    void OnDisable()
    {
        GachaDialog.gameObject.SetActive( false );
    }

    public void Show( bool _bVisible )
    {
        // Repeated calls with the current state do nothing.
        if ( _bVisible == gameObject.activeSelf )
            return;

        ////////////////////////////////////////
        // 화면에 Dialog를 노출하거나 숨긴다.
        if ( _bVisible )
        {
            // Data를 Show 상태로 변경
            NGUITools.SetActive( gameObject, true );
            Initialize();
        }
        else
        {
            // ItemUpgrade가 보여지고 있으면 ItemUpgrade를 닫아준다.
            if ( ItemUpgradeManager.IsShowState() )
            {
                // Returns at once; the screen is deactivated later, when the close calls back
                // CloseUpgrade on this object. If neither sub-dialog is showing, hiding does
                // nothing.
                ItemUpgradeManager.Close( gameObject, "CloseUpgrade" );
                return;
            }

            // Gacha가 보여지고 있으면 Gacha를 닫아준다.
            if ( GachaDialog.IsShowState() )
            {
                GachaDialog.Show( false, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fHideDelay, null, gameObject, "CloseUpgrade" );
                return;
            }
        }
        ////////////////////////////////////////
    }

    /////////////////////////////////////////////////////////////////
    /// <summary>
    /// 현재 메뉴 상태에서 이전 메뉴로 돌아가기가 가능하면 true 아니면 false를 리턴한다.
    /// </summary>
    /// <returns></returns>
    public bool IsPossibleChangeMenu()
    {
        // Only the upgrade panel decides whether going back is allowed.
        if ( ItemUpgradeManager.IsPossibleChangeMenu() )
            return true;

        return false;
    }
    /////////////////////////////////////////////////////////////////

    void Initialize()
    {
        // Item Upgrade Data 초기화 Dialog
        ItemUpgradeManager.InitializeUI( ZpItemUpgrade_ItemUpgradeManager.Slot.NONE );
    }

    void Close()
    {
        ZpEventListener.Broadcast( "ShowItemUpgrade" );
    }

    void CloseUpgrade()
    {
        // Deactivates directly, bypassing Show's checks.
        NGUITools.SetActiveSelf( gameObject, false );

        if ( ZpGlobals.SceneM.MainMenuScene.IsInGarage() )
        {
            ZpEventListener.Broadcast( "RestoreGarageItem" );
        }
    }

    public void ShowSkillGachaDialog( bool _bShow, long item_UID )
    {
        // The collider is activated both when showing and when hiding the gacha.
        ZpGlobals.GlobalGUI.ActiveCollider( true );

        if ( true == _bShow )
        {
            // Listeners receive the gacha dialog for drag rotation before it is shown.
            ZpEventListener.Broadcast( "SetGachaDialogForDragRotation", GachaDialog );

            // The panel closes with CloseUpgradeDialog as its callback, which deactivates it. The
            // hide branch reactivates it and resets it to Slot.NONE.
            ItemUpgradeManager.Close( gameObject, "CloseUpgradeDialog" );
            GachaDialog.Show( _bShow, eGachaType.SKILL_GACHA, item_UID );
        }
        else
        {
            NGUITools.SetActiveSelf( ItemUpgradeManager.gameObject, true );
            ItemUpgradeManager.InitializeUI( ZpItemUpgrade_ItemUpgradeManager.Slot.NONE );
            GachaDialog.Show( _bShow, eGachaType.SKILL_GACHA, 0 );
        }
    }

    void CloseUpgradeDialog()
    {
        NGUITools.SetActiveSelf( ItemUpgradeManager.gameObject, false );
    }
}
