/*
 * A dropdown of tracks for the ranking screen. InitPopupTrackList clears old entries and adds one
 * item per track other than the current one. It then stretches the background to fit those items
 * and puts the current track's name in the header. SetConditionItem links each created item back
 * to this list and records it.
 */
using UnityEngine;

public class ZpRanking_PopupListTracks : ZpPopupList
{
	public	ZpUIButton	m_btnTrackList;


	public ZpRanking_PopupListTracks() { }


    public void InitPopupTrackList(int _nConditionNumber, int[] _arrayTrack, string[] _arrayConditionName, string _strListItemPrefab)
    {	
		ReleaseCondition();
	
		if(null == _arrayTrack || _arrayTrack.Length < 1)	return;

		Condition = _nConditionNumber;
		kNameGridItemPrefab = _strListItemPrefab;

		int nRewindCount = 0 , nCurrentIndex = 0;
		// The loop runs over the names array but indexes _arrayTrack with the same i, so
		// _arrayTrack must be at least as long as the names array.
		for(int i = 0; i < _arrayConditionName.Length; i ++)
		{
			if(Condition != _arrayTrack[i])
			{	// 트랙 리스트엔 현재 트랙은 제외
				SetConditionItem(AddConditionItem(nRewindCount), _arrayTrack[i], _arrayConditionName[i]);
				nRewindCount++;
			}

			if(Condition == _arrayTrack[i])
				nCurrentIndex = i;
		}

		Vector3 v3Scale = default_bg_scale;
		// Height is one grid step plus one per item; with 5 tracks including the current one there
		// are 4 items, giving 5 grid steps.
		v3Scale.y = grid_distance + grid_distance * nRewindCount;
		spr_bg.transform.localScale = v3Scale;

		// If the current track is not in the array, nCurrentIndex stays 0 and the first name is
		// shown.
		ZpUIHelper.AutoUILabelResize(txt_current_condition, _arrayConditionName[nCurrentIndex]);
    }


    protected override ZpPopupListItem SetConditionItem(GameObject _item, int _nTrackID, string condition_desc)
    {
        if (_item != null)
        {
			ZpPopupListItem popupListItem = _item.GetComponent < ZpPopupListItem >();
			popupListItem.SetCondition(this, _nTrackID, condition_desc);

            m_popupList.Add(popupListItem);

            return popupListItem;
        }

        return null;
    }
	
	
}
