/*
 * One row of a ZpPopupList. SetCondition stores the owning list and condition index and sets the
 * label. A press calls SelectItem, which sends the index and current label text back to the
 * owner's SelectCondition. The owner disables and re-enables the button around its tweens through
 * EnableButton.
 */
using UnityEngine;

public class ZpPopupListItem : MonoBehaviour 
{
	public UIButton m_btnItem;
	public UILabel m_labelCondition;
	
	protected int m_nCurrentCondition;
	protected ZpPopupList m_serchCondition;

	public void SetCondition( ZpPopupList _target , int _nConditionIdx , string _strCondition)
    {
		m_serchCondition	= _target;
		m_nCurrentCondition	= _nConditionIdx;

		ZpUIHelper.AutoUILabelResize(m_labelCondition , _strCondition , true );
	}

	// 눌렀을때 반응하는 부분
	private void PressButtonCondition()
	{
		SelectItem();
	}

	/**
	 * 선택한 아이템 처리부분을 상속받아서 정충
	 */
	public virtual void SelectItem()
	{
		// Needs SetCondition first, since it uses the stored list.
		m_serchCondition.SelectCondition( m_nCurrentCondition , m_labelCondition.text );
	}

	/**
	 * 버튼 상태 설정
	 */
    public void EnableButton(bool _bEnable)
    {
        m_btnItem.isEnabled = _bEnable;
    }
}
