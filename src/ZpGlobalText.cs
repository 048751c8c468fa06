/*
 * Lazily builds one shared table of display strings and one of tooltips, each keyed by the first
 * column of CSV text assets and valued by the second. Creating the instance already loads the
 * static text file. Initialize then loads the localized global text, message and tooltip files
 * once and marks the tables as registered. Every load goes through DataRegister, which keeps the
 * first text seen for a key, so static entries win over localized ones with the same key.
 * GetString and GetTooltip never fail on a missing key; they return "No Text : " followed by the
 * key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpGlobalText
{
	private static ZpGlobalText instance;
	private int		Info_Row;
	private int		Info_Col;
	private string [] strInfo_Col;
	/// <summary>
	/// Set only at the end of LoadLocal. Once true, Initialize skips loading and every later
	/// DataRegister call returns without adding entries.
	/// </summary>
	private bool    isregister = false;
	private Dictionary<string , string> m_StringMap;
	private Dictionary<string , string> m_ToolTipMap;

	private ZpGlobalText() 
	{
		m_StringMap		= new Dictionary<string , string>();
		m_ToolTipMap	= new Dictionary<string , string>();
		// LoadStatic runs before any localized file, which gives its keys priority in m_StringMap.
		LoadStatic();
	}

	/// <summary>
	/// 하나만 생성합니다.
	/// </summary>
	/// <value>The instance.</value>
	public static ZpGlobalText Instance
	{
		get
		{
			if ( instance == null ) instance = new ZpGlobalText();
			return instance;
		}
	}
	
	/// <summary>
	/// 초기화
	/// </summary>
	public void Initialize()
	{
		if(isregister == false)
			LoadLocal();
	}
	
	public void LoadStatic()
	{
		if(isregister == true)
			return;
		
		string Filename = ZpLocalResource.GetCSVPathToLocal() + "c_StaticText_Strings";
		TextAsset StaticData = Resources.Load(Filename) as TextAsset;
		
		DataRegister("c_StaticText_Strings" , StaticData.text , ref m_StringMap);
	}


	/// <summary>
	/// 지역화시 리소스에 스크립트를 읽음니다.
	/// </summary>
	public void LoadLocal()
	{
		TextAsset		LocalData;
	
		//-----[글로벌 텍스트]--------------------------------------------------------------
		LocalData = ZpLocalResource.GetCSVTextAsset( "c_GlobalText_Strings" );
		DataRegister("c_GlobalText_Strings" , LocalData.text , ref m_StringMap);
		//
		LocalData = ZpLocalResource.GetCSVTextAsset( "c_Message_String" );
		DataRegister("c_Message_String"	, LocalData.text , ref m_StringMap);
		//
		LocalData = ZpLocalResource.GetCSVTextAsset( "c_Tooltip_String" );
		DataRegister("c_Tooltip_String"	, LocalData.text , ref m_ToolTipMap);

		isregister = true;
	}

	public void DataRegister(string in_Filename , string in_LoadData , ref Dictionary<string , string> _dicData)
	{
		bool			bRet;

		ZpCSVParser	Parser = new ZpCSVParser(in_Filename);
		Parser.readTextString(in_LoadData);

		bRet = Parser.getFileRowCol(ref Info_Row , ref Info_Col);
		
		// A parse failure or an already completed registration leaves the map untouched.
		if(!bRet || isregister)
		{
			ZpLog.Normal(ZpLog.E_Category.None,  "register false");
			return;
		}
		
		strInfo_Col =new string[Info_Col];
		// Consumes the header row and stores its column names; the extra getTok after each name
		// discards the token that follows it.
		for(int Col = 0 ; Col < Info_Col ; Col++)
		{
			strInfo_Col[Col] = Parser.getTok(0);					// Column Head name
			Parser.getTok(0);
		}
		
		//----------------------------------------------------------------
		// data key name and string get
		string		strKey		= string.Empty;
		string		strText		= string.Empty;
		
		//-----------------------------------------------------------------
		// 지역화된 스트링을 불러옵니다.
		for(int Row=1;Row<Info_Row;Row++)
		{
			//-------------------------
			// 1 column
			strKey			= Parser.getTok(0);
			Parser.getTok(0);
			
			//-------------------------
			// 2 column
			strText			= Parser.getTok(0);
			Parser.getTok(0);

			// Rows start at 1 because row 0 is the header, so Info_Row 3 yields two entries. Only
			// the first two token pairs of each row are read, and a key already present keeps its
			// earlier text.
			if (!_dicData.ContainsKey(strKey))
			{
				_dicData.Add(strKey, strText);
			}
		}
	}	
	
	public string GetString(string key)
	{
		// Returns the stored text, or for example "No Text : Notice" when the key "Notice" was
		// never registered.
		return (m_StringMap!=null && m_StringMap.ContainsKey(key))?
			m_StringMap[key]:
				"No Text : " + key;
	}	
	
	public string GetTooltip(string key)
	{
		return (m_ToolTipMap!=null && m_ToolTipMap.ContainsKey(key))?
			m_ToolTipMap[key]:
				"No Text : " + key;
	}	
}
