using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;

public struct tagSystemGuideInfo
{
    public eSystemGuideType eGuideType;                              // 시스템가이드 타입 
    public eSystemGuideMenuType eGuideMenuType;                      // 시스템가이드 화면 뿌리는 종류 타입 
    public string strGuideTitle;                                     // 시스템가이드 창에 노출 되는 타이틀 
    public string strButtonDesc;                                     // 시스템가이드 창에 노출되는 문구 
    public string[] arrayImgName;                                    // 로컬에서 넘어온 이미지 파일명 

	// 초기화 하거나, 넣어줄때 유효성 체크를 위한 변수
    public bool bValidValue;

    // 최소 1장 ~ 최대 4장인데, 이미지 네이밍이 마커거나 직접 지정하면 문제가 없을것 같으나 
    // 무교정 같은 이미지 이름이 정해지지 않는 경우는 
    // 몇장의 이미지인지를 팝업창 오픈 시점에 파일 카운팅을 굳이 집어넣어야하나 라는 고민이 있었으며 
    // 어찌되었건 이 함수를 처음 WWW.LoadFromCacheOrDownload(path).images로 가져왔을때 number of image 국가별로 어디서 보더라도 1로만 넘어오기 때문에 
    // CSV에서 이미지 갯수를 읽어서 가지고 있으려고 한다.(따로 읽어들이는 부분을 함수 혹은 로직으로 넣기 싫었음)
    // 이름을 왜 프로퍼티 함수로 썼냐면 Get Set 할때 체크를 끝낼 수 있으니까
    private int nImgNum;
    /// <summary>
    /// Setting the count also sets bValidValue. A count of 0 or more is valid; a negative count
    /// such as -1 marks the row invalid, and RegisterData then drops it.
    /// </summary>
    public int ImgNumber
    {
        get { return this.nImgNum; }
        set 
        {
            this.nImgNum = value;
            this.bValidValue = (0 <= nImgNum) ? true : false;
        }
    }


    public void InitSystemGuidInfo()
    {
        this.eGuideType = eSystemGuideType.END;
        this.eGuideMenuType = eSystemGuideMenuType.END;
        this.bValidValue = false;
    }
    
    // 구조체 자체가 유효한지 체크해야하는 경우.
    public bool IsValidValue()
    {
        // Fails if any field is still unset, including the END markers from InitSystemGuidInfo, a
        // negative count, or an empty image-name array.
        return ( ( false == this.bValidValue) ||
                 ( eSystemGuideType.END == this.eGuideType ) ||
                 ( eSystemGuideMenuType.END == this.eGuideMenuType ) ||
                 ( 0 > this.ImgNumber ) ||
                 ( string.Empty == this.strGuideTitle ) ||
                 ( string.Empty == this.strButtonDesc ) ||
                 ( null == this.arrayImgName ) ||
                 ( 0 == this.arrayImgName.Length ) ) ? false : true;
    }

    /// <summary>
    /// Image arrays are compared by length only, and only when both are non-null; the names
    /// themselves are never compared.
    /// </summary>
    public bool CompareSameValue(tagSystemGuideInfo _CompareInfo)
    {
        if (this.eGuideType != _CompareInfo.eGuideType ||
            this.eGuideMenuType != _CompareInfo.eGuideMenuType ||
            this.strGuideTitle != _CompareInfo.strGuideTitle ||
            this.ImgNumber != _CompareInfo.ImgNumber ||
            this.strButtonDesc != _CompareInfo.strButtonDesc ||
            ((this.arrayImgName != null && _CompareInfo.arrayImgName != null) &&
            (this.arrayImgName.Length != _CompareInfo.arrayImgName.Length)))
        {
            return false;
        }
            
        return true;
    }

	// 비유효 정보일 경우에는 기획 페이지를 보여줌.
    public bool IsUpdatePlanning()
    {
        // True only for a valid entry whose image count is 0, which RegisterData stores as one
        // image name used as written.
        return (this.IsValidValue() && 0 == this.ImgNumber) ? true : false;
    }
}

/// <summary>
/// 시스템가이드 리소스 정보를 관리하는 클래스
/// </summary>
public class ZpCSVSystemGuideInfo : ZpCSVLoadBase<Dictionary<eSystemGuideMenuType, tagSystemGuideInfo>>
{
    private string mResourcePath;

	/// <summary>
	/// 국가 코드에 따른 리소스 폴더 경로를 init 시킨다.
	/// </summary>
    public ZpCSVSystemGuideInfo()
    {
        // If SceneM is not set when this runs, the resource path stays null.
        if (ZpGlobals.SceneM != null)
            this.mResourcePath = "Icon/SystemGuide/" + ZpGlobals.SceneM.m_Country.ToString() + "/";
    }

    public string m_strResourcePath { get { return this.mResourcePath; } }

    /// <summary>
    /// 메뉴 타입으로 인덱싱하여 시스템가이드 타입을 반환
    /// </summary>
    /// <param name="_eGuideMenuType"></param>
    /// <returns></returns>
    public eSystemGuideType GetGuideTypeFromMenuType(eSystemGuideMenuType _eGuideMenuType)
    {
        // Returns END for a menu type with no stored row.
        if (base.app.ContainsKey(_eGuideMenuType))
        {
            return base.app[_eGuideMenuType].eGuideType;
        }
        else
        {
            return eSystemGuideType.END;
        }

    }

    /// <summary>
    /// 시스템 가이드 타입으로 인덱싱하여 시스템가이드 정보 리스트를 반환, 필요한 시점에서는 메뉴 타입으로 인덱싱해서 시스템가이드 리스트를 반환하는 함수를 같이 사용함
    /// </summary>
    /// <param name="_eGuideType"></param>
    /// <returns></returns>
    public List<tagSystemGuideInfo> GetSystemGuideList(eSystemGuideType _eGuideType)
    {
        List<tagSystemGuideInfo> listGuideInfo = new List<tagSystemGuideInfo>();
        
        foreach (tagSystemGuideInfo passData in base.app.Values)
        {
            if (passData.eGuideType == _eGuideType)
                listGuideInfo.Add(passData);
        }
        
        return listGuideInfo;
    }

    /// <summary>
    /// 메뉴 타입을 이용하여 연결되어 있는 전체 시스템가이드 정보를 리스트로 반환한다.
    /// </summary>
    /// <param name="_eGuideMenuType"></param>
    /// <returns></returns>
    public List<tagSystemGuideInfo> GetSystemGuideList(eSystemGuideMenuType _eGuideMenuType)
    {
        // A missing menu type becomes END, so this returns only rows whose guide type failed to
        // parse, usually none.
        return GetSystemGuideList(GetGuideTypeFromMenuType(_eGuideMenuType));
    }

    /// <summary>
    /// 메뉴 타입을 이용해 해당 시스템가이드 정보를 구조체 형태로 반환한다.
    /// </summary>
    /// <param name="_eGuideMenuType"></param>
    /// <returns></returns>
    public tagSystemGuideInfo GetSystemGuideInfo(eSystemGuideMenuType _eGuideMenuType)
    {
        // A missing menu type returns a default struct that never went through InitSystemGuidInfo.
        // Its bValidValue is false, so IsValidValue rejects it.
        if (base.app.ContainsKey(_eGuideMenuType))
            return base.app[_eGuideMenuType];
        else
            return new tagSystemGuideInfo();
    }

	/// <summary>
	/// 전체 시스템가이드 정보 리스트 중에 가장 처음인 정보를 구조체 형태로 반환한다.
	/// </summary>
	/// <param name="_eGuideType"></param>
	/// <returns></returns>
    public tagSystemGuideInfo GetSystemGuideFirstMenuInfo(eSystemGuideType _eGuideType)
    {
        // Returns the first match in the dictionary's enumeration order, or a default struct when
        // none match.
        foreach (tagSystemGuideInfo passData in base.app.Values)
        {
            if (passData.eGuideType == _eGuideType)
                return passData;
        }

        return new tagSystemGuideInfo();
    }

    /// <summary>
    /// 메인메뉴에서 해당 페이지를 보여줄때는 CSV에서 메뉴타입을 가져오기 때문에
    /// 메인 메뉴 타입을 넣어줄 경우 해당되는 CSV 시스템가이드에 정의된 메뉴타입으로 넣어줘야함. 단, 메인메뉴 스트링을 쓰는 경우는 메인메뉴가 바뀜.
    /// </summary>
    /// <param name="_eMenuType"></param>
    /// <returns></returns>
    public eSystemGuideMenuType GetSystemGuideMenuTypeInMainMenuType(ZpMainMenuScene.MENU _eMenuType)
    {
        // The MYROOM cases share the default branch, so any menu not listed maps to CAR_UPGRADE.
        switch (_eMenuType)
        {
            case ZpMainMenuScene.MENU.MYROOM:
            case ZpMainMenuScene.MENU.MYROOM_VEHICLE:
            case ZpMainMenuScene.MENU.MYROOM_AVATAR:
            case ZpMainMenuScene.MENU.MYROOM_DISNEY:
            default:
                return eSystemGuideMenuType.CAR_UPGRADE;
            case ZpMainMenuScene.MENU.STORE:
                return eSystemGuideMenuType.GAME_STORE;
            case ZpMainMenuScene.MENU.GAMEMODE_SELECT:
                return eSystemGuideMenuType.GAME_MODE;
            case ZpMainMenuScene.MENU.CHANNEL_SELECT:
                return eSystemGuideMenuType.GAME_CHANNEL;
        }
    }

    #region LOCAL CSV관련

    protected override void LoadLocal()
    {
        if (base.bLoaded == true)
            return;
        
        //System Guide.csv(Local)
        TextAsset taSystemGuide = ZpLocalResource.GetCSVTextAsset("c_SystemGuide");

        // bLoaded is set inside RegisterData.
        RegisterData("c_SystemGuide", taSystemGuide.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser csvParser = this.LoadFileRowCol(_strFileName, _strData);

        if (null == csvParser)
            return false;

        FileInfo[] arrayFileInfo = null;
        
        base.app = new Dictionary<eSystemGuideMenuType, tagSystemGuideInfo>();

        // System Guide.csv(Local)
        for (int i = 1; i < Info_Row; i++)
        {
            tagSystemGuideInfo guideInfo = new tagSystemGuideInfo();
            guideInfo.InitSystemGuidInfo();

            // The first column is read and dropped.
            csvParser.getInt();
            // 가이드 타입
            try
            {
                // Upper-casing lets the CSV spell the enum name in any case. A name that fails to
                // parse is logged and set to END, yet the row is still stored if its image count
                // is valid.
                guideInfo.eGuideType = ZpUtility.ParsingStringToEnumType<eSystemGuideType>(csvParser.getString().ToUpper());
            }
            catch ( Exception e )
            {
                guideInfo.eGuideType = eSystemGuideType.END;
                Debug.LogError( e.Message );
                Debug.LogError( e.StackTrace );
            }
            //해당 시스템 가이드로 가는 버튼의 타입
            try
            {
                guideInfo.eGuideMenuType = ZpUtility.ParsingStringToEnumType<eSystemGuideMenuType>(csvParser.getString().ToUpper());
            }
            catch (Exception e)
            {
                guideInfo.eGuideMenuType = eSystemGuideMenuType.END;
                Debug.LogError(e.Message);
                Debug.LogError(e.StackTrace);
            }
            guideInfo.strGuideTitle = csvParser.getString();
            guideInfo.ImgNumber = csvParser.getInt();
            //LoadTexture하기 위해 가이드 이미지의이름을 가져옴
            string strGuideImgName = csvParser.getString();

            // Image names are built only for valid rows. A count of 0 keeps the base name as the
            // single entry.
            if (guideInfo.bValidValue)
            {
                if (guideInfo.ImgNumber == 0)
                {
                    guideInfo.arrayImgName = new string[1];
                    guideInfo.arrayImgName[0] = strGuideImgName;
                }
                else
                {
                    guideInfo.arrayImgName = SetGuideImgNameArr(guideInfo.ImgNumber, strGuideImgName, arrayFileInfo, ref guideInfo);

                }
            }

            // The button text column follows the image name column, so the read order must stay
            // this way.
            guideInfo.strButtonDesc = csvParser.getString();

            // Only the first row for a menu type is kept; later rows with the same menu type are
            // dropped without a log.
            if(guideInfo.bValidValue && !base.app.ContainsKey(guideInfo.eGuideMenuType))
            {
                base.app.Add(guideInfo.eGuideMenuType, guideInfo);
            }
        }
        base.bLoaded = true;

        return true;
    }

    /// <summary>
    /// The padding is as many zeros as the count has digits, not a fixed width. Example: base "g"
    /// with count 3 gives g_01, g_02, g_03. With count 12 it gives g_001 to g_009, then g_0010,
    /// g_0011, g_0012.
    /// </summary>
    private string[] SetGuideImgNameArr(int _nImgNum, string _strBaseImgName, FileInfo[] _arrayFileInfo, ref tagSystemGuideInfo _guideInfo)
    {
        // 이미지 숫자의 자릿수
        int nCountStrNum = _nImgNum.ToString().Length;

        StringBuilder sbMakeImgName = new StringBuilder();

        // 이미지 명 배열 생성
        string[] arrayGuideImgName = new string[_nImgNum];
        for (int count = 0; count < _nImgNum; count++)
        {
            sbMakeImgName.Append(_strBaseImgName);
            sbMakeImgName.Append("_");
            for (int num = 0; num < nCountStrNum; num++)
            {
                sbMakeImgName.Append("0");
            }
            sbMakeImgName.Append(count + 1);
            arrayGuideImgName[count] = sbMakeImgName.ToString();
            // Clears the builder so the next name starts empty.
            sbMakeImgName.Remove(0, sbMakeImgName.Length);
        }

        return arrayGuideImgName;
    }
    #endregion
}
