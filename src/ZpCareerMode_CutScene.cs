/*
 * Plays a stage cut scene in a popup: a character portrait slides in from the left or right edge
 * while dialogue lines type into a label below it. ShowCutScene fetches the entries for a stage
 * and type from the career manager and starts the coroutine, or destroys the popup when there are
 * none. The coroutine walks the entries, swapping the portrait whenever its resource or side
 * changes, types each line and waits up to 2 s for a key press. At the end it plays the map music,
 * slides the pieces out and closes; m_bEndCutScene becomes true only in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpCareerMode_CutScene : ZpPopupDialogBase
{
    //*********************************************************************
	// Const
	//*********************************************************************
    const string strBossTextKey = "CareerCutSceneText_Boss";
    /// <summary>
    /// GetMessageText appends a number to these keys, for example the boss key with 2 gives
    /// "CareerCutSceneText_Boss2".
    /// </summary>
    const string strHiddenTextKey = "CareerCutSceneText_Hidden";
    //*********************************************************************
	// Variable
	//*********************************************************************
    
    // UIComponent
    public UITexture    m_BossTexture;
    public UILabel      m_LabelDesc;
    public Transform    m_transformBG;

    // Value
    int m_nEpisodStage;
    bool m_bEndCutScene;
    /// <summary>
    /// Off-screen spot for the text panel, 200 units below its shown position at the origin.
    /// </summary>
    readonly Vector3 vMessageHidePos = new Vector3(0f, -200f, 0f);
    /// <summary>
    /// Side that CloseCutScene slides the portrait toward. It holds the old side during a slide-out
    /// and the new side afterwards.
    /// </summary>
    bool m_bRight;
    List<tagCareerCutScene> m_listDialogue;

//*********************************************************************
// Property
//*********************************************************************

    public bool GetIsEndCutScene { get { return m_bEndCutScene; } }

//*********************************************************************
// Initialize
//*********************************************************************

    void Awake()
    {
        base.Initialize(true);        	
    }

    void OnDestroy()
    {
        base.OnDestroy();

        // Callers poll GetIsEndCutScene, and because the flag is set only here it turns true once
        // the popup object is destroyed.
        m_bEndCutScene = true;
    }
//*********************************************************************
// Method
//*********************************************************************

    public bool ShowCutScene(int _nEpisodStage, eCareerCutSceneType _eType)
    {
        ZpCareerManager CareerManager = ZpSingleton<ZpCareerManager>.instance;
        m_nEpisodStage = _nEpisodStage;
        m_listDialogue = CareerManager.GetCareerCutSceneInfo.GetCareerCutSceneData(_nEpisodStage, _eType);
        // With null or empty data the popup is destroyed at once and false is returned, so the
        // caller must not keep using it.
        if (m_listDialogue == null || m_listDialogue.Count < 1)
        {
            NGUITools.Destroy(this.gameObject);
            return false;
        }
        else
            m_LabelDesc.text = string.Empty;

        // Stopping by name first keeps a second ShowCutScene call from running two sequences at
        // once.
        StopCoroutine("CoroutineShowCutScene");
        StartCoroutine("CoroutineShowCutScene");
        return true;
    }

    /// <summary>
    /// HIDDEN uses the hidden key; BOSS, FAVOR and every other stage type fall through to the boss
    /// key.
    /// </summary>
    string GetMessageText(StageType _StageType, int _nNumber)
    {
        switch (_StageType)
        {
            case StageType.HIDDEN:
                {
                    return strHiddenTextKey + _nNumber.ToString();
                }
            case StageType.BOSS:
            case StageType.FAVOR:
            default:
                {
                    return strBossTextKey + _nNumber.ToString();
                }
        }
    }

    IEnumerator CoroutineShowCutScene()
    {
        Transform labelParent = m_LabelDesc.transform.parent;
        Transform textureParent = m_BossTexture.transform.parent;
        // Music is chosen from the first entry alone.
        PlayCutSceneSound(m_nEpisodStage, m_listDialogue[0].eType, m_listDialogue[0].eShowType);

        bool bPrevRight = m_listDialogue[0].bRight;
        string strPrevResource = m_listDialogue[0].strResourceName;
        m_LabelDesc.text = string.Empty;
        // The first portrait is loaded and parked at its side's hide position, and the label is
        // parked below, so both slide in from hidden after the 0.4 s pause.
        LoadCharacterTexture(m_listDialogue[0].strResourceName);
        TextureHide(bPrevRight);
        labelParent.localPosition = vMessageHidePos;
        yield return new WaitForSeconds(0.4f);

        float fDuration = 0.2f;
        // Label and portrait slide in together over 0.2 s.
        TweenPosition.Begin(labelParent.gameObject, fDuration, Vector3.zero).method = UITweener.Method.EaseIn;
        TweenPosition.Begin(textureParent.gameObject, fDuration, GetTextureShowPosition(bPrevRight)).method = UITweener.Method.EaseIn;
        for (int i = 0; i < m_listDialogue.Count; i++)
        {
            m_LabelDesc.text = string.Empty;
            // The first entry matches its own previous values and never enters here. Later, a new
            // resource or side slides the old portrait out toward the old side, waits 0.3 s, then
            // places the new texture at the new side's hide position and slides it in.
            if (strPrevResource != m_listDialogue[i].strResourceName || bPrevRight != m_listDialogue[i].bRight)
            {
                m_bRight = bPrevRight;
                bPrevRight = m_listDialogue[i].bRight;
                strPrevResource = m_listDialogue[i].strResourceName;
                CloseCutScene(fDuration, false);
                yield return new WaitForSeconds(fDuration + 0.1f);
                m_bRight = bPrevRight;
                LoadCharacterTexture(m_listDialogue[i].strResourceName);
                TextureHide(m_bRight);
                TweenPosition.Begin(textureParent.gameObject, fDuration, GetTextureShowPosition(m_bRight)).method = UITweener.Method.EaseIn;
            }

            yield return new WaitForSeconds(0.4f);

            List<string> listDialogue = m_listDialogue[i].listDialogue;
            for (int j = 0; j < listDialogue.Count; j++)
            {
                // Waits until the line finishes typing or is cut short by a key press.
                yield return StartCoroutine("CoroutineSystemMsgTyping", listDialogue[j]);
                yield return new WaitForEndOfFrame();

                float fTime = 0.0f;
                float fNextCheckDuration = 2.0f;
                // Holds each line up to 2 s, ending early on a key press. The frame yielded before
                // the first check keeps the press that skipped typing from also skipping this
                // wait, since anyKeyDown is true only in the frame of the press.
                while(fNextCheckDuration>fTime)
                {
                    yield return 0;
                    if (Input.anyKeyDown)
                        break;

                    fTime += Time.deltaTime;
                }
                yield return new WaitForEndOfFrame();
            }

            // Every entry after the first gets an extra wait of up to 1 s, also skippable by a
            // key.
            if (i > 0)
            {
                float fTime = 0.0f;
                float fNextCheckDuration = 1.0f;
                while (fNextCheckDuration > fTime)
                {
                    yield return 0;
                    if (Input.anyKeyDown)
                        break;

                    fTime += Time.deltaTime;
                }
                yield return new WaitForEndOfFrame();
            }
        }

        // Records the last side so the final slide-out moves toward the side the last portrait
        // occupies.
        m_bRight = bPrevRight;
        ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Career_Map);
        // PressButton_Close is called right after the 0.4 s slide-out tweens start, not after they
        // end.
        CloseCutScene(0.4f, true);
    }

    /// <summary>
    /// SELECT_STAGE and ENTER_STAGE pick music by stage kind; PLAY_RESULT picks win or lose. Any
    /// other show type leaves the current music playing.
    /// </summary>
    void PlayCutSceneSound(int stage_idx, eCareerCutSceneType _eType, eCareerCutSceneShowType showtype)
    {
        if (showtype == eCareerCutSceneShowType.SELECT_STAGE 
            || showtype == eCareerCutSceneShowType.ENTER_STAGE)
        {
            if (ZpCareerManager.IsBossStage(stage_idx))
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Career_CutScene_Boss);
            else if (ZpCareerManager.IsHiddenStage(stage_idx))
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Career_CutScene_Hidden);
            else
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Career_CutScene_Normal);
        }
        else if (showtype == eCareerCutSceneShowType.PLAY_RESULT)
        {
            if (_eType == eCareerCutSceneType.PLAYER_WIN)
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Career_CutScene_Win);
            else
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Career_CutScene_Lose);
        }
    }

    /// <summary>
    /// The portrait always slides out toward m_bRight's side; the label moves away and the popup
    /// closes only when _ClosePopup is true.
    /// </summary>
    void CloseCutScene(float _fDuration, bool _ClosePopup)
    {
        TweenPosition.Begin(m_BossTexture.transform.parent.gameObject, _fDuration, GetTextureHidePosition(m_bRight)).method = UITweener.Method.EaseOut;

        if (_ClosePopup)
        {
            TweenPosition.Begin(m_LabelDesc.transform.parent.gameObject, _fDuration, vMessageHidePos).method = UITweener.Method.EaseOut;
            PressButton_Close();
        }
    }

    protected override void Close()
    {
        base.Close();

        // Episode stage 101 alone also calls ShowGuideHiddenStage(false) after the base close.
        if (m_nEpisodStage == 101)
        {
            ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.ShowGuideHiddenStage(false);
        }
    }

    /// <summary>
    /// Builds the path from the cut-scene texture folder plus the resource name. If no texture
    /// loads, the previous texture and scale stay. Otherwise the scale is 1.7 times the pixel size,
    /// so a 200x300 texture becomes 340x510.
    /// </summary>
    void LoadCharacterTexture(string _strResource)
    {
        string strPath = ZpItemUtil.GetTexturePath(TexturePath.CAREERMODE_CUTSCENE) + _strResource;
        Texture2D Texture = ZpGlobals.AssetM.LoadIconTexture(strPath);
        if (Texture)
        {
            m_BossTexture.mainTexture = Texture;
            m_BossTexture.transform.localScale = new Vector3(Texture.width * 1.7f, Texture.height * 1.7f, 1f);
        }
    }

    void TextureHide(bool _bRight)
    {
        m_BossTexture.transform.parent.localPosition = GetTextureHidePosition(_bRight);
    }

    /// <summary>
    /// x becomes plus or minus (half the background x scale + half the portrait width), keeping y
    /// and z. For example, a background of 1280 and a portrait of 340 give 640 + 170 = 810.
    /// </summary>
    Vector3 GetTextureHidePosition(bool _bRight)
    {
        float fBaseWidth = (m_transformBG.localScale * 0.5f).x;
        float fTextureSize = GetTextureWidthHalfSize();

        Vector3 vHidePos = m_BossTexture.transform.parent.localPosition;
        vHidePos.x = _bRight ? fBaseWidth + fTextureSize : -(fBaseWidth + fTextureSize);
        return vHidePos;
    }

    /// <summary>
    /// Works from the parent's current x, which is the hide position because TextureHide runs just
    /// before each use. It moves inward by a full portrait width: on the right, 810 - 340 = 470.
    /// </summary>
    Vector3 GetTextureShowPosition(bool _bRight)
    {
        float fTextureWidth = m_BossTexture.transform.localScale.x;
        Vector3 vHidePos = m_BossTexture.transform.parent.localPosition;
        vHidePos.x += _bRight ? -fTextureWidth : fTextureWidth;
        return vHidePos;
    }

    float GetTextureWidthHalfSize()
    {
        return m_BossTexture.transform.localScale.x * 0.5f; ;
    }

    /// <summary>
    /// Adds one character every 0.04 s of real time, unaffected by timeScale. A backslash is
    /// skipped and the character after it is replaced by a newline, so "ab\ncd" types as "ab", a
    /// line break, then "cd". A key press stops typing, and the label then gets GetTypedText of the
    /// whole string.
    /// </summary>
    IEnumerator CoroutineSystemMsgTyping(string _strDialogue)
    {
        string textDisplay = string.Empty;
        bool isFindEnter = false;

        for (int i = 0; i < _strDialogue.Length; ++i)
        {
            if (Input.anyKeyDown)
                break;

            char text = _strDialogue[i];

            if (text == '\\')
            {
                isFindEnter = true;
                continue;
            }

            if (isFindEnter)
            {
                isFindEnter = false;
                textDisplay += "\n";
            }
                
            else
                textDisplay += text;

            m_LabelDesc.text = textDisplay;

            float AStartTime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup - AStartTime < 0.04f)
            {
                yield return null;

                if (Input.anyKeyDown)
                    break;
            }
        }

        m_LabelDesc.text = ZpUIHelper.GetTypedText(_strDialogue);
    }
}
