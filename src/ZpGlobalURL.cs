/*
 * Holds a single lazily created table that maps URL keys to URL strings read from the first two
 * columns of a CSV text. Initialize loads the bundled asset through LoadLocal, and DataRegister
 * can also be called directly with CSV text. Only the first successful parse is kept, because the
 * flag is raised before its rows are added. GetURL logs an error and returns "Can not find text!"
 * for an unknown key, while HasURL lets callers test first without logging.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ScriptZpGlobalText 역활을 대신한답니다.
/// </summary>
public class ZpGlobalURL
{
	private static ZpGlobalURL instance;
	
	public int		Info_Row;
	public int		Info_Col;
	public string [] strInfo_Col;
	public bool    isregister = false;
	
	//
	public Dictionary<string , string> m_StringMap;

	
	private ZpGlobalURL()
	{
		m_StringMap		= new Dictionary<string , string>();
	}

	/// <summary>
	/// 하나만 생성합니다.
	/// </summary>
	/// <value>The instance.</value>
	public static ZpGlobalURL Instance
	{
		get
		{
			if ( instance == null ) instance = new ZpGlobalURL();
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
	
	/// <summary>
	/// 지역화시 리소스에 스크립트를 읽음니다.
	/// </summary>
	public void LoadLocal()
	{
		TextAsset		LoadData;
		
		//-----[글로벌 URL]--------------------------------------------------------------
		LoadData = ZpLocalResource.GetCSVTextAsset( "c_GlobalURL_Strings" );
		
		DataRegister( LoadData.text );
	}	

	/// <summary>
	/// 지역화된 스크립트를 서버로부터 받았을 경우 등록합니다.
	/// </summary>
	/// <param name="in_LoadData">In_ load data.</param>
	public void DataRegister(string in_LoadData)
	{
		bool			bRet;
		ZpCSVParser		Parser = new ZpCSVParser("c_GlobalURL_Strings");
		
		Parser.readTextString(in_LoadData);
		
		bRet = Parser.getFileRowCol(ref Info_Row , ref Info_Col);
		
		if(!bRet || isregister)
		{
			ZpLog.Normal(ZpLog.E_Category.None,  "register false");
			return;
		}

		// Raised before the rows are read, so even a registration that stops midway blocks every
		// later DataRegister call.
		isregister = true;
		strInfo_Col =new string[Info_Col];
		for(int Col = 0 ; Col < Info_Col ; Col++)
		{
			strInfo_Col[Col] = Parser.getTok(0);					// Column Head name
			Parser.getTok(0);
		}
		//----------------------------------------------------------------
		// data key name and string get
		string		strKey		= string.Empty;
		string		strText		= string.Empty;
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
			
			// Keys must be unique within the file, since Dictionary.Add throws on a repeated key;
			// there is no ContainsKey guard here as there is in ZpGlobalText.
			m_StringMap.Add(strKey , strText);
		}
	}		
	
	public string GetURL(string key)
	{
		if(m_StringMap.ContainsKey(key) == false)
		{
			Debug.LogError("don't find globalText by : "+key);	
		}
		return (m_StringMap !=null && m_StringMap.ContainsKey(key))?
				m_StringMap[key]:
					"Can not find text!";
	}


	public bool HasURL(string key)
	{
		if((m_StringMap !=null && m_StringMap.ContainsKey(key)))
		{
			return true;
		}
		
		return false;
	}
}
