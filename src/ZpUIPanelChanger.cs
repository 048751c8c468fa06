/*
 * Switches among a set of panel objects when an "OnChangePanel" event arrives through
 * ZpEventListener. The component subscribes in Awake and unsubscribes in OnDestroy. An instance
 * with m_Default set broadcasts its object name as "OnDefaultPanel" in Start, and
 * ExecuteInEditMode makes these run in the editor too.
 */
using UnityEngine;

#region ZpUIPanelChanger
[RequireComponent( typeof( UIPanel ) )]
[ExecuteInEditMode]
[AddComponentMenu( "NGUI Support/UI Panel Changer" )]
public class ZpUIPanelChanger : MonoBehaviour
{
    public bool m_Default;

    public bool m_Manager;

    public GameObject[] m_Panels;

    void Awake()
    {
        ZpEventListener.AddListener("OnChangePanel", this);
    }

    void Start()
    {
        if (m_Default)
        {
            ZpEventListener.Broadcast("OnDefaultPanel", this.gameObject.name);
        }
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener("OnChangePanel", this);
    }

    void OnChangePanel(string newPanelName)
    {
        bool bExist = false;

        // This first pass only checks membership, so a name not in m_Panels leaves every panel as
        // it is.
        foreach(GameObject goPanel in m_Panels )
        {
            if( goPanel.name == newPanelName )
            {
                bExist = true;
                break;
            }
        }

        if( false == bExist )
        {
            return; // 시퀸스 할당 누락을 체크하지 않고 이 처럼 진행시킬 경우 런타임 중에 '사라졌다'라는 허무한 현상이 발생
        }

        // Each panel whose name matches is activated and all others are deactivated, then the name
        // is broadcast as "OnSendCamera".
        foreach ( GameObject goPanel in m_Panels )
        {
            if ( goPanel.name == newPanelName )
            {
                goPanel.SetActive( true );
            }
            else
            {
                goPanel.SetActive( false );
            }
        }

        ZpEventListener.Broadcast( "OnSendCamera", newPanelName );
    }
}
#endregion
