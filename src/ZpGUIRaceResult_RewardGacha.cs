/*
 * Runs the post-race reward pick popup. CreateRaceRewardGachaPop loads the prefab, hands it three
 * rewards and starts the sequence. Cards drop in and spread out, then a pick countdown runs. A tap
 * or the timeout opens one card, after which a wait countdown, an OK button and a coupon or paid
 * repick button appear. A repick sends a network request, and the InitializeRepick event then
 * restarts the pick on the cards not yet opened. OK, or the wait timeout, reports completion,
 * shrinks the popup and destroys it; Update drives both countdowns.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIRaceResult_RewardGacha : MonoBehaviour
{
    public GameObject obj_root;
    public GameObject obj_bg;

    public ZpUIButton obj_repick_button;        // 다시뽑기 버튼
    public GameObject obj_OK_button;            // OK 버튼

    public GameObject obj_coupon_button;        // 쿠폰 버튼

    public GameObject obj_pickMessage;

    public UILabel txt_pick_count;

    public UILabel txt_repick_price;            // 다시뽑기 비용
    public UILabel txt_OK;

    public UILabel txt_pick_count_desc;
    public UILabel txt_pick_select_desc;

    /// <summary>
    /// Number of cards in play, handled for 1 to 3 by the switch statements. Awake clamps it to the
    /// card array length. With 1, only card index 1 (the centre card) is used.
    /// </summary>
    public int m_nUseBoxCount = 1;

    /// <summary>
    /// Indexed directly at 0, 1 and 2 by several methods, so it must hold at least three cards.
    /// </summary>
    public ZpGUIRaceResult_RewardGacha_Card[] RewardCardArray;

    public GameObject obj_WaitingMessage;
    public UILabel txt_wait_count;
    public UILabel txt_wait_desc;

    public UILabel[] txt_OneMore_desc;           //하나더 뽑기 문구

    public UISprite spr_title;


    bool is_start_pick = false;                 // 기회 시작
    bool isRepick = false;                      // 다시 뽑기 했는지.
    float pick_count = 0;                       // 뽑기 시간

    /// <summary>
    /// The three rewards. Index 0 is revealed by the first pick and index 1 by the second pick.
    /// Index 2 goes on the card left unchosen. This holds whichever card the player taps.
    /// </summary>
    AldaRo.KMProductItem[] Reward_Info = new AldaRo.KMProductItem[3];

    /// <summary>
    /// Card index opened by the first pick, or -1 while none has been. The repick round skips this
    /// card.
    /// </summary>
    int first_pick_num = -1;

    bool is_start_wait = false;                 // 대기 시작
    float wait_count = 0;                       // 대기 시간

    public ZpGUICountDownNumbers count_down;

    /// <summary>
    /// Stops a second OpenCardRewardSetting until InitializeRepick clears it, so a tap and the
    /// timeout cannot both open a card in one round.
    /// </summary>
    bool is_OpenCardSetting = false;

    static public bool CreateRaceRewardGachaPop(AldaRo.KMProductItem[] reward_info)
    {
        // Refuses while the main menu scene exists, returning false without loading anything.
        if ((ZpGlobals.SceneM.MainMenuScene) != null)
        {
            return false;
        }

        GameObject obj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefebIngame_Materials");

        ZpGUIRaceResult_RewardGacha return_gacha = null;

        if (obj != null)
        {
            return_gacha = obj.GetComponent<ZpGUIRaceResult_RewardGacha>();
        }

        // False when the prefab failed to load or lacks this component.
        if (return_gacha == null)
        {
            return false;
        }

        // Rewards must be stored before InitializeRewradCardList shuffles them onto the cards.
        return_gacha.InitRewardInfo(reward_info);

        return_gacha.InitializeRewradCardList();

        return true;
    }

    void InitRewardInfo(AldaRo.KMProductItem[] reward_info)
    {
        Reward_Info = reward_info;
    }

	// Use this for initialization
	void Awake () {
        SetText();

        obj_pickMessage.SetActive(false);

        obj_OK_button.SetActive(false);

        obj_repick_button.gameObject.SetActive(false);

        obj_WaitingMessage.SetActive(false);

        obj_coupon_button.SetActive(false);

        first_pick_num = -1;
        pick_count = 0;
        is_start_pick = false;
        is_start_wait = false;
        wait_count = 0;

        spr_title.MakePixelPerfect();

		foreach (ZpGUIRaceResult_RewardGacha_Card card in RewardCardArray)
        {
            card.gameObject.SetActive(false);
        }

        // Registered under the names of the ConfirmRepick and InitializeRepick methods of this
        // class. The InitializeRepick event is what restarts picking after a repick request.
        ZpEventListener.AddListener("ConfirmRepick", this);
        ZpEventListener.AddListener("InitializeRepick", this);

        // Keeps the count within what the cards can show; for example, 5 with three cards becomes
        // 3, and 0 becomes 1.
        m_nUseBoxCount = Mathf.Clamp(m_nUseBoxCount, 1, RewardCardArray.Length);
	}

    void OnDestroy()
    {
        // Sent whenever the popup goes away, including when the OK tween destroys it.
        ZpEventListener.Broadcast("EndReceiveCareermodeReward");
    }

    void SetText()
    {
        ZpUIHelper.AutoUILabelResize(txt_pick_count_desc, ZpGlobalText.Instance.GetString("RaceResultGachaPickCountDesc"), true);

        ZpUIHelper.AutoUILabelResize(txt_pick_select_desc, ZpGlobalText.Instance.GetString("RaceResultGachaPickSelectDesc"), true);

        // Career mode uses its own wait text.
        if (ZpCareerManager.IsCareerModeGame())
        {
            ZpUIHelper.AutoUILabelResize(txt_wait_desc, ZpGlobalText.Instance.GetString("RaceResultGachaPickWaitingCountDesc_CareerMode"), true);
        }
        else
        {
            ZpUIHelper.AutoUILabelResize(txt_wait_desc, ZpGlobalText.Instance.GetString("RaceResultGachaPickWaitingCountDesc"), true);
        }

        for (int i = 0; i < txt_OneMore_desc.Length; i++)
        {
            ZpUIHelper.AutoUILabelResize(txt_OneMore_desc[i], ZpGlobalText.Instance.GetString("Gacha_OneMore"), true);
        }

        // The price comes from the same constant that EnableRepickButton and
        // PressButtonRepickReward check against the player's cash.
        ZpUIHelper.AutoUILabelResize(txt_repick_price, ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("RaceRewardGachaMorePickPrice").ToString(), true);
        ZpUIHelper.AutoUILabelResize(txt_OK, ZpGlobalText.Instance.GetString("Confirm"), true);
    }

    public void InitializeRewradCardList() 
    {
        // Cards get their faces before StartUI moves them into the drop-in start position.
        SetRandomRewardInfo(Reward_Info);

        first_pick_num = -1;

        pick_count = 0;
        is_start_pick = false;

        count_down.gameObject.SetActive(false);
        StartUI();
    }

    // 보상 랜덤하게 섞기
    void SetRandomRewardInfo(AldaRo.KMProductItem[] reward_info)
    {
        // Gives each card a different reward by rejection sampling over indices 0 to 2. Card 0
        // takes any roll. Card 1 rerolls until its roll differs from card 0's, and card 2 until it
        // differs from both; then the method returns. For example, rolls 2; then 2, 0; then 2, 1
        // give cards 0, 1, 2 the rewards 2, 0, 1. These faces are replaced when a card is opened.
        int first_num = -1;
        int second_num = -1;
        int set_num = 0;

        for (int i = 0; i < RewardCardArray.Length; i++)
        {
            while (true)
            {
                int random_num = Random.Range(0, 3);

                if (set_num == 0)
                {
                    first_num = random_num;
                    set_num++;

                    RewardCardArray[i].InitCardRewardInfo(reward_info[random_num]);
                    break;
                }
                else if (set_num == 1)
                {
                    if (first_num != random_num)
                    {
                        second_num = random_num;
                        set_num++;

                        RewardCardArray[i].InitCardRewardInfo(reward_info[random_num]);
                        break;
                    }
                }
                else if (set_num == 2)
                {
                    if ((first_num != random_num) && (second_num != random_num))
                    {
                        RewardCardArray[i].InitCardRewardInfo(reward_info[random_num]);
                        return;
                    }
                }
            }
        }
    }

    public void StartUI()
    {   
        foreach( ZpGUIRaceResult_RewardGacha_Card card in RewardCardArray)
        {
            // Every card starts at x 0, y 650, the start point of the drop tween to y -30.
            Vector3 v = card.transform.localPosition;
            v.x = 0;
            v.y = 650f;
            card.transform.localPosition = v;
        }

        // Stopping first means a repeated StartUI never runs two sequences at once.
        StopCoroutine("CoroutineRewardStartSequence");
        StartCoroutine("CoroutineRewardStartSequence");    
    }

    IEnumerator CoroutineRewardStartSequence()
    {
        RewardPopStartSequence();
        yield return new WaitForSeconds(0.4f);

        // The horizontal spread only applies when more than one card is in play.
        if (m_nUseBoxCount > 1)
        {
            RewardPopWhithPositionSequence(false);
            yield return new WaitForSeconds(0.35f);
        }
   
        // Cards become tappable and the pick countdown starts only after the 0.3s and 0.25s tweens
        // have had their waits.
        EnableRewardButton(true);
    }

    void RewardPopStartSequence()
    {
        // With one box only card 1 is shown; larger counts activate from index 0 upward.
        switch( m_nUseBoxCount )
        {
            case 1:
                RewardCardArray[1].gameObject.SetActive(true);
                break;

            case 2:
                RewardCardArray[0].gameObject.SetActive(true);
                RewardCardArray[1].gameObject.SetActive(true);
                break;

            case 3 :
                RewardCardArray[0].gameObject.SetActive(true);
                RewardCardArray[1].gameObject.SetActive(true);
                RewardCardArray[2].gameObject.SetActive(true);
                break;
        }

        // All three cards tween to y -30 even when inactive. The z values 5, -5 and 0 give each
        // stacked card its own depth.
        TweenPosition.Begin(RewardCardArray[0].gameObject, 0.3f, new Vector3(0f, -30, 5f));
        TweenPosition.Begin(RewardCardArray[1].gameObject, 0.3f, new Vector3(0f, -30, -5f));
        TweenPosition.Begin(RewardCardArray[2].gameObject, 0.3f, new Vector3(0f, -30, 0f));
    }

    void RewardPopWhithPositionSequence(bool is_in_position)
    {
         // Moves the side cards back to x 0, undoing the spread below.
         if (is_in_position)
         {
             switch( m_nUseBoxCount )
             {
                 case 2 :
                     TweenPosition.Begin(RewardCardArray[0].gameObject, 0.3f, new Vector3(0f, -30, 5f));
                     TweenPosition.Begin(RewardCardArray[1].gameObject, 0.3f, new Vector3(0f, -30, 0f));
                     break;

                 case 3 :
                     TweenPosition.Begin(RewardCardArray[0].gameObject, 0.3f, new Vector3(0f, -30, 5f));
                     TweenPosition.Begin(RewardCardArray[2].gameObject, 0.3f, new Vector3(0f, -30, 0f));
                     break;
             }
         }
         else
         {
            // With 2 cards, cards 0 and 1 go to x -150 and +150. With 3 cards, cards 0 and 2 go to
            // -300 and +300 while card 1 stays at x 0.
            switch( m_nUseBoxCount )
            {
                case 2 :
                    TweenPosition.Begin(RewardCardArray[0].gameObject, 0.3f, new Vector3(-150f, -30, 5f));
                    TweenPosition.Begin(RewardCardArray[1].gameObject, 0.3f, new Vector3(150f, -30, 0f));
                    break;

                case 3 :
                    TweenPosition.Begin(RewardCardArray[0].gameObject, 0.25f, new Vector3(-300f, -30, 5f));
                    TweenPosition.Begin(RewardCardArray[2].gameObject, 0.25f, new Vector3(300f, -30, 0f));

                    break;
            }
         }
    }

    void RewardPopRotationSequence(bool is_show)
    {
        // Every card tweens to one target over 0.3s: the identity rotation when is_show is set,
        // otherwise the quaternion built with 180 in its y component.
        Quaternion rotate_to = new Quaternion();

        if (is_show)
        {
            rotate_to = new Quaternion(0f, 0f, 0f, 1f);
        }
        else
        {
            rotate_to = new Quaternion(0f, 180f, 0f, 1f);
        }

        foreach (ZpGUIRaceResult_RewardGacha_Card card in RewardCardArray)
        {
            TweenRotation.Begin(card.gameObject, 0.3f, rotate_to);
        }

    }
    void ActiveRewardButton()
    {
        obj_pickMessage.SetActive(true);
    }

    void EnableRewardButton(bool is_active)
    {
        // With several boxes every card except the first pick gets is_active. With one box only
        // the centre card does, because the single-box repick reuses that card.
        if (m_nUseBoxCount > 1)
        {
            for (int i = 0; i < RewardCardArray.Length; i++)
            {
                if( i == first_pick_num )
                {
                    continue;
                }

                RewardCardArray[i].EnableButton(is_active);
            }
        }
        else
        {
            RewardCardArray[1].EnableButton(is_active);
        }

        obj_pickMessage.SetActive(true);

        is_start_pick = true;
        count_down.Show(true, 5);
        // The timer starts one above the 5 given to count_down. Update shows "6" for one frame,
        // then each of 5, 4, 3, 2, 1, 0 for about a second before the timeout fires.
        pick_count = 5 + 1;
    }

    void EnableRepickButton(bool is_active_repick)
    {
        // Once a repick has been made, a request to show the button becomes a request to hide it,
        // so the repick is offered at most once per popup.
        if (is_active_repick)
        {
            is_active_repick = !isRepick;
        }

        obj_repick_button.gameObject.SetActive(is_active_repick);

        // The cash check only switches the button's look. PressButtonRepickReward checks again
        // before acting.
        if (!ZpItemUtil.CheckEnoughCash((int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("RaceRewardGachaMorePickPrice"), false))
        {
            obj_repick_button.TransForSpriteAndLabel(false, "button_bg_on");
        }
        else
        {
            obj_repick_button.TransForSpriteAndLabel(true, "button_bg_on");
        }
    }

    IEnumerator CoroutineRepickPostSequence()
    {
        // Waits 0.5s and resets the boxes. Then it waits 0.4s for their 0.3s gather tween, spreads
        // the remaining cards when there are several, and reopens picking with a new countdown.
        yield return new WaitForSeconds(0.5f);
        RepickStartSequence();
        yield return new WaitForSeconds(0.4f);

        if (m_nUseBoxCount > 1)
        {
            RepickWhithPositionSequence();
            yield return new WaitForSeconds(0.35f);
        }

        EnableRewardButton(true);
    }

    void RepickStartSequence()
    {
        if (m_nUseBoxCount > 1)
        {
            // The first-picked card fades away and loses its button. Every other card returns to a
            // closed box and gathers at x 0, y -30.
            for (int i = 0; i < RewardCardArray.Length; i++)
            {
                if(first_pick_num == i)
                {
                    RewardCardArray[i].DisableBox();
                    continue;
                }

                RewardCardArray[i].InitArrayBoxForRepick();
                RewardCardArray[i].EnableMask(false);

                Vector3 v = RewardCardArray[i].transform.localPosition;
                v.y = -30;
                v.x = 0;
                TweenPosition.Begin(RewardCardArray[i].gameObject, 0.3f, v);
            }
        }
        else
        {
            // With one box the centre card was the first pick and is also the repick target, so it
            // is only closed again.
            RewardCardArray[1].InitArrayBoxForRepick();
        }
    }
    void SetOKButtonCenterPosition()
    {
        obj_OK_button.transform.localPosition = Vector3.zero;
    }

    void RepickWhithPositionSequence()
    {
        // pos counts the cards not yet opened. For example, with 3 cards and a first pick of 1,
        // card 0 goes to x -150 and card 2 to +150. With 2 cards and a first pick of 0, card 1
        // goes to x 0.
        int pos = 0;

        for (int i = 0; i < m_nUseBoxCount; i++)
        {
            if(first_pick_num == i)
            {
                continue;
            }

            if (pos == 0)
            {
                TweenPosition.Begin(RewardCardArray[i].gameObject, 0.25f, new Vector3(m_nUseBoxCount>2?-150f:0f, -30f, -5f));
            }

            if (pos == 1)
            {
                TweenPosition.Begin(RewardCardArray[i].gameObject, 0.25f, new Vector3(m_nUseBoxCount > 2 ? 150f : 0f, -30f, 0f));
            }

            pos++;
        }
    }

    void SetEnableCouponButton()
    {
        // The coupon button shows only when the player holds at least one race-reward coupon, and
        // its label shows the count with comma grouping.
        int coupon_count = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_RACE_REWARD);

        bool is_active = false;
        if (coupon_count > 0)
        {
            is_active = true;
        }

        NGUITools.SetActive(obj_coupon_button, is_active);

        if (is_active)
        {
            UILabel label = obj_coupon_button.GetComponentInChildren<UILabel>();

            if (label != null)
            {
                label.text = ZpUIHelper.GetValueToCommaNumber(coupon_count);
            }      
        }

        // A visible coupon button hides the repick button. With no coupons the repick button shows
        // unless a repick was already made.
        EnableRepickButton(!is_active);
    }

    // Update is called once per frame
    void Update()
    {
        // When the pick countdown runs out, a card is chosen automatically.
        if (is_start_pick)
        {
            if (pick_count > 0)
            {
                txt_pick_count.text = ( (int) pick_count).ToString();

                pick_count -= Time.deltaTime;
            }
            else
            {
                is_start_pick = false;

                pick_count = 0;

                count_down.Show(false, 0); 
                count_down.gameObject.SetActive(false);

                // The automatic choice opens a card that was not opened before. With one box it is
                // the centre card. If the first pick was card 0 it is card 1; otherwise, including
                // the first round where first_pick_num is -1, it is card 0.
                if( m_nUseBoxCount == 1 )
                {
                    PressButtonRewardCard2();
                }
                else
                {
                    if (first_pick_num == 0)
                    {
                        PressButtonRewardCard2();
                    }
                    else
                    {
                        PressButtonRewardCard1();
                    }
                }
            }
        }

        // When the wait countdown runs out, it acts like pressing OK.
        if (is_start_wait)
        {
            if (wait_count > 0)
            {
                txt_wait_count.text = ((int)wait_count).ToString();

                wait_count -= Time.deltaTime;
            }
            else
            {
                is_start_wait = false;
                wait_count = 0;

                count_down.Show(false, 0); 
                count_down.gameObject.SetActive(false);

                PressBUttonOKReward();
            }
        }
    }


    /// <summary>
    /// PressButtonRewardCard1 to 3 map to card indices 0 to 2.
    /// </summary>
    void PressButtonRewardCard1()
    {
        OpenCardRewardSetting(0);
    }

    void PressButtonRewardCard2()
    {
        OpenCardRewardSetting(1);
    }

    void PressButtonRewardCard3()
    {
        OpenCardRewardSetting(2);
    }

    void OpenCardRewardSetting(int pick_num)
    {
        // Ignores further picks until InitializeRepick clears the guard.
        if (is_OpenCardSetting)
        {
            return;
        }

        is_OpenCardSetting = true;

        // Next Reward_Info index for the unchosen cards. It starts at 1 and advances per card, so
        // the other two cards get rewards 1 and 2 in index order.
        int first_info_num = 1;

        is_start_pick = false;

        // A negative first_pick_num means this is the first round; otherwise it is the repick
        // round.
        if (first_pick_num < 0)
        {
            first_pick_num = pick_num;
            RewardCardArray[pick_num].StartPickEffect(Reward_Info[0]);

            for (int i = 0; i < RewardCardArray.Length; i++)
            {
                if (pick_num == i)
                {                
                    continue;
                }

                RewardCardArray[i].DisableRewardCard(Reward_Info[first_info_num]);
                first_info_num++;
            }
        }
        else
        {
            // second pick area
            EnableRepickButton(false);

            // In the repick round the chosen card reveals Reward_Info[1]. The card opened in
            // neither round gets Reward_Info[2]. With one box the centre card reveals
            // Reward_Info[1].
            if(m_nUseBoxCount > 1)
            {
                for (int i = 0; i < RewardCardArray.Length; i++)
                {
                    if (first_pick_num == i)
                    {
                        continue;
                    }

                    if (i == pick_num)
                    {
                        RewardCardArray[i].StartPickEffect(Reward_Info[1]);

                    }
                    else
                    {
                        RewardCardArray[i].DisableRewardCard(Reward_Info[2]);
                    }
                }
            }
            else
            {
                RewardCardArray[1].StartPickEffect(Reward_Info[1]);
            }
        }

        obj_pickMessage.SetActive(false);

        count_down.gameObject.SetActive(false);

        // Restarting keeps a single pending wait sequence.
        StopCoroutine("CoroutineActiveWaitCounting");
        StartCoroutine("CoroutineActiveWaitCounting");
    }

    IEnumerator CoroutineActiveWaitCounting()
    {
        // The 1.5s delay is longer than the card's 1.0s reveal (0.5s and 0.3s waits plus a 0.2s
        // fade), so the buttons appear after the item is shown.
        yield return new WaitForSeconds(1.5f);
        SetEnableCouponButton();
        ActiveWaitCounting(true);
        obj_OK_button.SetActive(true);
    }

    void ActiveWaitCounting( bool is_active )
    {
        obj_WaitingMessage.SetActive(is_active);

        is_start_wait = is_active;
        count_down.Show(is_active, 5);
 
        if (is_active)
        {
            // Same one-extra-second scheme as pick_count, so the label counts 5 down to 0.
            wait_count = 5 + 1;
        }
        else
        {
            wait_count = 0;
        }
    }

    void PressButtonRepickReward()
    {
        // Insufficient cash shows a notice for 3 seconds and sends nothing.
        if ( !ZpItemUtil.CheckEnoughCash((int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("RaceRewardGachaMorePickPrice"), false) )
        {
            // 캐시 부족시 창을 띄워 보냄.
            ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Goods_NotEnough_Gold"), 3);
            return;
        }

        // Set before the request, so later EnableRepickButton(true) calls keep the repick button
        // hidden.
        isRepick = true;

        // Halts the wait coroutine and the countdown, so the timeout cannot press OK while the
        // repick request is pending.
        StopCoroutine("CoroutineActiveWaitCounting");
        ActiveWaitCounting(false);

        ConfirmRepick(false);

    }

    void PressButton_UseCoupon()
    {
        // Does nothing without a race-reward coupon; otherwise it follows the same path as a paid
        // repick, with the coupon flag set.
        if (ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.GACHA_RACE_REWARD))
        {
            isRepick = true;

            StopCoroutine("CoroutineActiveWaitCounting");
            ActiveWaitCounting(false);

            ConfirmRepick(true);
        }
    }

    void ConfirmRepick(bool _bUseCoupon)
    {
        // The career-mode message is used only in career games with a live TCP connection; every
        // other case sends the regular one.
        if (ZpCareerManager.IsCareerModeGame() && ZpGlobals.Network.IsConnectionTCP)
        {
            ZpGlobals.Network.SendTCP_CareerModeRaceRewardMoreChoice(_bUseCoupon);
        }
        else
        {
            ZpGlobals.Network.SendTCP_RaceRewardMoreChoice(_bUseCoupon);
        }
    }

    void InitializeRepick()
    {
        // Clearing the guard lets OpenCardRewardSetting handle the second pick.
        is_OpenCardSetting = false;

        SetOKButtonCenterPosition();
        obj_OK_button.SetActive(false);

        obj_repick_button.gameObject.SetActive(false);

        obj_coupon_button.SetActive(false);

        // Stopping the start sequence keeps it from enabling buttons or timers alongside the
        // repick sequence.
        StopCoroutine("CoroutineRewardStartSequence");

        StopCoroutine("CoroutineRepickPostSequence");
        StartCoroutine("CoroutineRepickPostSequence");    
    }

    void PressBUttonOKReward()
    {
        ZpInGame_BGM_Controll.StopBGM();
                
        // When a network object exists, only non-career games send the done message. Without one,
        // the main loading scene is entered directly.
        if(ZpGlobals.Network)
        {
            if( ZpCareerManager.IsCareerModeGame() == false)
            {
                ZpGlobals.Network.SendTCP_Reward_Done();
            }
        }
        else
        {
            ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOAD_MAIN);
        }

        // Shrinks the root and fades the background over 0.2s. When the scale tween finishes it
        // calls DestroyRewardGacha, whose destruction triggers the OnDestroy broadcast.
        TweenScale t = TweenScale.Begin(obj_root, 0.2f, Vector3.zero);

        t.method = UITweener.Method.EaseOut;
        t.eventReceiver = this.gameObject;
        t.callWhenFinished = "DestroyRewardGacha";

        TweenAlpha Alp = TweenAlpha.Begin(obj_bg, 0.2f, 0.0f);
        Alp.method = UITweener.Method.EaseOut;
    }

    void DestroyRewardGacha()
    {        
        Destroy(this.gameObject);
    }
}
