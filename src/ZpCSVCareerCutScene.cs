/*
 * Loads the career cut-scene table into app, a map from episode stage to cut-scene type to an
 * ordered list of cut scenes, and answers queries on that map. RegisterData walks the rows in
 * order and merges consecutive rows on the same side into one cut scene whose dialogue list grows.
 * It closes a cut scene, a type list or a stage map whenever the side, type or stage changes. The
 * query methods read app with no null check, so RegisterData must have run first, and the
 * Is...Show checks only look at the first cut scene of the type list they test.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpCSVCareerCutScene : ZpCSVLoadBase<Dictionary<int, Dictionary<eCareerCutSceneType, List<tagCareerCutScene>>>>                 // Career Cut Scene - eCareerCutSceneType
{
    #region PUBLIC_FUNC
    /// <summary>
    /// Returns null, not an empty map, when the stage has no rows, so callers must null-check the
    /// result.
    /// </summary>
    private Dictionary<eCareerCutSceneType, List<tagCareerCutScene>> GetCareerCutSceneDataList( int _nEpisodStage )
    {
        Dictionary<eCareerCutSceneType, List<tagCareerCutScene>> data=null;

        if (app.TryGetValue(_nEpisodStage, out data))
        {
            return data;
        }

        return null;
    }

    /// <summary>
    /// Looks up in two levels and returns null when either the stage or the type (NORMAL by
    /// default) is missing. The list returned is the stored one, so changing it changes the table.
    /// </summary>
    public List<tagCareerCutScene> GetCareerCutSceneData(int _nEpisodStage, eCareerCutSceneType _eType = eCareerCutSceneType.NORMAL)
    {
        List<tagCareerCutScene> data=null;

        Dictionary<eCareerCutSceneType, List<tagCareerCutScene>> info = GetCareerCutSceneDataList( _nEpisodStage );

        if (info != null && info.TryGetValue(_eType, out data))
        {
            return data;
        }

        return null;
    }


    /// <summary>
    /// True when the stage has any rows at all, whatever their types.
    /// </summary>
    public bool IsExistCutScene(int _nEpisodStage)
    {
        if( app.ContainsKey( _nEpisodStage ) )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike the one-argument overload, this also needs the given type to be present for the
    /// stage.
    /// </summary>
    public bool IsExistCutScene(int _nEpisodStage, eCareerCutSceneType _eType)
    {
        Dictionary<eCareerCutSceneType, List<tagCareerCutScene>> info = GetCareerCutSceneDataList( _nEpisodStage );

        if (info != null && info.ContainsKey( _eType ) )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the first cut scene of the NORMAL list decides the result; later cut scenes with other
    /// show types are ignored.
    /// </summary>
    public bool IsSelectStageShow( int _nEpisodStage )
    {
        if( IsExistCutScene(_nEpisodStage) )
        {
            List<tagCareerCutScene> data = GetCareerCutSceneData( _nEpisodStage, eCareerCutSceneType.NORMAL );

            if( data != null && data.Count > 0 )
            {
                if( data[0].eShowType == eCareerCutSceneShowType.SELECT_STAGE )
                {
                    return true ;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same test as IsSelectStageShow, but for ENTER_STAGE.
    /// </summary>
    public bool IsEnterStageShow(int _nEpisodStage)
    {
        if (IsExistCutScene(_nEpisodStage))
        {
            List<tagCareerCutScene> data = GetCareerCutSceneData(_nEpisodStage, eCareerCutSceneType.NORMAL);

            if (data != null && data.Count > 0)
            {
                if (data[0].eShowType == eCareerCutSceneShowType.ENTER_STAGE)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Checks the first cut scene of the PLAYER_LOSE list, then the first of the PLAYER_WIN list;
    /// either one being PLAY_RESULT is enough.
    /// </summary>
    public bool IsPlayResultShow( int _nEpisodStage )
    {

        if (IsExistCutScene(_nEpisodStage))
        {
            List<tagCareerCutScene> data = GetCareerCutSceneData(_nEpisodStage, eCareerCutSceneType.PLAYER_LOSE);

            if (data != null && data.Count > 0)
            {
                if (data[0].eShowType == eCareerCutSceneShowType.PLAY_RESULT)
                {
                    return true;
                }
            }

            data = GetCareerCutSceneData(_nEpisodStage, eCareerCutSceneType.PLAYER_WIN);

            if (data != null && data.Count > 0)
            {
                if (data[0].eShowType == eCareerCutSceneShowType.PLAY_RESULT)
                {
                    return true;
                }
            }
        }
  
        return false;
    }

    /// <summary>
    /// Skips parsing when the table is already loaded; otherwise it reads the bundled text asset
    /// and hands its text to RegisterData.
    /// </summary>
    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("c_CareerCutScene");
        RegisterData("c_CareerCutScene", csv.text);
    }
    #endregion

    #region PRIVATE_INTERNAL_FUNC
    
    /// <summary>
    /// Rows must be grouped by stage and, inside a stage, by type. A stage or type that shows up
    /// again later hits Dictionary.Add with an existing key and throws.
    /// </summary>
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        // app is replaced before the row check, so even a table with no rows leaves an empty map
        // rather than null.
        app = new Dictionary<int, Dictionary<eCareerCutSceneType, List<tagCareerCutScene>>>();

        // With no data rows the method returns true here, before isLoaded is set.
        if( Info_Row == 1 )
        {
            // 여기로 들어올시 only지문
            return true;
        }

        // The prev_ values hold the keys of the row before; a change in any of them is what closes
        // a group.
        eCareerCutSceneType prev_Type                           = eCareerCutSceneType.END;
        eCareerCutSceneType new_TYpe                            = eCareerCutSceneType.END;

        int prev_Epsod                                          = 0;
        int new_Epsod                                           = 0;

        int prev_Left_Right                                     = -1;                   // 왼쪽, 오른쪽 체크용. 컷신 총 3개 후 왼쪽, 오른쪽 중복해서 들어갈수가 있어서.
        bool bRight                                             = false;
        string dialog                                           = string.Empty;

        Dictionary<eCareerCutSceneType, List<tagCareerCutScene>> data_type = new Dictionary<eCareerCutSceneType, List<tagCareerCutScene>>();       // TYPE CONTAINER
        List<tagCareerCutScene> listCareerCutScene = new List<tagCareerCutScene>();                                                                 // SCENE CONTAINER

        tagCareerCutScene cutScene;

        // cutScene is the scene being built; it collects one dialogue line per row until the side
        // changes.
        cutScene = new tagCareerCutScene();
        cutScene.Init();

        // The loop runs one pass past the last data row (i == Info_Row), and that closing pass
        // flushes whatever group is still open.
        for (int i = 1; i <= Info_Row; i++ )
        {
            if( i < Info_Row )
            {
                new_Epsod = parser.getInt();                            //  파싱은 앞에 다음 데이터와 비교를 위한 요소..
                new_TYpe = (eCareerCutSceneType)parser.getInt();             
                bRight = parser.getInt() == 0 ? false : true;
            }
            else                                                        // while end check
            {
                // The closing pass sets stage 0 and type END so that both the type and stage
                // checks fire for the last group; this only works if the last real row is not
                // stage 0 or type END. bRight keeps the last row's value, so the side check does
                // not fire.
                new_Epsod = 0;
                new_TYpe = eCareerCutSceneType.END;
            }


            int iLeftRight = ConversionLeftRightToInt( bRight );       // int type 一 小 형태로 변경.

            // Trace with rows (1,NORMAL,left,a), (1,NORMAL,left,b), (1,NORMAL,right,c),
            // (2,NORMAL,left,d). Row b joins a, and row c changes side, so [a,b] is pushed. Row d
            // changes side and stage, so it pushes [c] and stores stage 1 as NORMAL=[[a,b],[c]].
            // The closing pass pushes [d] and stores stage 2 as NORMAL=[[d]].
            if ( i > 1 )                                                // 첫 줄이 아닐 때.
            {
                // A side change ends the current cut scene; the new one starts empty, and this
                // row's data goes into it below.
                if( iLeftRight != prev_Left_Right )
                {
                    listCareerCutScene.Add(cutScene);
                    cutScene = new tagCareerCutScene();
                    cutScene.Init();
                }

                if ( new_TYpe != prev_Type)
                {
                    // Pushes only when the side did not change, because a side change already
                    // pushed the cut scene above, so it is not added twice.
                    if( iLeftRight == prev_Left_Right )
                    {
                        listCareerCutScene.Add(cutScene);
                        cutScene = new tagCareerCutScene();
                        cutScene.Init();
                    }

                    // The finished list is stored under the previous type, which is the type it
                    // was built for.
                    data_type.Add( prev_Type , listCareerCutScene );
                    listCareerCutScene = new List<tagCareerCutScene>();
                }

                // A stage change closes everything. If the type stayed the same, the type list is
                // still open and is closed here first, and the cut scene is pushed only if the
                // side check above did not already push it.
                if (new_Epsod != prev_Epsod)
                {
                    // 다음TYPE이 새로운 SCENE
                    if( new_TYpe == prev_Type )
                    {
                        if (iLeftRight == prev_Left_Right)
                        {
                            listCareerCutScene.Add(cutScene);
                            cutScene = new tagCareerCutScene();
                            cutScene.Init();
                        }

                        data_type.Add(prev_Type, listCareerCutScene);
                        listCareerCutScene = new List<tagCareerCutScene>();
                    }

                    // Stores the finished type map under the previous stage and starts a fresh map
                    // for the incoming stage.
                    app.Add( prev_Epsod, data_type);
                    data_type = new Dictionary<eCareerCutSceneType, List<tagCareerCutScene>>();
                }

                // The closing pass stops here so it reads no more columns from the parser.
                if( i == Info_Row )
                {
                    // 마지막 라인 다 읽음.
                    break;
                }
            }

            prev_Left_Right = iLeftRight;
            prev_Type = new_TYpe;
            prev_Epsod = new_Epsod;

            // The key columns were already read at the top of the loop; here the rest of the row
            // is read. eShowType and strResourceName are overwritten by each row merged into the
            // same cut scene, so the last row of a group sets them, while listDialogue keeps every
            // row's line.
            cutScene.nEpisodStage = new_Epsod;
            cutScene.eType = new_TYpe;
            cutScene.eShowType = (eCareerCutSceneShowType)(parser.getInt());
            cutScene.strResourceName = parser.getString();
            cutScene.bRight = bRight;
            cutScene.listDialogue.Add( parser.getString() );


            // 데이터가 마지막이 하나일 때.
            if( i == 1 && i == Info_Row-1 )
            {
                // 아매 임시로 컷씬> 추가 
                listCareerCutScene.Add(cutScene);
                // With exactly one data row, that row is stored directly and the loop ends, so the
                // closing pass never runs.
                data_type.Add( new_TYpe, listCareerCutScene );
                app.Add( new_Epsod, data_type);
                break;
            }
        }

        isLoaded = true;
        return true;
    }

    /// <summary>
    /// Maps right to 1 and left to 0; prev_Left_Right starts at -1, which matches neither.
    /// </summary>
    private int ConversionLeftRightToInt( bool _bRight )
    {
        return  _bRight ? 1 : 0;
    }

    #endregion
};
