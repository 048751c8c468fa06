/*
 * On Start, fills each class label with league class names from CSV data. Label i takes entry i+1,
 * so the list's first entry is never shown. Update does nothing.
 */
using UnityEngine;

public class ZpLeagueTier : ZpMessageBox
{

	public UILabel[] m_arrayLabelClass;
	
	private System.Collections.Generic.List<string> m_arrayClass;

	private ZpCSVLeague IfLeague { get { return ZpCSVDataPool.Instance.IfLeague; } }
	
	
	private void NGUI_ObjActive(GameObject obj,bool Is)
	{
		NGUITools.SetActiveSelf(obj,Is);
	}
	
	private void NGUI_LabelResize(UILabel Label,string msg)
	{
		ZpUIHelper.AutoUILabelResize(Label,msg);
	}
	// Use this for initialization
	void Start () 
	{
		m_arrayClass = IfLeague.GetTextIndexDataClass();
		for( int info =0; info < m_arrayLabelClass.Length;info ++)
		{
			NGUI_LabelResize(m_arrayLabelClass[info], m_arrayClass[info+1]);
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
	}


}
