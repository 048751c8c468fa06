using UnityEngine;

/// <summary>
/// GG map scene script
/// </summary>
public class ZpCareerMode_StageWindow_GranFrixMap : MonoBehaviour
{
    /// <summary>
    /// Also the number of cells that fill the visible clip width. Up to this many tracks fit
    /// without scrolling, so dragging is turned off for them.
    /// </summary>
    private const int m_nMinTrackCount = 3; // 3개 이하의 트랙이면 일반맵으로 띄운다
    private const string m_strNamePrefabGridItem = "PrefabGridGranFrixModeMap";

    public UIDraggablePanel m_dragPanel;
    public UIGrid m_grid;

    #region public Method
    /// <summary>
    /// GG map window init
    /// </summary>
    /// <param name="m_arrayTrackID">just using track id(kn_SMAP_CARREER:id). sample -> result.track_id</param>
    public void Init(int[] _arrayTrackID)
    {
        // mode init
        ResetPositionPanel();
        // Clears items left from an earlier Init so the grid holds only this call's tracks.
        DestroyChild();

        // Each cell is one third of the clip width and the clip height less 20. For example, a
        // 900x400 clip gives 300x380 cells.
        Vector3 vGridScale = new Vector3(m_dragPanel.panel.clipRange.z / m_nMinTrackCount, m_dragPanel.panel.clipRange.w - 20f, 1f);
        // add grid item
        for (int i = 0; i < _arrayTrackID.Length; ++i)
        {
            AddGridItem(_arrayTrackID[i], vGridScale);
        }
        // Cell width must match the item width so the items tile edge to edge.
        m_grid.cellWidth = vGridScale.x;
        m_grid.Reposition();

        // drag panel control
        if (_arrayTrackID.Length <= m_nMinTrackCount)
            m_dragPanel.enabled = false;
        else
            m_dragPanel.enabled = true;
    }
    #endregion

    #region private method
    /// <summary>
    /// add one grid item
    /// </summary>
    /// <param name="_nTrackID">kn_SMAP_CARREER:id</param>
    /// <param name="_vScale"></param>
    private void AddGridItem(int _nTrackID, Vector3 _vScale)
    {
        // The item is parented under the grid so that Reposition lays it out.
        GameObject obj = zpPrefabLoadUtil.PrefabLoad(m_grid.gameObject, zpPrefabLoadUtil.kPathGridContents + m_strNamePrefabGridItem);
        ZpCareerMode_StageWindow_Grid_MapItem script = obj.GetComponent<ZpCareerMode_StageWindow_Grid_MapItem>();
        if (script != null)
        {
            script.Init(_nTrackID, _vScale);
        }
        // The collider is added even when the item script is missing, so every cell can take
        // input.
        NGUITools.AddWidgetCollider(obj, false);
    }
    /// <summary>
    /// reset position panel local position
    /// </summary>
    private void ResetPositionPanel()
    {
        // Dragging moves the panel transform and shifts the clip offset. Both are zeroed so a
        // reopened window starts at the first item.
        m_dragPanel.transform.localPosition = Vector3.zero;
        Vector4 clipRange = m_dragPanel.panel.clipRange;
        clipRange.x = 0.0f;
        clipRange.y = 0.0f;
        m_dragPanel.panel.clipRange = clipRange;
    }
    /// <summary>
    /// destroy map grid item obj
    /// </summary>
    private void DestroyChild()
    {
        for (int i = m_grid.transform.childCount - 1; i >= 0; --i)
        {
            Transform childTrans = m_grid.transform.GetChild(i);
            childTrans.parent = null;
            Destroy(childTrans.gameObject);
        }
    }
    #endregion
}
