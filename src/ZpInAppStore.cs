/*
 * Runs the in-app store popup dialog. Show activates or hides the object; showing it initialises
 * the store manager for the requested store type and broadcasts an enter event. SetStartPosition
 * anchors the popup's arrow to a task-bar icon chosen by store type. Close broadcasts a leave
 * event and drops the task bar's reference to this store while the main menu scene exists.
 */
using UnityEngine;

public class ZpInAppStore : ZpPopupDialogBase
{
    public ZpInAppStore_StoreManager StoreManager;

    void Awake()
    {
        base.Initialize(true);

        // Centres the start position only when a UI object is selected and that object is not
        // inside the task bar.
        if (null != UICamera.selectedObject &&
            null == NGUITools.FindInParents<ZpTaskBar>(UICamera.selectedObject))
        {
            ///< 인앱 UI가 대기실에서 열리면 화살표 시작 위치를 조정함.
            SetIsStartCenterPosition(true, true);
        }
    }

    public void Show(bool isShow, ZpInAppStore_TYPE type)
    {
        NGUITools.SetActive(gameObject, isShow);

        if(isShow)
        {
            Initialize(type);
            ZpEventListener.Broadcast("OnInAppEnter_WaitingRoom");
        }
    }

    void Initialize(ZpInAppStore_TYPE type)
    {
        StoreManager.Initialize(type);
    }

    ///< 선택된 obj로부터 카드팝업의 시작위치(화살표 시작위치) 산출
    public void SetStartPosition(ZpInAppStore_TYPE _type)
    {
        GameObject obj = null;
        switch (_type)
        {
            case ZpInAppStore_TYPE.FLOWER:
                {
                    // Each store type reads the button under a different task-bar widget: FLOWER
                    // uses Energy, GOLD uses Silver and STAR uses Gold. Any other type leaves obj
                    // null.
                    UIButton icon = ZpTaskBar.TaskBar().Energy.GetComponentInChildren<UIButton>();
                    if (icon != null)
                    {
                        obj = icon.gameObject;
                    }
                }
                break;
            case ZpInAppStore_TYPE.GOLD:
                {
                    UIButton icon = ZpTaskBar.TaskBar().Silver.GetComponentInChildren<UIButton>();
                    if (icon != null)
                    {
                        obj = icon.gameObject;
                    }
                }
                break;
            case ZpInAppStore_TYPE.STAR:
                {
                    UIButton icon = ZpTaskBar.TaskBar().Gold.GetComponentInChildren<UIButton>();
                    if (icon != null)
                    {
                        obj = icon.gameObject;
                    }
                }
                break;
        }

        SetStartCenterPosition(GetStartPositionFromSelectedObj(obj));
    }

    protected override void Close()
    {
        ZpEventListener.Broadcast("OnInAppLeave_WaitingRoom");
        base.Close();
        // The task bar's InAppStore reference is cleared only when the scene manager and its main
        // menu scene both exist.
        if (null != ZpGlobals.SceneM &&
            null != ZpGlobals.SceneM.MainMenuScene)
            ZpTaskBar.TaskBar().InAppStore = null;
    }

    public override bool PressButton_Close()
    {
		// Refreshes the task bar before the base close runs.
		ZpTaskBar.TaskBar().TaskBar_RefreshUI(true);
        return base.PressButton_Close();
    }
}
