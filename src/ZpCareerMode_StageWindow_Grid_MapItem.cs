using UnityEngine;

/// <summary>
/// Grid item in NGUI MAP
/// </summary>
public class ZpCareerMode_StageWindow_Grid_MapItem : MonoBehaviour
{
    private const string kPathTrackIcon = "Icon/CareerModeTrack/CareerBoss/";

    // reference object
    public UITexture tex_map_image;

    /// <summary>
    /// The track id is looked up in the item DB to get an icon name. A non-string entry makes the
    /// cast throw.
    /// </summary>
    public void Init(int m_nMapID, Vector3 _vScale)
    {
        // set map image by track_id
        string trackId = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_nMapID, KEY_ITEMDB.s_Icon.ToString());
        tex_map_image.mainTexture = ZpGlobals.AssetM.LoadIconTexture(kPathTrackIcon + trackId);
        // These widgets are sized by localScale, so this makes the texture fill one grid cell.
        tex_map_image.transform.localScale = _vScale;
    }
}
