/*
 * Dropdown list of conditions. InitPopupList creates one item prefab per name except the currently
 * selected one, stacked downward by grid_distance, and sizes the background to match. Opening and
 * closing tween grid_parent's y scale between 0 and 1, with item buttons disabled during the
 * tween. When opening ends, ActiveEnd enables them and starts a coroutine that closes the list on
 * a click outside it. A selection updates Condition, reassigns item labels, and broadcasts
 * m_strCallFunction with ConditionType and Condition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpPopupList : MonoBehaviour 
{
	public UISprite spr_bg;
	public GameObject grid_parent;
	public UILabel txt_current_condition;

	protected bool is_open;

	protected int ConditionType;
	protected int Condition;

	protected Vector3 default_bg_scale;
	protected Vector3 default_current_condition_scale;

	public float grid_distance;

	protected List<ZpPopupListItem> m_popupList = new List<ZpPopupListItem>();
	/// <summary>
	/// Every condition index with its name, including the selected one; RefreshPopupList rebuilds
	/// labels from it.
	/// </summary>
	protected Dictionary<int , string> m_dicPopupListData = new Dictionary<int, string>();

	protected string kNameGridItemPrefab;

	private string m_strCallFunction	= string.Empty;
	
	public Vector3 GetDefaultCurrentConditionScale 
	{
		get {return default_current_condition_scale;}
	}
	public string SetCallFunction
	{
		set { m_strCallFunction = value; }
	}
	// Use this for initialization
	protected void Awake () 
	{
		this.ConditionType = 0;
		Condition = 0;
		is_open			= false;
		default_bg_scale = spr_bg.transform.localScale;
		default_current_condition_scale = txt_current_condition.transform.localScale;

		// Y scale 0 keeps the list collapsed until it is opened.
		grid_parent.transform.localScale = new Vector3(1.0f , 0.0f , 1.0f );
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}

	/**
	 * 팝업 리스트 초기화
	 */
	public virtual void InitPopupList( int _nConditionType , int _nConditionNumber , string[] _arrayConditionName , string _strListItemPrefab)
	{
		ReleaseCondition();

		if(_arrayConditionName == null || _arrayConditionName.Length < 1)
		{
			return;
		}

		this.ConditionType = _nConditionType;
		Condition = _nConditionNumber;

		kNameGridItemPrefab = _strListItemPrefab;

		// Condition index 대로 정렬되어 들어온다는 보장이 없다.

		int ListPosition = 0;
		int CurrentListNumber = 0;
		for(int i = 0 ; i < _arrayConditionName.Length ;  i++)
		{
			// The selected condition gets no item, so positions skip it: with 4 names and
			// Condition 1, items for 0, 2, 3 sit at slots 0, 1, 2.
			if(Condition != i)
			{
				SetConditionItem( AddConditionItem( ListPosition ) , i , _arrayConditionName[i]);
				ListPosition++;
			}
			else
			{
				CurrentListNumber = i;
			}
			m_dicPopupListData[i] = _arrayConditionName[i];
		}
		
		Vector3 bg_Scale = default_bg_scale;
		// With 3 items this is grid_distance × 4: one step for the header plus one per item.
		bg_Scale.y = grid_distance + grid_distance * ListPosition;
		spr_bg.transform.localScale = bg_Scale;

		// If Condition matches no index, CurrentListNumber stays 0 and the first name is shown.
		ZpUIHelper.AutoUILabelResize(txt_current_condition , _arrayConditionName[CurrentListNumber] , true );
	}

	protected GameObject AddConditionItem( int idx )
	{
		GameObject objPrefab = zpPrefabLoadUtil.PrefabLoad( grid_parent , zpPrefabLoadUtil.kPathGridContents + kNameGridItemPrefab );

		if(objPrefab != null)
		{
			// Slot 0 is one grid_distance below the header, each following slot one more step
			// down.
			objPrefab.transform.localPosition = new Vector3(0.0f , -grid_distance + (-grid_distance * idx) , 0.0f );
		}

		return objPrefab;
	}

	protected virtual ZpPopupListItem SetConditionItem( GameObject _item , int idx , string condition_desc)
	{
		if(_item != null)
		{
			ZpPopupListItem GridListItem = _item.GetComponent<ZpPopupListItem>();
			GridListItem.SetCondition( this , idx , condition_desc );
			
			m_popupList.Add( GridListItem );
			
			return GridListItem;
		}
		
		return null;
	}

	protected void RefreshPopupList()
	{
		int i = 0;
		foreach( KeyValuePair< int , string > kvp in m_dicPopupListData ) 
		{
			if( kvp.Key != Condition  )
			{
				// Reassigns the existing items in the dictionary's enumeration order, skipping the
				// newly selected key; item count must equal entries minus one.
				m_popupList[i++].SetCondition( this , kvp.Key , kvp.Value);
			}
		}

		if( m_dicPopupListData.ContainsKey(Condition) )
		{
			ZpUIHelper.AutoUILabelResize(txt_current_condition , m_dicPopupListData[Condition] , true );
		}
	}

	protected virtual void ReleaseCondition()
	{
		// The dictionary is cleared only inside this branch, so it is left as is when no items
		// exist.
		if(m_popupList.Count > 0)
		{
			foreach(ZpPopupListItem item in m_popupList)
			{
				Destroy(item.gameObject);
			}

			m_popupList.Clear();
			m_dicPopupListData.Clear();
		}
	}

	protected virtual void PressButton_ShowList()
	{
		is_open = !is_open;

		ActiveList(is_open);
	}

	public virtual void SelectCondition( int idx , string txt_condition )
	{
		is_open = false;
		ActiveList(false);
		
		// Restores the label scale captured in Awake before resizing it to the new text.
		txt_current_condition.transform.localScale = default_current_condition_scale;
		ZpUIHelper.AutoUILabelResize(txt_current_condition , txt_condition , true );
		Condition = idx;
		RefreshPopupList();

		if ( !string.IsNullOrEmpty(m_strCallFunction) )
		{
			ZpEventListener.Broadcast( m_strCallFunction , ConditionType , Condition );
		}
	}
	
	/// <summary>
	/// The immediate form collapses the list without a tween, even when it is already closed.
	/// </summary>
	public virtual void DeActiveList( bool _bImmediately = false )
	{
		if(is_open)
		{
			is_open	= false;
			
			if(!_bImmediately)
			{
				ActiveList(false);
			}
			else
			{
				grid_parent.transform.localScale = new Vector3(1.0f , 0.0f , 1.0f );
			}
		}
		else if(_bImmediately)
		{
			grid_parent.transform.localScale = new Vector3(1.0f , 0.0f , 1.0f );
		}
	}

	/**
	 * 리스트 버튼 상태 설정
	 */
	private void EnablePopupListButton(bool _bEnable)
	{
		for(int i = 0; i < m_popupList.Count; i++)
		{
			m_popupList[i].EnableButton(_bEnable);
		}
	}

	private void ActiveList(bool is_active)
	{
		if(m_popupList.Count < 1)
		{
			return;
		}

		EnablePopupListButton(false);

		if(is_active)
		{
			// ActiveEnd is called by name when the open tween finishes; the close tween has no
			// callback, so buttons stay disabled while closed.
			TweenScale ts = TweenScale.Begin(grid_parent , 0.15f , Vector3.one );
			ts.method			= UITweener.Method.EaseIn;
			ts.eventReceiver	= this.gameObject;
			ts.callWhenFinished	= "ActiveEnd";
		}
		else
		{
			TweenScale ts = TweenScale.Begin(grid_parent , 0.15f , new Vector3(1.0f , 0.0f , 1.0f ) );
			ts.method			= UITweener.Method.EaseOut;
		}

		// Any running outside-click watcher is stopped on every open or close.
		StopTouchObservation();
	}

	private void ActiveEnd()
	{
		EnablePopupListButton(true);
		StartCoroutine("CoroutineTouchObservation");
	}
	
	public int GetCondition()
	{
		return Condition;
	}

	private void StopTouchObservation()
	{
		StopCoroutine("CoroutineTouchObservation");
	}

	IEnumerator CoroutineTouchObservation()
	{
		while(is_open)
		{
			if(Input.GetMouseButtonDown (0))
			{
				// 영역 밖을 터치했다는 의미
				if(NGUITools.FindInParents<ZpPopupList>(UICamera.hoveredObject) != this)
				{
					DeActiveList(false);
					break;
				}
			}

			yield return null;
		}
	}
}
