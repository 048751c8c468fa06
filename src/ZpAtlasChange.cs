/*
 * Swaps localized text atlases under this object for the current country's variant. Awake collects
 * every UISprite in the children, inactive ones included, and Start passes them once to
 * ChangeAtalsForCountry, then drops the array. For each sprite whose atlas name has "TextImage" as
 * its second underscore-separated part, GetCountryPath builds a country-specific resource path.
 * The atlas at that path is loaded through the asset manager, cached in Local_Atlas_List, and
 * assigned to the sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpAtlasChange : MonoBehaviour 
{
	private string kCountryKR = "KR";
	private string kCountryCN = "CN";
	private string kCountryEN = "EN";
	private string kCountryTW = "TW";
	private string kCountryJP = "JP";
	
	private string kAtlasDefaultPathCN = "Local_Atlas/CN/";
	private string kAtlasDefaultPathKR = "Local_Atlas/KR/";
	private string kAtlasDefaultPathEN = "Local_Atlas/EN/";
	private string kAtlasDefaultPathTW = "Local_Atlas/TW/";
	private string kAtlasDefaultPathJP = "Local_Atlas/JP/";
	
	public UISprite[] Local_SpriteList;
	/// <summary>
	/// Loaded atlases keyed by their built resource path, so sprites sharing one atlas cause a
	/// single load.
	/// </summary>
	public Dictionary< string, UIAtlas > Local_Atlas_List = new Dictionary<string, UIAtlas>();
	
	/// <summary>
	/// Only sprites whose GameObject is in this list get MakePixelPerfect after their atlas is
	/// replaced.
	/// </summary>
	public List< GameObject > MakePixelPerpectList = new List<GameObject>();
	
	
	void Awake()
	{
		Local_SpriteList = gameObject.GetComponentsInChildren<UISprite>(true);
	}

	void Start () 
	{
		ZpLog.Normal(ZpLog.E_Category.Local, "Compnents Cildren in UISprite Count : " + Local_SpriteList.Length );
		ChangeAtalsForCountry( Local_SpriteList );
		Local_SpriteList = null;
	}
	
	void ChangeAtalsForCountry( UISprite[] sprite_list )
	{
		foreach( UISprite sprite in sprite_list )
		{
			if( sprite.atlas == null ) continue;
			
			// For example, "Menu_TextImage_CN" splits to {"Menu", "TextImage", "CN"}, and only the
			// first two parts feed the new path.
			string[] atlas_path = sprite.atlas.name.Split('_');
			string changed_path = string.Empty;

			//! 국가 이미지가 입혀져 있는 아틀라스만 교체.. (지금 컨텐츠상, 숫자 이미지가 바뀔일이 있을까?)
			if( atlas_path.Length > 1 && atlas_path[1] == "TextImage" )
			{
				if( ZpGlobals.SceneM != null )
				{
					//! 국가에 따라 아틀라스 값 바꿔주는 부분.
					changed_path = GetCountryPath( ZpGlobals.SceneM.m_Country, atlas_path );
				}
				
				//! Dictionary 에 값이 없을 경우, AssetManager 로 부터 아틀라스 로드.
				if( !Local_Atlas_List.ContainsKey( changed_path ) )
				{
					UIAtlas LoadAtlas = null;
					if( ZpGlobals.AssetM != null )
					{
						LoadAtlas = ZpGlobals.AssetM.LoadAtlas( changed_path );
					}

					// On a failed load the sprite keeps its old atlas and nothing is cached, so
					// the next sprite with the same path tries the load again.
					if( LoadAtlas == null )
					{
						Debug.LogError("Load Fail Atlas Name is : " + changed_path + " " + sprite.ToString() );
						continue;
					}
					else
					{
						Local_Atlas_List.Add( changed_path, ZpGlobals.AssetM.LoadAtlas( changed_path ) );
					}
				}
				
				//! 변경 아틀라스 할당.
				sprite.atlas = Local_Atlas_List[ changed_path ];
				
				//! 픽셀 단위에 맞게.
				if( MakePixelPerpectList.Contains( sprite.gameObject ) )
				{
					sprite.MakePixelPerfect();
				}
			}
		}
	}
	
	/// <summary>
	/// Builds country folder + first two name parts + country suffix; for KR and {"Menu",
	/// "TextImage", ...} this gives "Local_Atlas/KR/Menu_TextImage_KR". A country outside the five
	/// cases returns an empty string.
	/// </summary>
	string GetCountryPath( ZpSceneManager.RMCountry country, string[] ret_atlas_path )
	{
		string str = string.Empty;
		
		switch( country )
		{
			case ZpSceneManager.RMCountry.KR:
				str = kAtlasDefaultPathKR + ret_atlas_path[0] + '_' + ret_atlas_path[1] + '_' + kCountryKR;
				break;
			case ZpSceneManager.RMCountry.CN:
				str = kAtlasDefaultPathCN + ret_atlas_path[0] + '_' + ret_atlas_path[1] + '_' + kCountryCN;
				break;
			case ZpSceneManager.RMCountry.TW:
				str = kAtlasDefaultPathTW + ret_atlas_path[0] + '_' + ret_atlas_path[1] + '_' + kCountryTW;
				break;
			case ZpSceneManager.RMCountry.EN:
				str = kAtlasDefaultPathEN + ret_atlas_path[0] + '_' + ret_atlas_path[1] + '_' + kCountryEN;
				break;
			case ZpSceneManager.RMCountry.JP:
				str = kAtlasDefaultPathJP + ret_atlas_path[0] + '_' + ret_atlas_path[1] + '_' + kCountryJP;
				break;
			default:
				break;
		}
		
		return str;
	}
}
