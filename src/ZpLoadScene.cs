using UnityEngine;
#if !UNITY_WP8
using System.Collections.Generic;
#endif
using System;
using System.Collections;


public class ZpLoadScene : MonoBehaviour
{
    public class UserStory
    {
        public bool m_ShowPicture;                      //스토리 아름이 보이게 할까요
        public string m_PlaformID;                      //페이스북 계정아이디
        public string m_Message;                        //스토리 내용
        public string m_ImageURL;                       //게시하는 사람 프로파일 사진	
    }


    private const float m_ConstTooltipChangeTime = 5.0f;        // 5초에 한번씩 체인지

    public UISprite m_TipImg;

    public UILabel m_tipTitle;
    public UILabel[] m_tipInfo;

    public GameObject m_TipInTip;
    public UILabel m_TipInTipInfo;

    public UISprite spr_text_loading;
    public UISprite spr_texT_tip;

    // 중앙 회전자
    public GameObject m_objRotateCircleRoot;
    public GameObject m_RotateCircle;

    public static ZpAssetManager.KIND ms_NextSceneAsset;
    public static ZpAssetManager.KIND ms_PrevSceneAsset = 0;
    public static string ms_SceneNameOnLoaderScene = null;

    static GameObject ms_PrefabGM = null;

    ZpPopupDialogBase m_ExitDialog = null;

    public void SetGameTipInfo()
    {
        tagGameplayTipInfo tips;
        int key = UnityEngine.Random.Range(1, 3);

        if (ZpGlobals.s_ScriptCSVDataPool.IfGameplayTipInfo.TryGetValue(key, out tips))
        {
            string pictureName = tips.icon;

            m_TipImg.spriteName = pictureName;

            m_tipTitle.text = tips.title;
            string tip_discription = string.Empty;

            for (int i = 0; i < 3; i++)
            {
                tip_discription += tips.descriptoin[i]; 
            }

            m_tipInfo[0].text = tip_discription;
            Debug.Log("RandomGameTip : " + tips.descriptoin[3]);
            m_TipInTipInfo.text = tips.descriptoin[3];

            if (tips.type_tip == 1) // 인팁 출력 여부
            {
                NGUITools.SetActive(m_TipInTip, true);
            }
            else
            {
                NGUITools.SetActive(m_TipInTip, false);
            }
        }
    }

    void Start()
    {
        ZpSingleton<ZpDownloadTextureManager>.instance.DestroyDownloadTexture();
        SetGameTipInfo();

        
        StopCoroutine("CoroutineLoad");
        StartCoroutine("CoroutineLoad", ms_SceneNameOnLoaderScene);

        spr_text_loading.MakePixelPerfect();
        spr_texT_tip.MakePixelPerfect();

        iTween.RotateBy(m_RotateCircle, iTween.Hash("z", 1.0f, "looptype", iTween.LoopType.loop));

        Debug.Log("ZpLoadScene.ms_SceneNameOnLoaderScene : " + ms_SceneNameOnLoaderScene);
        if (!ZpGlobals.SceneManagerIsNull())
        {
            DontDestroyOnLoad(this.gameObject);
            DontDestroyOnLoad(m_objRotateCircleRoot); // 튜토리얼 씬 로딩 시도시 버튼 누르기 불가한 현상 있어서 추가
            ZpGlobals.SceneM.m_RootOfLoader = this.gameObject;
        }

        ZpNotification.SetEnableShowNoti(false);
        ZpRewardNotification.SetEnableShowNoti(false);
    }

    void LoadGM()
    {
        if (!ms_PrefabGM)
        {
            ms_PrefabGM = Resources.Load("@GM") as GameObject;
        }
    }

    void UnloadGM()
    {
        ms_PrefabGM = null;

        Resources.UnloadUnusedAssets();
    }

    IEnumerator CoroutineLoad(string InSceneName)
    {
        // fade in
        float fDuration = 0.3f;

        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.FadeIn(fDuration);
        }
        
        yield return new WaitForSeconds(fDuration);
        Resources.UnloadUnusedAssets();

        yield return null;

        Debug.Log("@@@@@ LoadScene : " + InSceneName);
        AsyncOperation operation = Application.LoadLevelAsync(InSceneName);
        yield return operation;

        Debug.Log(ms_NextSceneAsset);
        switch (ms_NextSceneAsset)
        {
            case ZpAssetManager.KIND.TRACK:     
                LoadGM();
                yield return null;
                GameObject.Instantiate(ms_PrefabGM);
                yield return null;
                break;

            case ZpAssetManager.KIND.LOBBY:     UnloadGM(); break;
            case ZpAssetManager.KIND.CAREERMODE: UnloadGM(); break;
            case ZpAssetManager.KIND.WAIT_ROOM: UnloadGM(); break;
        };
    }

    void OnDestroy()
    {
        Debug.Log("ZpLoadScene::OnDestroy()");
        ms_SceneNameOnLoaderScene = string.Empty;

        if (m_ExitDialog != null)
        {
            m_ExitDialog.PressButton_Close();
            m_ExitDialog = null;
        }

        Destroy(m_objRotateCircleRoot);

        if (!ZpGlobals.GlobalGUIIsNull())
        {            
            ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE, false);
        }        
    }
}
