/*
 * Shows one reward card as a stack of UIPanel box steps (closed, open, opening, item view) that
 * fade in and out to animate a pick. The popup controller sets the reward shown and enables the
 * tap collider. It then calls StartPickEffect to play the open and reveal sequence,
 * DisableRewardCard for cards left closed, InitArrayBoxForRepick to close a box again, and
 * DisableBox to fade one away. Most step changes go through FadeInOutBoxStepObj.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIRaceResult_RewardGacha_Card : MonoBehaviour
{
    public BoxCollider button_collider;
    public UITexture tex_reward_item;
    public UILabel txt_reward_name;
    public UILabel txt_reward_count;

    public UISprite spriteClass;

    public GameObject objRare;

    public GameObject ShineEffect;

    public UIPanel[] m_arrayBoxStep;

    /// <summary>
    /// Each value indexes m_arrayBoxStep. MAX stands for no step, and FadeInOutBoxStepObj skips it.
    /// </summary>
    enum eBOX_STEP
    {
        CLOSE   = 0,
        OPEN    = 1,
        OPENNING = 2,
        ITEM_VIEW = 3,
        MAX = 4,
    };

    void Awake()
    {
        ShineEffect.SetActive(false);
        // Taps are ignored until the controller calls EnableButton(true).
        button_collider.enabled = false;
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void InitCardRewardInfo( AldaRo.KMProductItem info)
    {
        InitArrayBoxStep();

        SetRewardInfo(info);
        
        StartUI();
    }

    void InitArrayBoxStep()
    {
        // Cards without step panels skip the box setup entirely.
        if( m_arrayBoxStep.Length == 0 )
        {
            return;
        }

        // All panels are hidden at once at alpha 0, then only the closed box fades in.
        for( int i=0; i < m_arrayBoxStep.Length; i++ )
        {
            m_arrayBoxStep[i].gameObject.SetActive(false);
            m_arrayBoxStep[i].alpha = 0.0f;
        }

        DisableEffect();

        FadeInOutBoxStepObj( eBOX_STEP.MAX, eBOX_STEP.CLOSE );
    }

    public void InitArrayBoxForRepick()
    {
        if( m_arrayBoxStep.Length == 0 )
        {
            return;
        }

        // CLOSE and OPEN are cut to hidden at once. OPENNING and ITEM_VIEW fade out in the
        // coroutine, before CLOSE fades back in.
        m_arrayBoxStep[ (int) eBOX_STEP.CLOSE].gameObject.SetActive(false);
        m_arrayBoxStep[ (int) eBOX_STEP.CLOSE].alpha = 0.0f;
 
        m_arrayBoxStep[ (int) eBOX_STEP.OPEN].gameObject.SetActive(false);
        m_arrayBoxStep[ (int) eBOX_STEP.OPEN].alpha = 0.0f;

        DisableEffect();

        StopCoroutine("CoroutineInitArrayBoxForRepick");    
        StartCoroutine("CoroutineInitArrayBoxForRepick");    
    }

    public void DisableBox()
    {
        if (m_arrayBoxStep.Length == 0)
        {
            return;
        }

        DisableEffect();
        EnableButton(false);

        // OPEN is not faded here, but DisableAllBox deactivates every panel once the ITEM_VIEW
        // fade ends.
        FadeInOutBoxStepObj(eBOX_STEP.CLOSE, eBOX_STEP.MAX);
        FadeInOutBoxStepObj(eBOX_STEP.OPENNING, eBOX_STEP.MAX);
        TweenAlpha t = FadeInOutBoxStepObj(eBOX_STEP.ITEM_VIEW, eBOX_STEP.MAX);

        t.eventReceiver = this.gameObject;
        t.callWhenFinished = "DisableAllBox";   
    }


    void DisableAllBox()
    {
        for (int i = 0; i < m_arrayBoxStep.Length; i++)
        {
            m_arrayBoxStep[i].gameObject.SetActive(false);
        }
    }
    
    void SetRewardInfo( AldaRo.KMProductItem info )
    {
        // Nothing on the card changes while AssetM is null.
        if( ZpGlobals.AssetM != null)
        {
            txt_reward_count.gameObject.SetActive(true);

            string _strSpritePath = string.Empty;
            string _sIconName = string.Empty;
            string _strName = string.Empty;

            // ItemType 3 takes the goods path: ItemID 3 uses the GOODS_STAR icon with
            // Cash_TaskTitle text, and any other ID uses GOODS_GOLD with GameMoney_TaskTitle.
            // Other types take their icon and name from the item databases.
            if (info.ItemType == 3)
            {
                _strSpritePath = ZpItemUtil.GetItemResourcePath(ItemType.GOODS);

                if (info.ItemID == 3)
                {
                    _strSpritePath += "GOODS_STAR";
                    _strName = ZpGlobalText.Instance.GetString("Cash_TaskTitle");
                }
                else
                {
                    _strSpritePath += "GOODS_GOLD";
                    _strName = ZpGlobalText.Instance.GetString("GameMoney_TaskTitle");
                }
            }
            else
            {

                _strSpritePath = ZpItemUtil.GetItemResourcePath(info.ItemID);
                _sIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(info.ItemID, KEY_ITEMDB.s_Icon.ToString());
                _strSpritePath += _sIconName;

                _strName = (string)ZpItemDB.Instance.GetItemDB(info.ItemID, KEY_ITEMDB.s_Name.ToString());
            }

            tex_reward_item.mainTexture = (Texture)ZpGlobals.AssetM.LoadIconTexture(_strSpritePath);
            txt_reward_name.text = _strName;
            txt_reward_count.text = "[ " + ZpUIHelper.GetValueToCommaNumber(info.Quantity) + " ]";
            // ItemType 1 hides the quantity label set just above.
            if (info.ItemType == 1)
            {
                txt_reward_count.gameObject.SetActive(false);
            }

            if (spriteClass != null)
            {
                ZpItemUtil.SetItemClassIcon(ref spriteClass, info.ItemID, false);
            }

            if (objRare != null)
            {
                ZpItemUtil.SetRareItemIcon(objRare, info.ItemID);
            }
        }
    }

    IEnumerator CoroutineInitArrayBoxForRepick()
    {
        FadeInOutBoxStepObj(eBOX_STEP.OPENNING, eBOX_STEP.MAX);

        // Waits for the ITEM_VIEW fade (0.2s) before the closed box fades back in.
        yield return new WaitForSeconds(FadeInOutBoxStepObj(eBOX_STEP.ITEM_VIEW, eBOX_STEP.MAX).duration);

        FadeInOutBoxStepObj(eBOX_STEP.MAX, eBOX_STEP.CLOSE);     
    }

    public void StartUI()
    {
    }

    TweenAlpha FadeInOutBoxStepObj(eBOX_STEP _eHideStep, eBOX_STEP _eShowStep)
    {
        TweenAlpha m_AlphaTween = null;         // Return

        // Returns the show tween when a show step is given, otherwise the hide tween, or null when
        // neither step is within the array.
        if (_eHideStep != eBOX_STEP.MAX)
        {
            if ((int)_eHideStep < m_arrayBoxStep.Length)
            {
                ZpLog.Normal(ZpLog.E_Category.Product, "Hide box step - " + _eHideStep);

                // A hidden step stays active at alpha 0; only DisableAllBox and the init methods
                // deactivate panels.
                m_AlphaTween = TweenAlpha.Begin(m_arrayBoxStep[(int)_eHideStep].gameObject, 0.2f, 0.0f);

                m_AlphaTween.method = UITweener.Method.EaseInOut;
            }
        }

        if (_eShowStep != eBOX_STEP.MAX)
        {
            if ((int)_eShowStep < m_arrayBoxStep.Length)
            {
                ZpLog.Normal(ZpLog.E_Category.Product, "Show box step - " + _eShowStep);

                m_arrayBoxStep[(int)_eShowStep].gameObject.SetActive(true);
                
                m_AlphaTween = TweenAlpha.Begin(m_arrayBoxStep[(int)_eShowStep].gameObject, 0.2f, 1.0f);

                m_AlphaTween.method = UITweener.Method.EaseInOut;
            }
        }

        return m_AlphaTween;
    }

    public void StartPickEffect(AldaRo.KMProductItem info )
    {
        EnableButton(false);

        SetRewardInfo(info);

        FadeInOutBoxStepObj( eBOX_STEP.CLOSE, eBOX_STEP.OPEN );

        ShineEffect.SetActive(true);

        // Needs a ZpPlaySound component on the card; sound index 0 plays on every pick.
        ZpPlaySound pc = this.gameObject.GetComponent<ZpPlaySound>();
        pc.PlaySoundByIndex(0);

        StopCoroutine("CoroutinePickEffectStep");
        // Timeline: CLOSE fades to OPEN now, OPEN fades to OPENNING after 0.5s, and ITEM_VIEW
        // fades in 0.3s later.
        StartCoroutine("CoroutinePickEffectStep", info);
    }

    IEnumerator CoroutinePickEffectStep(AldaRo.KMProductItem info)
    {
        yield return new WaitForSeconds(0.5f);
        SecondPickEffect(info);
        
        yield return new WaitForSeconds(0.3f);
        ThirdPickEffect(info);
    }

  

    public void SecondPickEffect(AldaRo.KMProductItem info)
    {  
        EnableButton(false);

        FadeInOutBoxStepObj( eBOX_STEP.OPEN, eBOX_STEP.OPENNING );
    }

    public void ThirdPickEffect(AldaRo.KMProductItem info)
    {       
        // OPENNING is left visible under the item view.
        FadeInOutBoxStepObj( eBOX_STEP.MAX, eBOX_STEP.ITEM_VIEW );
    }

    /// <summary>
    /// Loads the reward face and turns off the shine but changes no box step, so the card stays
    /// closed.
    /// </summary>
    public void DisableRewardCard(AldaRo.KMProductItem info )
    {
        EnableButton(false);

        SetRewardInfo(info);

        ShineEffect.SetActive(false);
    }

    public void EnableMask(bool is_active)
    {
    }

    public void DisableEffect()
    {
        ShineEffect.SetActive(false);
    }

    public void EnableButton(bool is_active)
    {
        button_collider.enabled = is_active;
    }

  
}
