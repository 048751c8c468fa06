using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the career world map: camera moves between stages, stage, favour and forced-open windows,
/// cutscenes, unlock sequences and the camera tuning labels.
/// </summary>
public class ZpCareerMode : MonoBehaviour
{
    // 스테이지 콜라이더들을 포함하는 게임오브젝트 이름?
    public const string CAREER_STAGENAME = "stage_";
    /// <summary>
    /// Used both for UI fades and for the waits that follow them.
    /// </summary>
    const float m_fDuration = 0.4f;           // UI on/off duration

    // 다른 스크립트 참조
    public ZpCareerMode_DraggableCamera m_DragCam;
    public ZpCareerMode_WorldManager    m_WorldMng;
    public ZpCareerMode_MenuUI          m_CareerUI;
    public ZpCareerMode_Player          m_Player;
    [HideInInspector]
    public ZpCareerMode_StageInfo m_SelectedStage = null;        // 현재 선택한 스테이지
    GameObject      m_SelectedBtn = null;
    [HideInInspector]
    public bool     m_bPlayStageAnimation = false;               // stage 연출 코루틴 동작 중에는 버튼 참조 불가능하게 하기 위해  

    public bool IsTutorialCheck = false;// 히든 스테이지 등장 연출 후 튜토리얼 진행 플래그

    // 기본 로비 BGM
    private AudioSource m_AudioBGM;

    // 기존 디버그 변수들을 위한 키보드 입력
    TouchScreenKeyboard m_Keyboard = null;

    #region Setting Value
    public GameObject SettingObj;
    public GameObject SettingLabelObj;

    public UILabel ZoomSpeed;
    public UILabel ZoomMinSize;
    public UILabel ZoomMaxSize;
    public UILabel DragAmount;
    public UILabel CenterOffset_X;
    public UILabel CenterOffset_Y;
    public UILabel DoubleClickDist;
    UILabel LabelSelected = null;

    public bool isUseSetting = false;
    #endregion

    public bool m_bEnableChangeSelected = true;
    Vector3 m_vPrevCamPosFromSelectedStage = Vector3.zero;

    #region Getter / Setter


    public void PlayBGM()
    {
        if (m_AudioBGM == null)
        {
            // The audio source is created once and reused. The clip name is read from the text
            // table under "MainMenuSceneBGM".
            m_AudioBGM = gameObject.AddComponent<AudioSource>();
            m_AudioBGM.playOnAwake = false;
            m_AudioBGM.clip = ZpGlobals.AssetM.LoadAudioClip("Sound/_BGM/" +  ZpGlobalText.Instance.GetString("MainMenuSceneBGM"));
            m_AudioBGM.loop = true;
            m_AudioBGM.volume = ZpGameGlobals.m_SoundVolmn_BGM;
            m_AudioBGM.time = 0.0f;
        }
        // The setting is checked on every call, so calling again after it changes starts or stops
        // the music.
        if (ZpSingleton<ZpSettingManager>.instance.BGM == Setting.ON)
            m_AudioBGM.Play();
        else
            m_AudioBGM.Stop();
    }


    #region Career_Need_Methods

    /// <summary>
    /// 경로 상의 가장 마지막 위치
    /// </summary>
    /// <param name="_Target"></param>
    /// <param name="_nStage"></param>
    /// <param name="_bCam"></param>
    /// <returns></returns>
    private Vector3 SetTargetPositionOnStage(Transform _Target, int _nStage, bool _bCam = false)
    {
        string strStage = CAREER_STAGENAME + _nStage.ToString();
        Vector3[] arrayVec = iTweenPath.GetPath(strStage);
        Vector3 vResult = Vector3.zero;

        if (arrayVec != null && arrayVec.Length > 0)
        {
            // Uses the last point of the iTween path named "stage_" plus the number. With no path
            // or an empty one, the target is not moved and Vector3.zero is returned.
            vResult = arrayVec[arrayVec.Length - 1];
            _Target.position = vResult;

            // With _bCam the target ends at the corrected position, but the method still returns
            // the raw path end.
            if (_bCam)
                _Target.position = m_DragCam.GetMovePosibleWorldPosition(_Target.transform);
        }

        return vResult;
    }

    /// <summary>
    /// 로비로 돌아가기 버튼 눌렀을 시 MainMenuScene으로 전환하기 전 Scene들 파괴 및 리소스 할당 해제 
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineDestroyLoadScene()
    {
        zpPrefabLoadUtil.ClearCache();
        if (ZpGlobals.GlobalGUIIsNull() == false)
            ZpGlobals.GlobalGUI.FadeOut(0.3f);

        // Waits 0.4 s, longer than the 0.3 s fade-out, so assets are unloaded behind a faded
        // screen.
        yield return new WaitForSeconds(m_fDuration);

        // 에셋 파괴
        if (ZpGlobals.AssetManagerIsNull() == false)
        {
            //loader id 생성 및 오브젝트 원본 데이터 로딩되어 있는 AssetBundle 삭제
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.LOADER, true);
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.TRACK, false);
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.CHARACTER_P, false);
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.VEHICLE, false);
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.CHARACTER_D, false);
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.LOBBY, false);
        }

        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            ZpGlobals.GlobalGUI.FadeIn(m_fDuration);
            ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE);    //! 스킨 변경중 통신중일 수 있기 때문에 바로 제거
        }

        // 레이싱 로더 삭제 
        if (ZpGlobals.SceneM.m_RootOfLoader)
        {
            // Cleared after Destroy so later checks on m_RootOfLoader see it as gone.
            Destroy(ZpGlobals.SceneM.m_RootOfLoader);
            ZpGlobals.SceneM.m_RootOfLoader = null;
        }

        // 정보 초기화 
        ZpSingleton<ZpCareerManager>.instance.GetOpenedStageInfo.ResetValue();
        ZpSingleton<ZpCareerManager>.instance.InitValCareerRaceEnd();
    }

    /// <summary>
    /// 스테이지로 카메라 무빙시 정중앙이 아닌 주어진 수식에 의해 보정된 위치로 이동
    /// </summary>
    /// <param name="_Target"></param>
    /// <returns></returns>
    private Vector3 GetMoveCameraPositionAtTarget( Transform _Target, bool _bCenterOffset = false )
    {
        // True returns the raw target position with no correction; false asks the drag camera for
        // a reachable position.
        if( _bCenterOffset )
        {
            // 카메라 Offset이 필요 없는 경우
            return _Target.position;
        }

        // 일반 적인 경우
        return m_DragCam.GetMovePosibleWorldPosition( _Target );
    }

    /// <summary>
    /// 카메라를 스테이지 위치로 이동
    /// </summary>
    /// <param name="_fDuration"></param>
    /// <param name="_Target"></param>
    /// <returns></returns>
    public Vector3 MoveCamAtSelectedStagePosition( float _fDuration, Transform _Target, bool _bCenterOffset = false )
    {
        // 선택된 스테이지 위치로 이동
        if( m_DragCam )
            m_DragCam.SetUICameraEnable(false);

        Transform camTransfrom = m_DragCam.transform;

        // The threshold is half the map height left over once the view height is taken out. For
        // example, a map 2000 high with SCREEN_HEIGHT × orthographicSize of 1200 gives (2000 −
        // 1200) × 0.5 = 400.
        float fCurrentY = camTransfrom.position.y;

        // y>0에서 사용하는 임계값
        float fYThreashold = (m_WorldMng.GetMapSize().y - ZpConst.SCREEN_HEIGHT * m_DragCam.m_GetCam.orthographicSize) * 0.5f;
        Vector3 targetPos = _Target.position;

        // 스테이지 창이 열리지 않은 경우 !!
        if (m_SelectedStage != null && camTransfrom.localPosition.y >= fYThreashold)
        {
            // The return position is saved only when a stage is selected and both the current
            // camera and the corrected target sit at or above the threshold. It keeps the camera's
            // current y with the target's x and z. Vector3.zero means nothing was saved.
            if (m_DragCam.GetInverseTransformPointFromRoot(
                GetMoveCameraPositionAtTarget(_Target, _bCenterOffset)).y >= fYThreashold)
                m_vPrevCamPosFromSelectedStage =
                    new Vector3(targetPos.x, fCurrentY, targetPos.z);
        }

        return m_DragCam.SetCamSizeAndMoveCam( GetMoveCameraPositionAtTarget( _Target, _bCenterOffset ), 0.0f, _fDuration, false, _bCenterOffset );
    }

    /// <summary>
    /// 선택된 스테이지에 대한 윈도우 열 때 
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineShowStageWindow(CareerStageInfo _CareerInfo)
    {
        yield return new WaitForEndOfFrame();

        float fDuration = m_fDuration;
        MoveCamAtSelectedStagePosition( fDuration, (m_SelectedStage != null) ? m_SelectedStage.transform : m_Player.transform );
        ZpEventListener.Broadcast("StageFoldSelectedFriendsProfile");

        // 매번 Open 해야 되는 것이라 문제가 되지 못했지만 그렇지 않을 시 화면이 'ON/OFF/ON/OFF ... ' 되는 형태이므로 수정
        if (m_CareerUI.IsPossibleClose() || m_bEnableChangeSelected)
            m_CareerUI.ShowUI(false, fDuration);

        // The camera move and the UI fade both take fDuration; later steps wait for them to
        // finish.
        yield return new WaitForSeconds(fDuration);

        // From here on, stage buttons ignore new selections until ResetSelectedStage sets this
        // back to true.
        m_bEnableChangeSelected = false;
        // 스테이지 버튼 선택 시 카메라 흐름 
        m_DragCam.SetSpringCamTarget(m_DragCam.transform.position);

        // 커트신이 있는 스테이지일 경우, 커트신 연출
        if (ZpSingleton<ZpCareerManager>.instance.GetCareerCutSceneInfo.IsSelectStageShow(_CareerInfo.stageIndex))
            yield return StartCoroutine("CoroutineShowCutScene", _CareerInfo.stageIndex);

        // 맵의 레이어를 보이지 않게(업데이트)
        if (m_SelectedStage != null)
        {
            // The cutscene above runs to its end before the stage layer is hidden and the window
            // appears.
            m_WorldMng.SetVisibleStage(false, m_SelectedStage);
            yield return new WaitForSeconds(0.3f);
        }

        // 타이틀바 업데이트 
        ZpTaskBar.TaskBar().Show( true, 0.3f, 0.0f, null, null, null );
        // While the window is open, the task bar's back button calls PressButton_CloseStageWindow
        // here. The close coroutine routes it back to PressButton_GoLobby.
        ZpTaskBar.TaskBar().SetCareerMode(this.gameObject, "PressButton_CloseStageWindow");
        m_CareerUI.SetButtonsEnable(false);

        // 미션 윈도우 업데이트 
        if (m_CareerUI.ShowStageWindow(true, 0.3f, 0.0f, _CareerInfo) == false)
        {    // 패널 연출
            Debug.LogError("ZpCareerMode.cs//CoroutineShowStageWindow// Don't have stageinfo");
        }

        // The UI camera was turned off by MoveCamAtSelectedStagePosition and comes back on only
        // after the window is up.
        if (m_DragCam) m_DragCam.SetUICameraEnable(true);
    }

    /// <summary>
    /// 선택된 스테이지에 대한 윈도우 닫을 때
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineCloseStageWindow()
    {
        if (m_DragCam) m_DragCam.SetUICameraEnable(false);

        // collider 되살림 
        if (m_SelectedBtn != null)
        {
            UIButton btn = m_SelectedBtn.GetComponent<UIButton>();
            // Both button types are re-enabled when present, so the stage can be pressed again.
            if (btn != null)
            {
                btn.isEnabled = true;
            }
            ZpUIButton zpbtn = m_SelectedBtn.GetComponent<ZpUIButton>();
            if (zpbtn != null)
            {
                zpbtn.isEnabled = true;
            }
        }

        float fDuration = 0.2f;

        // 패널 연출
        m_CareerUI.ShowStageWindow(false, fDuration);

        // 타이틀바 업데이트 
        ZpTaskBar.TaskBar().Show( false, fDuration, 0.0f, null, null, null );
        ZpTaskBar.TaskBar().SetCareerMode(m_CareerUI.gameObject, "PressButton_GoLobby");

        // 카메라 위치 리셋
        m_DragCam.SetSpringCamEnable(true);
        m_DragCam.ReSetSpringCamStrength();
        m_DragCam.Reset();

        // ShowUI and the layer restore wait for the 0.2 s panel close.
        yield return new WaitForSeconds(fDuration);

        // 기존 창 업데이트
        //	이 버튼이 실행되는 시점이면 이미 새로운 스테이지 창이 열려 있을 확률이 높기때문에 수정
        m_CareerUI.ShowUI(true, m_fDuration);

        // 맵의 레이어를 보이게(업데이트)
        if (m_SelectedStage != null)
            m_WorldMng.SetVisibleStage(true, m_SelectedStage);

        // 보정 카메라 위치 복원
        yield return new WaitForSeconds(0.1f);
        // Restores the camera only if MoveCamAtSelectedStagePosition saved a position; zero means
        // none was saved.
        if (m_vPrevCamPosFromSelectedStage != Vector3.zero)
            m_DragCam.SetCamSizeAndMoveCam(m_vPrevCamPosFromSelectedStage, 0.0f, m_fDuration, false, true);
        yield return new WaitForSeconds(m_fDuration);

        // 선택된 스테이지 리셋
        ResetSelectedStage();
    }

    /// <summary>
    /// 선택된 스테이지에 대한 강제 개방 팝업 열 때 
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineShowForcedOpenStagePopup(bool _bShowCenter)
    {
        yield return new WaitForEndOfFrame();

        float fDuration = m_fDuration;
        MoveCamAtSelectedStagePosition( fDuration, m_SelectedStage.transform );
        m_CareerUI.SetButtonsEnable(false);

        yield return new WaitForSeconds( fDuration );

        m_bEnableChangeSelected = false;

        // 스테이지 버튼 선택 시 카메라 흐름 
        m_DragCam.SetSpringCamTarget( m_DragCam.transform.position );

        if (ZpGlobals.GlobalGUIIsNull() == false)
        {
            long forcedOpenStagePrice;
            // The price comes from the const table under "CareerGoldOpenPrice". With no entry, the
            // selection is reset and no popup opens.
            if (!ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CareerGoldOpenPrice", out forcedOpenStagePrice))
            {
                ResetSelectedStage();
                yield break;
            }
            // The price is narrowed to int, so the table value must fit in int range.
            m_CareerUI.ShowForcedOpenStagePopup((int)forcedOpenStagePrice, _bShowCenter);
        }
        else
        {
            ResetSelectedStage();
        }
    }

    /// <summary>
    /// 선택된 스테이지에 대한 즐겨찾기 창 열 때 
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineShowFavorPopup(ZpParameter _param)
    {
        // _param[0] must hold the friend profile array and _param[1] a long. Both are read when
        // the coroutine starts.
        AldaRo.KMCareerFriendProfileInfo[] arrayProfileInfo = _param[0] as AldaRo.KMCareerFriendProfileInfo[];

        yield return new WaitForEndOfFrame();

        float fDuration = m_fDuration;
        MoveCamAtSelectedStagePosition( fDuration, m_SelectedStage.transform );
        ZpEventListener.Broadcast("StageFoldSelectedFriendsProfile");

        // 매번 Open 해야 되는 것이라 문제가 되지 못했지만 그렇지 않을 시 화면이 'ON/OFF/ON/OFF ... ' 되는 형태이므로 수정
        if (m_CareerUI.IsPossibleClose() || m_bEnableChangeSelected)
            m_CareerUI.ShowUI(false, fDuration);

        yield return new WaitForSeconds(fDuration);

        m_bEnableChangeSelected = false;
        // 스테이지 버튼 선택 시 카메라 흐름 
        m_DragCam.SetSpringCamTarget(m_DragCam.transform.position);

        // 맵의 레이어를 보이지 않게(업데이트)
        m_WorldMng.SetVisibleStage(false, m_SelectedStage);

        yield return new WaitForSeconds(0.3f);

        m_CareerUI.SetButtonsEnable(false);
        // 미션 윈도우 업데이트 
        m_CareerUI.ShowFavorWindow(arrayProfileInfo, (long)_param[1]);

        if (m_DragCam) m_DragCam.SetUICameraEnable(true);
    }

    /// <summary>
    /// 선택된 스테이지에 대한 윈도우 닫을 때
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineCloseFavorPopup()
    {
        m_CareerUI.FavorWindow = null;
        // Read before any wait. With no selected stage it falls back to the episode stage
        // currently in play.
        int nEpisodStage = (m_SelectedStage != null) ? m_SelectedStage.GetEpisodStageNumber() : ZpSingleton<ZpCareerManager>.instance.CurrentPlayEpisodStage;

        if (m_DragCam) m_DragCam.SetUICameraEnable(false);

        float fDuration = 0.2f;

        // 카메라 위치 리셋
        m_DragCam.SetSpringCamEnable(true);
        m_DragCam.ReSetSpringCamStrength();
        m_DragCam.Reset();

        yield return new WaitForSeconds(fDuration);

        // 기존 창 업데이트
        m_CareerUI.ShowUI(true, m_fDuration);

        // 맵의 레이어를 보이게(업데이트)
        m_WorldMng.SetVisibleStage(true, m_SelectedStage);

        // 보정 카메라 위치 복원
        yield return new WaitForSeconds(0.1f);
        // Same rule as the stage window: a zero vector skips the restore.
        if (m_vPrevCamPosFromSelectedStage != Vector3.zero)
            m_DragCam.SetCamSizeAndMoveCam(m_vPrevCamPosFromSelectedStage, 0.0f, m_fDuration, false, true);
        yield return new WaitForSeconds(m_fDuration);

        // 퀘스트가 남아있을 경우 && 즐겨찾기 기능으로 오픈된 경우
        if( ZpCareerManager.IsFavorStage(ZpCareerManager.GetStageWithIndex(nEpisodStage))
            && ZpSingleton<ZpCareerManager>.instance.IsPossibleOpenNextEpisod() == true)
        {
            m_Player.SetVisiblePlayer(true);

            yield return new WaitForSeconds(0.5f);
            // The favour stage button is disabled before the player moves on. OpenNextStage resets
            // the selection itself when there is nowhere to move.
            m_WorldMng.SetEnableStageButton( false, nEpisodStage );
            OpenNextStage();
        }
        else
        {
            // 선택된 스테이지 리셋
            ResetSelectedStage();
        }
    }
    #endregion

    /// <summary>
    /// 커트신 연출(연출 종료 전까지 정지)
    /// </summary>
    /// <param name="_nEpisodStage"></param>
    /// <returns></returns>
    public IEnumerator CoroutineShowCutScene(int _nEpisodStage)
    {
        ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
        eCareerCutSceneType eType = eCareerCutSceneType.NORMAL;

        // WIN or LOSE applies only when nothing is selected, a race was just played on this very
        // stage, and result cutscenes are on for it. A rank above 0 counts as a win; every other
        // case uses NORMAL.
        if (m_SelectedStage == null && 
            careerMng.IsPrevPlayedCareerModeGame() == true && 
            _nEpisodStage == careerMng.CurrentPlayEpisodStage &&
            careerMng.GetCareerCutSceneInfo.IsPlayResultShow(careerMng.CurrentPlayEpisodStage))
        {
            eType = (careerMng.GetCareerStageMyRank(_nEpisodStage) > 0) ? eCareerCutSceneType.PLAYER_WIN : eCareerCutSceneType.PLAYER_LOSE;
        }

        if (careerMng.GetCareerCutSceneInfo.IsExistCutScene(_nEpisodStage, eType) &&
                m_CareerUI.ShowCutScene(_nEpisodStage, eType))
        {
            // Waits frame by frame until the cutscene ends. If there is no cutscene or
            // ShowCutScene returns false, the coroutine ends at once.
            while (m_CareerUI.CutScene.GetIsEndCutScene == false)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 변수 초기화
    /// </summary>
    void ResetSelectedStage()
    {
        m_SelectedStage = null;
        m_SelectedBtn = null;
        m_bEnableChangeSelected = true;

        m_vPrevCamPosFromSelectedStage = Vector3.zero;
        m_CareerUI.SetButtonsEnable(true);

        if (m_DragCam) m_DragCam.SetUICameraEnable(true);
    }

    /// <summary>
    /// 다음 스테이지를 개방하기 준비 하는 함수(해금 가능 여부 판단)
    /// </summary>
    /// <returns>선택된 에피소드가 변경되어 플레이어가 다음 스테이지로 이동하면 true</returns>
    bool OpenNextStage(bool _bForced = false)
    {
        // With no world manager, nothing is reset and false is returned.
        if (m_WorldMng != null)
        {
            int nEnableIdx;
            ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;

            nEnableIdx = careerMng.GetEnableMoveOpenNextEpisodStage(_bForced);

            // Moves only when the openable stage differs from both the player's current stage and
            // the last opened one. Otherwise the selection is reset and false is returned.
            if (nEnableIdx != m_Player.GetCurrentEpisodStage() && nEnableIdx != careerMng.LastOpenEpisodStage)
            {
                if (m_DragCam) m_DragCam.SetUICameraEnable(false);

                careerMng.AddNewOpenStage(careerMng.GetCreateStageInfo(nEnableIdx));
                m_WorldMng.PlayerMoveStage(nEnableIdx, _bForced);

                // Only m_SelectedStage is cleared. m_SelectedBtn is kept, and the UI camera stays
                // off.
                m_SelectedStage = null;
                return true;
            }
            else
            {
                ResetSelectedStage();
            }
        }

        return false;
    }

    /// <summary>
    /// 다음 스테이지 해금(강제) 요청
    /// </summary>
    void SendOpenNextStage()
    {
        long forcedOpenStagePrice;
        // Without a network or a price entry, nothing is sent and the selection is left as it is.
        if (ZpGlobals.UsingNetwork && ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CareerGoldOpenPrice", out forcedOpenStagePrice))
        {
            // When the request goes out, the answer arrives as NET_CAREER_OPEN_NEXT_STAGE. When
            // cash is short, the selection is dropped.
            if (ZpItemUtil.CheckEnoughCash((int)forcedOpenStagePrice, true))
                ZpGlobals.Network.SendTCP_CareerModeStageForcedOpen(m_SelectedStage.GetEpisodStageNumber());
            else
                ResetSelectedStage();
        }
    }

    /// <summary>
    /// 로비로 돌아가기: 서버가 커리어 맵을 떠난 것을 알리면 MainMenuScene으로 전환
    /// </summary>
    void NET_CAREER_LEAVE_LOBBY()
    {
        ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOAD_MAIN);
    }

    /// <summary>
    /// 다음 스테이지 기본 개방(강제개방 안 함) 취소
    /// </summary>
    void CancelOpenNextStage()
    {
        ResetSelectedStage();
    }

    #region NET_EVENT



    #region API & Network


    /// <summary>
    /// 네트워크 결과 전송에 필요한 정보 가지는 변수 지정
    /// </summary>
    /// <param name="_nEpisodStage"></param>
    public void SetSelectedStage( int _nEpisodStage )
    {
        ZpCareerMode_StageInfo stageInfo;

        // If no stage matches, the previous selection stays in place.
        if ( m_WorldMng.GetStageInfoFromEpisodStageNumber( _nEpisodStage, out stageInfo ) )
        {
            m_SelectedBtn = stageInfo.m_StageBtn.gameObject;
            m_SelectedStage = stageInfo;
        }
    }

    /// <summary>
    /// 외부 특정 이벤트 실행을 위한 에피소드 스테이지로 스테이지 정보 창 Open
    /// </summary>
    /// <param name="_nEpisodStage">스테이지 종류(stageindex가 아님)</param>
    public void ShowStageWindow( int _nEpisodStage )
    {
        // A selection already made by a button press is kept; the episode stage only fills in a
        // missing one.
        if ( m_SelectedBtn == null || m_SelectedStage == null )
            SetSelectedStage( _nEpisodStage );

        CareerStageInfo careerInfo;
        if ( ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.TryGetCareerInfo( _nEpisodStage, out careerInfo ) )
        {
            careerInfo.setEpisodStage = _nEpisodStage;
            ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo = careerInfo;
            // Unity's StopCoroutine(string) stops only coroutines started by name, so both calls
            // use the string form. This keeps at most one window sequence running.
            StopCoroutine( "CoroutineShowStageWindow" );
            StartCoroutine( "CoroutineShowStageWindow", ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo );
        }
        else
        {
            ResetSelectedStage();
        }
    }

    /// <summary>
    /// 즐겨찾기 기능 다이얼로그 OPEN
    /// </summary>
    public void ShowFavorDialog( int _nEpisodStage = 0 )
    {
        // 0 keeps the current selection.
        if ( _nEpisodStage != 0 )
            SetSelectedStage( _nEpisodStage );

        // 애니메이션 해제
        ZpEventListener.Broadcast( "SetPlayFavorStageNoticeAni", false );

        StopCoroutine( "CoroutineShowFavorPopup" );

        // The favour popup opens only when the server answers with NET_CAREER_SHOW_FAVOR_DIALOG.
        // Without a network, nothing opens.
        if(ZpGlobals.UsingNetwork)
            ZpGlobals.Network.SendTCP_CareerModeReceiveFavorAcceptList();
    }

    /// <summary>
    /// 즐겨찾기 기능 다이얼로그 CLOSE
    /// </summary>
    public void CloseFavorDialog()
    {
        StopCoroutine( "CoroutineCloseFavorPopup" );
        StartCoroutine( "CoroutineCloseFavorPopup" );
    }

    /// <summary>
    /// 즐겨찾기 기능 활성화 통지 연출
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineCompleteFavorNotice( int _nEpisodStage )
    {
        // 즐겨찾기 팝업이 떠 있을테니 원래는 삭제해야 할 것이지만, 즐겨찾기 팝업에서 잠금 화면을 누를 수 있도록 한다.
        ZpEventListener.Broadcast( "CloseFavorDialog", false );
        if ( m_DragCam ) m_DragCam.SetUICameraEnable( false );

        // 다른 창이 떠 있을 땐 대기(오픈직후 할 때 서버에서 추가 스테이지 정보 줄때 판단)
        while ( m_bPlayStageAnimation || ZpGlobals.GlobalGUI.IsExistPopup() )
        {
            yield return null;
        }
        m_bPlayStageAnimation = true;

        // 즐겨찾기가 갱신될 때 즐겨찾기 창 강제로 닫게 하기
        if ( m_CareerUI.FavorWindow != null )
        {
            // An open favour window is closed fully before the notice plays.
            StopCoroutine( "CoroutineCloseFavorPopup" );
            yield return StartCoroutine( "CoroutineCloseFavorPopup" );
        }

        yield return new WaitForSeconds( m_fDuration );

        // 즐겨찾기 기능으로 오픈된 스테이지 애니메이션 추가 /////////////////////////////////////////
        ZpEventListener.Broadcast( "SetPlayFavorStageNoticeAni", true );

        float fDuration = 0.5f;
        // 마지막 에피소드의 스테이지 위치로 이동
        Vector3[] arrayPath = iTweenPath.GetPath( CAREER_STAGENAME + _nEpisodStage.ToString() );
        // The path for the stage must exist and hold at least one point. The zoom is halfway
        // between the view limits; for example, min 4 and max 10 give 7.
        m_DragCam.SetCamSizeAndMoveCam( arrayPath[arrayPath.Length - 1],
                Mathf.Lerp( m_DragCam.m_fMinViewCamSize, m_DragCam.m_fMaxViewCamSize, 0.5f ), fDuration );

        // Allows 0.1 s beyond the 0.5 s camera move.
        yield return new WaitForSeconds( fDuration + 0.1f );

        // 퀘스트가 남아있을 경우 
        if ( ZpSingleton<ZpCareerManager>.instance.IsPossibleShowNextStage() == true )
            yield return new WaitForSeconds( 1.0f );

        // 다음 스테이지 팝업이 열리지 않는 경우(재화가 부족)이면 다음 팝업이 없기 때문에 판단 조건에 포함
        if ( ZpSingleton<ZpCareerManager>.instance.ShowNextStage() == false )
        {
            // When no next-stage popup follows, clearing the flag also resets the selection.
            ZpEventListener.Broadcast( "SetStageAnimationFlag", false );
        }
    }

    /// <summary>
    /// 보스 히든 스테이지 안내 팝업
    /// </summary>
    /// <param name="_bTutorial"> 튜토리얼 진행 여부 </param>
    /// <returns></returns>
    public GameObject ShowGuideHiddenStage(bool _bTutorial = false)
    {
        // With _bTutorial the box carries no event name. Otherwise it names StartGuideHiddenStage,
        // the listener registered in Awake.
        return ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
            _bTutorial ? null : "StartGuideHiddenStage", null,
            ZpGlobals.s_ScriptCSVGlobalText.GetString("Hidden_Stage_Popup_Desc"),
            ZpGlobals.s_ScriptCSVGlobalText.GetString("Hidden_Stage_Popup"), null);
    }

    /// <summary>
    /// 보스 히든 스테이지 개방 가이드 이벤트
    /// </summary>
    void StartGuideHiddenStage()
    {
        StopCoroutine("CoroutineStartGuideHiddenStage");
        StartCoroutine("CoroutineStartGuideHiddenStage");
    }

    /// <summary>
    /// 보스 히든 스테이지 개방 가이드 이펙트 및 튜토리얼 연출
    /// </summary>
    /// <returns></returns>
    IEnumerator CoroutineStartGuideHiddenStage()
    {
        // 1스테이지23번 OPEN 연출
        int nEpisodStage = ZpCareerManager.GetEpisodStageWithIndex(1, 23);
        // Episode 1, stage 23: the same stage index that Start passes to OpenStage.
        ZpCareerMode_StageInfo stageInfo;

        if (m_WorldMng.GetStageInfoFromEpisodStageNumber(nEpisodStage, out stageInfo))
        {
            if (m_DragCam) m_DragCam.SetUICameraEnable(false);
            m_CareerUI.SetButtonsEnable(false);

            yield return new WaitForSeconds(0.2f);
            MoveCamAtSelectedStagePosition(m_fDuration, stageInfo.transform);

            yield return new WaitForSeconds(0.5f);

            float fDuration = 2.0f;
            m_WorldMng.HiddenStageGuideEffect(nEpisodStage, fDuration);
            // Holds for the effect's 2 s plus 1 s, 3 s in all.
            yield return new WaitForSeconds(fDuration + 1.0f);

            // 캐릭터 위치로 화면 돌림. 하지만 선택은 하지 않음
            nEpisodStage = ZpCareerManager.GetEpisodStageWithIndex(1, 1);
            if (m_WorldMng.GetStageInfoFromEpisodStageNumber(nEpisodStage, out stageInfo))
            {
                MoveCamAtSelectedStagePosition(m_fDuration, stageInfo.transform);
                yield return new WaitForSeconds(0.5f);
            }

            if (m_DragCam) m_DragCam.SetUICameraEnable(true);
            m_CareerUI.SetButtonsEnable(true);
        }

        // Cleared even when the stage lookup fails, so the tutorial check never stays on.
        IsTutorialCheck = false;
    }

    /// <summary>
    /// 커리어 모드 튜토리얼 진행
    /// </summary>
    /// <param name="_bForce"></param>
    /// <returns></returns>
    IEnumerator CoroutinePlayTutorial(bool _bForce)
    {
        ZpGlobals.TutorialSystem.StartTutorial_CAREERMODE(_bForce);
        yield break;
    }

    /// <summary>
    /// 보스 스테이지 개방 가이드(미션 윈도우를 닫는 것으로 분리해야 함)
    /// </summary>
    /// <returns></returns>
    public IEnumerator CoroutineGuideBoss()
    {
        // Set here; CoroutineStartGuideHiddenStage clears it when it ends.
        IsTutorialCheck = true;
        GameObject objPopup = ShowGuideHiddenStage(true);
        Camera camPopup = objPopup.GetComponentInChildren<Camera>();
        if(null != camPopup)
        {
            camPopup.depth = 50.0f;
            NGUITools.SetActiveSelf(camPopup.gameObject, false);
            NGUITools.SetActiveSelf(camPopup.gameObject, true);
        }
        if (objPopup != null)
        {
            // The popup gets at most four one-second checks (about 4 s). After that it is closed
            // by broadcast unless the player already closed it.
            float count = 4f;
            while (count > 0f)
            {
                yield return new WaitForSeconds(1f);
                if(objPopup == null)
                {
                    break;
                }
                count -= 1f;
            }
            if (objPopup != null)
                ZpEventListener.Broadcast("OnDestroyMessageBox");

            // Waits for the actual destroy. Unity's == reports a destroyed GameObject as null.
            while (objPopup != null)
                yield return null;
        }

        yield return null;
        // The camera guide runs only after the popup is gone.
        yield return StartCoroutine("CoroutineStartGuideHiddenStage");
    }

    /// <summary>
    /// Forced open 윈도우를 외부에서 OPEN
    /// </summary>
    /// <param name="_nEpisodStage"></param>
    public void ShowForcedOpenStagePopup(int _nEpisodStage, bool _bShowCenter = false)
    {
        ZpCareerMode_StageInfo stageInfo;
        if (m_WorldMng.GetStageInfoFromEpisodStageNumber(_nEpisodStage, out stageInfo))
        {
            // Only the stage is set here; m_SelectedBtn is left as it was.
            m_SelectedStage = stageInfo;

            StopCoroutine("CoroutineShowForcedOpenStagePopup");
            StartCoroutine("CoroutineShowForcedOpenStagePopup", _bShowCenter);
        }
    }

    /// <summary>
    /// Forced open 윈도우 OPEN => 닫을 때(or 다른 것에 의해 닫힘) 호출
    /// </summary>
    public void CloseForcedOpenStagePopup()
    {
        // The selection is reset before the popup itself is closed.
        CancelOpenNextStage();
        m_CareerUI.CloseForcedOpenStagePopup();
    }
    
    /// <summary>
	/// 스테이지 이미지 업데이트시
	/// </summary>
	/// <param name="_nEpisodStage"></param>
	public void UpdateStageInfo(int _nEpisodStage)
    {
        if (m_WorldMng != null)
        {
            m_WorldMng.UpdateStageInfo(_nEpisodStage);
        }
    }
    #endregion
    /// <summary>
    /// 기간 제한 에피소드 개방
    /// </summary>
    /// <param name="_nEpisod"></param>
    public void EnableDailyLimitedStage(int _nEpisod)
    {
        if (m_WorldMng != null)
        {
            // Opens index 24 of the given episode.
            m_WorldMng.OpenStage(_nEpisod, 24);
        }
    }

    #endregion

    #region Unity_AppEvent_Functions


    void Awake()
    {
        #region 네트워크 이벤트를 받기 위해 임시 리스너 추가
        // Listeners are registered by method name. OnDestroy removes every listener for this
        // object.
        ZpEventListener.AddListener(NETEVENT.NET_CAREER_OPEN_NEXT_STAGE.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_REQUEST_USERINFO.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_CAREER_SHOW_FAVOR_DIALOG.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_CAREER_LEAVE_LOBBY.ToString(), this);
        #endregion

        ZpEventListener.AddListener("SetStageAnimationFlag", this);
        ZpEventListener.AddListener("SendOpenNextStage", this);
        ZpEventListener.AddListener("CancelOpenNextStage", this);
        ZpEventListener.AddListener("ResetSelectedStage", this);
        ZpEventListener.AddListener("PressButton_CloseStageWindow", this);
        ZpEventListener.AddListener("StartGuideHiddenStage", this);

        if (ZpGlobals.SceneManagerIsNull() == false)
        {
            // Registered as the scene's career mode only when a scene manager exists.
            ZpGlobals.SceneM.CareerMode = this;
        }

        // 기본 플레이어 비활성
        m_Player.SetVisiblePlayer(false);

        // 설정값 을 선택할 수 있게 함
        NGUITools.SetActive(SettingObj, isUseSetting);
        NGUITools.SetActive(SettingLabelObj, false);
        
        ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode = this;
    }

    IEnumerator Start()
    {
        ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
        int nStartEpisod = 0, nStartStage = 0, nStartEpisodStage = 0;

        // 이전에 Race End를 거친 후 Myb로 돌아 온 경우 신규 정보 판단 필요!
        bool bPrevPlayed = careerMng.IsPrevPlayedCareerModeGame();
        bool bOpenNewStage = careerMng.IsPossibleOpenNewStage();

        // A race just played takes precedence. The camera then starts at the stage that was
        // played, not at the last opened one.
        if (bPrevPlayed)    // 이전에 플레이했었는지 판단이 우선
        {
            careerMng.StartCareerMode(careerMng.CurrentPlayEpisodStage);
            // 시작 에피소드
            nStartEpisod = careerMng.CurrentPlayEpisod;
            // 플레이어 진행 스테이지
            nStartStage = careerMng.CurrentPlayStage;
            nStartEpisodStage = careerMng.CurrentPlayEpisodStage;
        }
        else
        {
            careerMng.StartCareerMode(careerMng.LastOpenEpisodStage);

            nStartEpisod = careerMng.LastOpenEpisod;
            // 플레이어 진행 스테이지
            nStartStage = careerMng.LastOpenStage;
            nStartEpisodStage = careerMng.LastOpenEpisodStage;
        }
        
        // The player always stands on the last opened stage, whatever stage the camera starts at.
        m_Player.m_nCurrentEpisodStage = careerMng.LastOpenEpisodStage;

        if (m_WorldMng)
            m_WorldMng.InitStageManager( gameObject, careerMng.LastOpenEpisod, careerMng.LastOpenStage );

        if (isUseSetting)
            InitLabels();

        // Asset unloading starts only after the first fixed update, once the world manager is set
        // up.
        yield return new WaitForFixedUpdate();

        // Career모드에 진입하여 레이싱 에셋 해제
        if (ZpGlobals.SceneManagerIsNull() == false)
            StartCoroutine("CoroutineDestroyLoadScene");

        // 타이틀 바 업데이트를 통한 카메라 일시 차단 해  
        if (m_DragCam)
            m_DragCam.SetUICameraEnable(false);

        // The camera goes to the corrected position of the start stage; the player goes to the raw
        // end of the last opened stage's path.
        Vector3 vCamMovePos = SetTargetPositionOnStage(m_DragCam.transform, nStartEpisodStage, true);
        SetTargetPositionOnStage(m_Player.transform, careerMng.LastOpenEpisodStage, false);

        // 연출 스킵 플래그 ON
        ZpEventListener.Broadcast("SetStageAnimationFlag", true);
        // The broadcast just above sets m_bPlayStageAnimation, which blocks Update and every
        // button handler until it is cleared.
        m_CareerUI.ShowUI(true, m_fDuration, 0.8f);
        m_CareerUI.SetButtonsEnable(false);
        // The task bar's back button leaves the map, as once a stage window has closed.
        ZpTaskBar.TaskBar().SetCareerMode(m_CareerUI.gameObject, "PressButton_GoLobby");
        ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_Join_Career_Mode);
        // 카메라 이동
        yield return new WaitForSeconds(0.5f);
        ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Career_Map);

        yield return new WaitForSeconds(0.5f);
        // vCamMovePos is the raw end of the path, while the camera was placed at the corrected
        // position. A move only happens when their heights differ.
        if (vCamMovePos.y != m_DragCam.transform.position.y)
            m_DragCam.SetCamSizeAndMoveCam(vCamMovePos, 0.0f, 0.5f, true);

        m_DragCam.SetForceEnableSpringCam(false);
        yield return new WaitForSeconds(0.2f);

        // 신규 에피소드 개방 팝업 노티 체크
        bool bPlayedHidden = careerMng.IsPrevPlayedHiddenStage();
        bool bOpenFavor = careerMng.IsPossibleOpenFavorStage(nStartEpisod);
        bool bPossibleOpenNextEpisod = careerMng.IsPossibleOpenNextEpisod();// 다음 에피소드 언락 조건

							
		
        // 캐릭터 등장(첫 진입인 경우에만 등장)
        if (!bPrevPlayed)
        {
            // The player's entry runs only on a first visit, for as long as PlayerEnterInWorldMap
            // returns.
            yield return new WaitForSeconds(m_Player.PlayerEnterInWorldMap());
        }

        // Stays true through the sequences below. Those sequences wait until stage animations
        // clear it.
        m_bPlayStageAnimation = true;

        #region Tutorial
        // 커리어 모드 튜토리얼 - 정책상 우선순위에 의해 진행하지 않음
        bool bPlayTutorial = ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL);
        if (bPlayTutorial == false)
        {
            int nEventKey = ZpPlayerPrefs.GetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString(), 0);
            // When the stored progress equals 3, the completion popup shows and the key is deleted
            // so it never shows twice. Start waits until the popup closes.
            if (nEventKey == 3)
            {
                // 중간에 이탈한 상황이면 팝업창을 띄우고 파티클 효과를 보여준 후 완료 메시지 출력
                GameObject popup = ZpGlobals.GlobalGUI.CreateDialogTutorial(
                                    ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
                                    ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetText("INTRO_REWARD"),
                                    ZpGlobals.s_ScriptCSVGlobalText.GetString("TutorialCompleteTitle"),
                                    string.Empty);
                ZpPlayerPrefs.DeleteKey(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString());

                while (popup != null)
                    yield return null;
            }
        }

        #endregion

        // 튜토리얼 진행해야되는 경우
        if (bPlayTutorial && careerMng.IsTutorialStage(nStartEpisodStage) == true)
        {
            // prolog cut scene 재생
            yield return StartCoroutine("CoroutinePlayTutorial", false);
        }
        // 이전에 캐리어 모드를 플레이해본 경우
        else if (bPrevPlayed)
        {
            // 마지막 플레이한 스테이지에 대한 커트신 연출
            if (careerMng.IsTutorialStage(nStartEpisodStage) == false)
            {
                // 라이벌 애니메이션 출력
                m_WorldMng.ShowRankAnimation(nStartEpisodStage);
                int nRank = careerMng.GetCareerStageMyRank(nStartEpisodStage);
                // The delay grows with rank: rank 4 gives 4 × 0.5 = 2 s. A rank of 0 or less gives
                // 0.5 s.
                yield return new WaitForSeconds((careerMng.GetCareerStageMyRank(nStartEpisodStage) > 0) ? nRank * 0.5f : 0.5f);//라이벌 정보가 많을수록 연출 지연
            }

            if (careerMng.IsShowPopupWillUpdateNextEpisod == true)
            {
                // Cleared before showing, so the popup appears once.
                careerMng.IsShowPopupWillUpdateNextEpisod = false;

                // 다음에피소드 해금 예정 팝업
                GameObject objPopup = m_CareerUI.ShowPopupWillUpdateNextEpisod(3f);
                while (objPopup != null)
                {
                    yield return null;
                }
            }

            // 라이벌과의 결과에 따른 종료 연출
            if (careerMng.GetCareerCutSceneInfo.IsPlayResultShow(nStartEpisodStage) == true)
            {
                yield return StartCoroutine("CoroutineShowCutScene", nStartEpisodStage);
            }

            // 보너스 스테이지 등장
            if (bOpenNewStage)
            {
                // 히든 스테이지 일정 수치 도달 시 등장
                if (careerMng.IsOpenedHiddenStage(nStartEpisod) == false &&
                    careerMng.IsPossibleOpenHiddenStage(nStartEpisod) == true)
                {
                    // Waits until the opening animation clears the flag, then sets it again and
                    // disables buttons for the steps that follow.
                    m_WorldMng.OpenStage(nStartEpisod, 23);

                    while (m_bPlayStageAnimation)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    ZpEventListener.Broadcast("SetStageAnimationFlag", true);
                    m_CareerUI.SetButtonsEnable(false);
                }

                // 마지막 스테이지가 아닌 경우 다음 스테이지 정보 출력
                if (careerMng.IsPossibleMoveOpenNewStage())
                {
                    // 보스 스테이지 개방되기 전으로 이동
                    m_DragCam.SetCamSizeAndMoveCam(m_Player.transform.position,
                        Mathf.Lerp(m_DragCam.m_fMinViewCamSize, m_DragCam.m_fMaxViewCamSize, 0.5f),
                        m_fDuration);
                    // The camera zooms to the player first, then the player entry plays.
                    yield return new WaitForSeconds(m_fDuration);

                    yield return new WaitForSeconds(m_Player.PlayerEnterInWorldMap());

                    // Waits only when the player really moved to a new stage.
                    if (OpenNextStage())
                    {
                        while (m_bPlayStageAnimation)
                        {
                            yield return new WaitForFixedUpdate();
                        }
                    }
                }
                else
                {
                    // 마지막 스테이지의 경우 window는 팝업되지 않도록 예외 처리
                    ZpCareerMode_StageInfo stageInfo;
                    if (m_WorldMng.GetStageInfoFromEpisodStageNumber(nStartEpisodStage, out stageInfo))
                    {
                        m_DragCam.SetCamSizeAndMoveCam(GetMoveCameraPositionAtTarget(stageInfo.transform),
                            Mathf.Lerp(m_DragCam.m_fMinViewCamSize, m_DragCam.m_fMaxViewCamSize, 0.5f),
                            m_fDuration);
                        yield return new WaitForSeconds(m_fDuration);
                    }
                }
            }
            else
            {
                // 마지막 스페셜/히든 등장 연출 후 신규 에피소드 개방 팝업을 다시 띄우기 위한 부분
                // - ex: 에피소드17 히든 등장 연출 에피소드18 개방 이벤트 발생할 경우 남아 있어적용해야 함
                if (careerMng.IsOpenedHiddenStage(nStartEpisod) == false &&
                    careerMng.IsPossibleOpenHiddenStage(nStartEpisod) == true)
                {
                    // Same hidden stage opening as above, but the flag is left cleared afterwards.
                    m_WorldMng.OpenStage(nStartEpisod, 23);

                    while (m_bPlayStageAnimation)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    // 마지막 스테이지가 아닌 경우 다음 스테이지 정보 출력
                    if ( !careerMng.IsPossibleShowNextStage() )
                    {
                        ZpCareerMode_StageInfo stageInfo;
                        if (m_WorldMng.GetStageInfoFromEpisodStageNumber(nStartEpisodStage, out stageInfo))
                        {
                            m_DragCam.SetCamSizeAndMoveCam(GetMoveCameraPositionAtTarget(stageInfo.transform),
                                Mathf.Lerp(m_DragCam.m_fMinViewCamSize, m_DragCam.m_fMaxViewCamSize, 0.5f),
                                m_fDuration);
                            yield return new WaitForSeconds(m_fDuration);
                        }
                    }
                }
            }

            // prolog 또는 epilog cut scene 재생
            yield return StartCoroutine("CoroutinePlayTutorial", false);
        }
        // 이전에 캐리어 모드를 플레이하지 않았던 경우
        else
        {
            m_WorldMng.SetEnableStage(true, nStartEpisod, nStartStage, false);   // 첫 스테이지 오픈
            yield return new WaitForSeconds(0.2f);

            if (bOpenNewStage)
            {
                // 다음 스테이지가 즐겨찾기인 경우
                if (bOpenFavor || bPossibleOpenNextEpisod)
                {
                    ZpCareerMode_StageInfo stageInfo;
                    if (m_WorldMng.GetStageInfoFromEpisodStageNumber(nStartEpisodStage, out stageInfo))
                    {
                        ZpCareerMode_FavorStageInfo favorStageInfo = stageInfo as ZpCareerMode_FavorStageInfo;
                        // Only stages whose info is a ZpCareerMode_FavorStageInfo play the favour
                        // tween.
                        if (stageInfo != null && favorStageInfo != null)
                        {
                            // 플레이어 비활성화
                            m_Player.SetVisiblePlayer(false);
                            yield return new WaitForSeconds(m_fDuration);


                            float fDration = favorStageInfo.StartFavorStageTweenEffect( stageInfo.m_StageBtn.gameObject );
                            // Holds 2.2 s past the start tween, then waits for the end tween plus
                            // 0.2 s.
                            yield return new WaitForSeconds(fDration + 2.0f + 0.2f);
                            yield return new WaitForSeconds(favorStageInfo.EndFavorStageTweenEffect(stageInfo.m_StageBtn.gameObject) + 0.2f );

                            // PressButton_ShowStageWindow returns at once while
                            // m_bPlayStageAnimation is true, so the flag is cleared just for this
                            // call and then set again to hold Start until something clears it.
                            m_bPlayStageAnimation = false;
                            PressButton_ShowStageWindow(stageInfo.m_StageBtn.gameObject);

                            // 다음 팝업까지의 대기 연장
                            m_bPlayStageAnimation = true;
                            while (m_bPlayStageAnimation)
                            {
                                yield return new WaitForFixedUpdate();
                            }
                        }
                    }
                    else
                        Debug.LogError("## Careermode Open Next Episod Error : " + nStartEpisodStage);
                }
            }

            // 라이벌 애니메이션 출력
            if (ZpCareerManager.IsFavorStage(nStartStage) == false)
            {
                // 라이벌 애니메이션 출력
                m_WorldMng.ShowRankAnimation(nStartEpisodStage);
                // Same rank-based delay as above.
                int nRank = careerMng.GetCareerStageMyRank(nStartEpisodStage);
                yield return new WaitForSeconds((careerMng.GetCareerStageMyRank(nStartEpisodStage) > 0) ? nRank * 0.5f : 0.5f);//라이벌 정보가 많을수록 연출 지연
            }

            // prolog 또는 epilog cut scene 재생
            yield return StartCoroutine("CoroutinePlayTutorial", false);
        }

        m_DragCam.SetForceEnableSpringCam(true);
        // Without the tutorial, the player is hidden once the entry sequence ends.
        if (!bPlayTutorial)
        {
            m_Player.SetVisiblePlayer(false);
        }
        m_WorldMng.SetIsCareerModeStart(true);

        // 다음 에피소드 확인(다음 스테이지 오픈 처리)
        // 이쪽 조건문을 보면 즐겨찾기 통지와 다음 스테이지 통지가 동일하게 처리되는 것 같음
        bool bFavorNotice = ZpCareerManager.IsExistCareerNewEpisodNoti() && ZpCareerManager.IsFavorStage(careerMng.LastOpenStage);
        // With no favour notice and no next-stage popup, the flag is cleared and the selection
        // reset here.
        if (bFavorNotice == false && careerMng.ShowNextStage() == false)
        {
            ZpEventListener.Broadcast("SetStageAnimationFlag", false);
            if (m_DragCam)
                m_DragCam.SetUICameraEnable(true);
        }
        // A zero-duration move to the current position snaps the camera into the allowed area.
        m_DragCam.SetCamSizeAndMoveCam(m_DragCam.transform.position, 0.0f, 0.0f, true);  // 정상적이지 못한 위치 보정
        yield return new WaitForSeconds(0.2f);

        m_CareerUI.SetButtonsEnable(true);

        // 모든 연출이 끝난 후 즐겨찾기 통지 연출: 스테이지 버튼 선택시 즐겨찾기 창 열림
        if (bFavorNotice)
        {
            // CoroutineCompleteFavorNotice waits while this flag is true, so it must be cleared
            // before the notice starts.
            m_bPlayStageAnimation = false;
            // The notice targets the episode after the last opened one. If it does not start, the
            // flag is cleared.
            if (careerMng.FavorCompleteNotice(careerMng.LastOpenEpisod + 1) == false)
                ZpEventListener.Broadcast("SetStageAnimationFlag", false);
        }
        else
        {
            // 즐겨찾기 통지 갱신
            ZpCareerManager.SetCareerNewEpisodNoti(0);

            // 튜토리얼 완료 메시지 출력
            if (careerMng.IsPlayedTutorial() && bPlayTutorial == false)
            {
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
                                                 ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerMode_Tutorial_Completed_Message"),
                                                 ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerMode_Tutorial_Completed_Title"));
            }
        }
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }
    #endregion
    
    /// <summary>
    /// Clearing the flag also resets the selection, which re-enables buttons and the UI camera.
    /// </summary>
    void SetStageAnimationFlag(bool _bPlay)
    {
        // Stage 연출 중일 때는 선택 불가능하게 잠금
        m_bPlayStageAnimation = _bPlay;

        // '-' 버튼 호출 시 모든 연출이 완료된 후 덮어씌운 설정값으로 결과가 나온다
        if (!_bPlay)
            ResetSelectedStage();
        else
            if (m_DragCam && !_bPlay)
                m_DragCam.SetUICameraEnable(!_bPlay);
    }

    #region Only PC BASELIB TEST

    void Update()
    {
        if (!m_DragCam.enabled || m_bPlayStageAnimation || ZpGlobals.GlobalGUIIsNull() || !ZpGlobals.GlobalGUI.IsFadeInEnd())    // temp code : error
            return;

        // Escape, the back key on Android, opens the exit dialog only when no stage animation runs
        // and the fade-in has ended.
        if (Input.GetKeyUp(KeyCode.Escape))
            ZpGlobals.GlobalGUI.CreateExitDialog();
    }

    /// <summary>
    /// 스테이지 선택 이벤트
    /// </summary>
    /// <param name="_Target">Event부착된 오브젝트</param>
    void PressButton_ShowStageWindow(GameObject _Target)
    {
        // 연출 중이거나 멀티 터치인 경우 패스
        if (m_bPlayStageAnimation || Input.touchCount > 1 || (Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Ended))
        {
            // Ignored while an animation runs, while more than one finger is down, or until the
            // first touch has ended.
            return;
        }

        if (ZpGlobals.SceneManagerIsNull())
            ZpTaskBar.TaskBar().m_bTest = true;

        // 기존 스테이지 버튼 정보 변경 전에 활성화시키기
        ZpCareerMode_StageInfo stageInfo;
        // Pressing the already selected button does nothing. Selection changes only while
        // m_bEnableChangeSelected is true.
        if (m_bEnableChangeSelected && m_SelectedBtn != _Target && m_WorldMng != null &&
            m_WorldMng.GetStageInfoFromStageButtonObj(_Target, out stageInfo))
        {
            m_SelectedBtn = _Target;
            m_SelectedStage = stageInfo;

            // Favour stages are checked by stage number, but normal windows open by episode stage
            // number.
            if (ZpCareerManager.IsFavorStage(m_SelectedStage.GetStageNumber()) == true)
            {
                // 즐겨찾기 팝업
                ShowFavorDialog();
            }
            else
            {
                int nEpisodStage = m_SelectedStage.GetEpisodStageNumber();
                // 일반 팝업
                ShowStageWindow(nEpisodStage);
            }
        }
    }

    /// <summary>
    /// 스테이지 선택 창 닫기 이벤트
    /// </summary>
    public void PressButton_CloseStageWindow()
    {
        // 연출 중인 경우 패스
        if (m_bPlayStageAnimation)
        {
            return;
        }

        // Closes only a window in its shown state. Any show sequence still running is stopped
        // first.
        if (m_bEnableChangeSelected == false && m_CareerUI.StageWindow != null && m_CareerUI.StageWindow.IsShowState())
        {
            // 기존 스테이즈 백버튼 애니메이션 
            StopCoroutine("CoroutineShowStageWindow");
            StopCoroutine("CoroutineCloseStageWindow");
            StartCoroutine("CoroutineCloseStageWindow");
        }
    }

    /// <summary>
    /// 미개방 스테이지 선택 이벤트
    /// </summary>
    /// <param name="_Target">Event부착된 오브젝트</param>
    void PressButton_SelectLockStage(GameObject _Target)
    {
        // 연출 중인 경우 패스
        if (m_bPlayStageAnimation)
        {
            return;
        }

        // 기존 스테이지 버튼 정보 변경 전에 활성화시키기
        ZpCareerMode_StageInfo stageInfo;
        if (m_bEnableChangeSelected && m_SelectedBtn != _Target && m_WorldMng != null &&
            m_WorldMng.GetStageInfoFromStageButtonObj(_Target, out stageInfo))
        {
            // The stage is selected before the switch, but the button only in the NORMAL case.
            // BOSS, HIDDEN and DAILY_LIMITED set it inside PressButton_ShowStageWindow.
            m_SelectedStage = stageInfo;
			
            switch (ZpCareerManager.GetStageType(m_SelectedStage.GetStageNumber()))
            {
                case StageType.NORMAL:
                    // 강제개방 팝업
                    m_SelectedBtn = _Target;
                    StopCoroutine("CoroutineShowForcedOpenStagePopup");
                    StartCoroutine("CoroutineShowForcedOpenStagePopup", false);
                    break;
                case StageType.FAVOR:
                    // 즐겨찾기 에피소드 잠금 안내
                    ZpPopupDialogBase.m_bForceStartClickPos = true;
                    // Closing the box sends ResetSelectedStage, which drops the selection made
                    // above.
                    GameObject obj = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                                 "ResetSelectedStage", string.Empty,
                                                 ZpGlobalText.Instance.GetString("Favor_Lock_Notice_Message"),
                                                 ZpGlobalText.Instance.GetString("Title_Next_Episode_Unlock"));
                    break;
                case StageType.BOSS:
                case StageType.HIDDEN:
                case StageType.DAILY_LIMITED:
					PressButton_ShowStageWindow( _Target );
                    break;
            }
        }
    }

    #endregion


    #region NET_EVENT

    /// <summary>
    /// 다음 스테이지 연출
    /// </summary>
    void NET_CAREER_OPEN_NEXT_STAGE()
    {
        // 즐겨찾기 기능인 경우
        if (ZpCareerManager.IsFavorStage(ZpSingleton<ZpCareerManager>.instance.LastOpenStage))
        {
            // For a favour stage, stage 1 of the next episode is added and the favour dialog
            // closed. Any other stage opens the next stage in forced mode.
            ZpSingleton<ZpCareerManager>.instance.SetPossibleOpenNextEpisod();
            ZpSingleton<ZpCareerManager>.instance.AddNewOpenStage(
                ZpSingleton<ZpCareerManager>.instance.GetCreateStageInfo(
                   ZpCareerManager.GetEpisodStageWithIndex(ZpSingleton<ZpCareerManager>.instance.LastOpenEpisod + 1, 1)));
            ZpEventListener.Broadcast("CloseFavorDialog", true);

            ZpCareerManager.SetCareerNewEpisodNoti(0);
        }
        else
        {
            OpenNextStage(true);
        }
    }

    #endregion

    void NET_REQUEST_USERINFO(ZpPlayerManager.ZpSocialUser _Info)
    {
        ZpGlobals.GlobalGUI.CreateProfileDialog( _Info );
    }

    void NET_CAREER_SHOW_FAVOR_DIALOG( ZpParameter _param )
    {
        // The popup opens only with a non-empty parameter and with both the button and the stage
        // still selected.
        if ( _param != null && _param.Length() > 0
            && m_SelectedBtn != null && m_SelectedStage != null )
        {
            // 즐겨찾기로 OPEN된 경우의 예외 처리
            StartCoroutine( "CoroutineShowFavorPopup", _param );
        }
    }
    #endregion      // NET_EVENT

    public void FavorCompleteNotice( int _nEpisodStage )
    {
        StopCoroutine( "CoroutineCompleteFavorNotice" );
        StartCoroutine( "CoroutineCompleteFavorNotice", _nEpisodStage );
    }

    #region In-Out-Put Device Softkeyboard


    void OnGUI()
    {
        if ( m_Keyboard != null )
        {
            // Once the keyboard is done, the value is applied and the keyboard cleared, and the
            // soft keyboard is closed 0.5 s later. While typing, the label mirrors the text.
            if ( m_Keyboard.done )
            {
                InputFromDevice( m_Keyboard.text );

                m_Keyboard = null;

                StartCoroutine("SoftKeyboardClosing");
            }
            else
            {
                LabelSelected.text = m_Keyboard.text;
            }
        }
    }

    IEnumerator SoftKeyboardClosing()
    {
        yield return new WaitForSeconds(0.5f);
        ZpSingleton<PlatformManager>.instance.CloseSoftKeyboard();
    }

    public void InputFromDevice( string _str )
    {
        if ( _str == string.Empty )
            _str = LabelSelected.text;

        LabelSelected.text = _str;
        float fValue = 0.0f;
        // float.TryParse uses the device's current culture, so the decimal separator follows its
        // locale. A failed parse changes no camera value but leaves the label text.
        if ( float.TryParse( _str, out fValue ) == true )
        {
            if ( LabelSelected == ZoomSpeed )
                m_DragCam.orthoZoomSpeed = ( fValue );
            else if ( LabelSelected == ZoomMinSize )
                m_DragCam.m_fMinCamSize = ( fValue );
            else if ( LabelSelected == ZoomMaxSize )
                m_DragCam.m_fMaxCamSize = ( fValue );
            else if ( LabelSelected == DragAmount )
                m_DragCam.momentumAmount = ( fValue );
            else if ( LabelSelected == CenterOffset_X )
                m_DragCam.gameObject.GetComponent<ZpUIDragCameraCenter>().m_CenterOffset.x = (fValue);
            else if ( LabelSelected == CenterOffset_Y )
                m_DragCam.gameObject.GetComponent<ZpUIDragCameraCenter>().m_CenterOffset.y = (fValue);
            else if ( LabelSelected == DoubleClickDist )
                m_DragCam.m_fDoubleClickDist = fValue;
        }
        else
            Debug.Log( "float value parse failed : " + _str );
    }
    public void EditIntroduce()
    {
        TouchScreenKeyboard.hideInput = false;
        // The field opens empty with the current value only as placeholder. That is why
        // InputFromDevice treats an empty string as keeping the label text.
        m_Keyboard = TouchScreenKeyboard.Open( string.Empty, TouchScreenKeyboardType.NumberPad, true, false, false, false, LabelSelected.text );
    }

    void InitLabels()
    {
        // Called from Start only when isUseSetting is on.
        ZoomSpeed.text      = m_DragCam.orthoZoomSpeed.ToString();
        ZoomMinSize.text    = m_DragCam.m_fMinCamSize.ToString();
        ZoomMaxSize.text    = m_DragCam.m_fMaxCamSize.ToString();
        DragAmount.text     = m_DragCam.momentumAmount.ToString();
        // The drag camera must carry a ZpUIDragCameraCenter component for the centre offsets.
        CenterOffset_X.text = m_DragCam.gameObject.GetComponent<ZpUIDragCameraCenter>().m_CenterOffset.x.ToString();
        CenterOffset_Y.text = m_DragCam.gameObject.GetComponent<ZpUIDragCameraCenter>().m_CenterOffset.y.ToString();
        DoubleClickDist.text    = m_DragCam.m_fDoubleClickDist.ToString();
    }

    void OnShowSetting( bool _Check )
    {
        NGUITools.SetActive(SettingLabelObj, _Check);
    }

    void OnPress_ZoomSpeed()
    {
        LabelSelected = ZoomSpeed;
        EditIntroduce();
    }

    void OnPress_ZoomMinSize()
    {
        LabelSelected = ZoomMinSize;
        EditIntroduce();
    }

    void OnPress_ZoomMaxSize()
    {
        LabelSelected = ZoomMaxSize;
        EditIntroduce();
    }

    void OnPress_DragAmount()
    {
        LabelSelected = DragAmount;
        EditIntroduce();
    }

    void OnPress_CenterOffset_X()
    {
        LabelSelected = CenterOffset_X;
        EditIntroduce();
    }

    void OnPress_CenterOffset_Y()
    {
        LabelSelected = CenterOffset_Y;
        EditIntroduce();
    }

    void OnPress_DoubleClickDist()
    {
        LabelSelected = DoubleClickDist;
        EditIntroduce();
    }

    #endregion
}
