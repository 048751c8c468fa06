/*
 * Magic box popup. It owns the slot items, shows the player's magic point count and runs the open
 * sequence. A StartMagicBoxGacha event sends a network open request chosen by price type. The
 * ConfirmMagicBoxOpen event carries the reward ids: it refreshes every slot and starts a coroutine
 * that plays the box animation, then opens the one-item or ten-item result popup. is_complate is
 * false while that sequence runs, which makes IsClosePossible refuse to close; ButtonEnable keeps
 * the info and close buttons disabled until the results are up.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

//============================================================================
/// <summary>
/// ZpMagicBoxNew 매직박스
/// </summary>
//============================================================================
public class ZpMagicBoxNew : ZpPopupDialogBase
{
    /// <summary>
    /// Array order matters, because Initialize casts each index to eMAGICBOX_TYPE, so element i
    /// gets the type whose value is i.
    /// </summary>
    public ZpMagicBoxItem[] MagicBoxItems;
    public UIButton btn_point_info;
    public UIButton btn_result_info;
    public UIButton btn_close;
    public UILabel txt_select;
    public UILabel txt_point_count;

    public ZpMagicBox_ProductList result_info;
    public ZpMagicBox_PointInfo point_info;

    public ZpMagicBoxResultPopup popup_result_one;
    public ZpMagicBoxResultPopup popup_result_ten;
    public Animation ani_magicbox_animation;
    public GameObject obj_select_magicbox;

    public GameObject m_objMagicPointRoot;
    public GameObject m_objOnePickBtn;
    public GameObject m_objTenPickBtn;

	/// <summary>
    /// MagicBoxBalloonText Object
	/// </summary>
	private ZpTweetBox mTweetBox;
    /// <summary>
    /// Slot items read and set this so that only one "no points" message exists at a time.
    /// </summary>
    public ZpTweetBox TweetBox
    {
        get { return mTweetBox; }
        set { mTweetBox = value; }
    }

    private int magic_point_count;
    private bool is_open_magicbox;
    /// <summary>
    /// True while no open sequence is running, and false from a confirm until its results are
    /// shown.
    /// </summary>
    private bool is_complate;

    #region MONOBEHAVIOR_FUNC
    private void Awake()
    {
        magic_point_count = 0;
        is_open_magicbox = false;
        // Starts true so the popup can close before any pull has been made.
        is_complate = true;

        base.Initialize( true );

        //Event Listener
        ZpEventListener.AddListener("StartMagicBoxGacha", this);
        ZpEventListener.AddListener("ConfirmMagicBoxOpen", this);

        ZpEventListener.AddListener( E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString( ), this );
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();

		// The animation object stays hidden until StartMagicBoxOpen shows it for the opening.
		ani_magicbox_animation.gameObject.SetActive(false);
    }

    #endregion MONOBEHAVIOR_FUNC
    protected override void ShowEndAction()
    {
        //매직 박스 튜토리얼 띄우기
        ZpGlobals.TutorialSystem.StartTutorial_Manual( eTutorial_ManualType.MANUAL_LOBBY_MAGICBOX, false );
    }

    #region PUBLIC_FUNC

	/// <summary>
    /// 초기화
	/// </summary>
    public void Initialize()
    {
        SetText();
        CheckMagicPoint();

        for (int i = 0; i < MagicBoxItems.Length; i++) 
        {
            // Each slot's type comes from its array index.
            MagicBoxItems[i].Initialze((eMAGICBOX_TYPE)i);
        }
    }

    private void ButtonEnable(bool is_enable)
    {
        btn_point_info.isEnabled = is_enable;
        btn_result_info.isEnabled = is_enable;
        btn_close.isEnabled = is_enable;
    }

    #endregion PUBLIC_FUNC

    #region PRIVATE_FUNC

    /// <summary>
    /// 텍스트 주기.
    /// </summary>
    private void SetText()
    {
        m_LabelTitle.text = ZpGlobalText.Instance.GetString("MagicBox_Title");
        txt_select.text = ZpGlobalText.Instance.GetString("MagicBox_Select");
    }

    private void CheckMagicPoint()
    {
        //몇개 인지 확인
        magic_point_count = (int)System.Math.Floor((ZpGlobals.PlayerM.MagicPoint / 100f)); // 마력 포인트는 서버에서 100단위로 내려온다
        txt_point_count.text = ZpUIHelper.GetValueToCommaNumber(magic_point_count);
    }

    /// <summary>
    /// 매직 박스 열림 종료.
    /// </summary>
    public bool GetIsOpenMagicBoxComplete()
    {
        return is_complate;
    }

    #endregion PRIVATE_FUNC

    #region PRIVATE_FUNC_EVENT

    private void StartMagicBoxGacha( eMAGICBOX_TYPE gacha_type , eMAGICBOX_PRICE_TYPE price_type, int price)
    {
        is_open_magicbox = true;

        // A ten-pull request sends true and a one-pull request sends false.
        bool is_one_more_gacha = gacha_type == eMAGICBOX_TYPE.TEN;

		// When ZpGlobals.Network is not set, nothing is sent, so this call produces no
		// ConfirmMagicBoxOpen reply.
		if ( ZpGlobals.Network )
		{
			ZpLog.Normal( ZpLog.E_Category.MagicBox, "=====Send Message MagicBox Open=====" );
			ZpLog.Normal( ZpLog.E_Category.MagicBox, "MagicBox Gacha Type : " + gacha_type.ToString( ) );
			ZpLog.Normal( ZpLog.E_Category.MagicBox, "MagicBox Price Type : " + price_type.ToString( ) );
			// The box is opened with the goods it is paid in; the reply comes back as
			// ConfirmMagicBoxOpen.
			switch (price_type)
			{
				case eMAGICBOX_PRICE_TYPE.point:
					ZpGlobals.Network.SendTCP_MagicBox_Open(is_one_more_gacha);
					break;
				case eMAGICBOX_PRICE_TYPE.gold:
					ZpGlobals.Network.SendTCP_MagicBox_Open_ByGold(is_one_more_gacha);
					break;
				case eMAGICBOX_PRICE_TYPE.silver:
					ZpGlobals.Network.SendTCP_Magicbox_Open_BySilver(is_one_more_gacha);
					break;
			}
        }
    }

    private void ConfirmMagicBoxOpen(int[] reward_list, eMAGICBOX_PRICE_TYPE price_type)
    {
        // Cleared first so the popup cannot close while the animation and results are pending.
        is_complate = false;

        eMAGICBOX_TYPE magic_box_type = eMAGICBOX_TYPE.ONE;
        // The reward count decides the type: one id gives ONE and more than one gives TEN. An
        // empty list also gives ONE.
        if (reward_list.Length > 1)
        {
            magic_box_type = eMAGICBOX_TYPE.TEN;
        }

        // Every slot is called. PlusGachaCount filters by price and type itself, and each refresh
        // then recomputes the slot's point label.
        for (int i = 0; i < MagicBoxItems.Length; i++)
        {
            MagicBoxItems[i].PlusGachaCount(price_type, magic_box_type);
            MagicBoxItems[i].RefreshMagicBoxInfo();
        }

        StartCoroutine(StartMagicBoxOpen(reward_list));
    }

    /// <summary>
    /// 매직박스 열기
    /// </summary>
    private IEnumerator StartMagicBoxOpen(int[] reward_list)
    {    
        //-----------------------버튼 다음으로 넘어갈때 비활성화 ----------
        ButtonEnable(false);

        // Timeline: 3 seconds of animation, then hide it and show the results, wait 0.2 seconds,
        // restore the selection group, set is_complate and re-enable the buttons.
        ani_magicbox_animation.gameObject.SetActive(true);

        obj_select_magicbox.SetActive( false );

        ani_magicbox_animation.Play();

        // Recomputes the header count from PlayerM.MagicPoint.
        CheckMagicPoint();

        ani_magicbox_animation.GetComponent<ZpPlaySound>().PlaySoundByIndex(0);

         
		yield return new WaitForSeconds( 3f );

		ani_magicbox_animation.gameObject.SetActive(false);

        OpenResultPopup(reward_list);

        yield return new WaitForSeconds( 0.2f );
        obj_select_magicbox.SetActive( true );

        is_complate = true;

        //-------------------버튼 비 활성화 모두 처리가 완료되면 다시 활성화-------------------
		ButtonEnable( true );
	}

    private void OpenResultPopup(int[] reward_list)
    {
        // The same rule as ConfirmMagicBoxOpen: more than one id uses the ten-item popup.
        if (reward_list.Length > 1)
        {
            popup_result_ten.Init(reward_list);
        }
        else
        {
            popup_result_one.Init(reward_list);
        }
    }

    /// <summary>
    /// Closing defers to the base only while is_complate is true. It is set at the start, cleared
    /// on confirm and set again after the results show.
    /// </summary>
    public override bool IsClosePossible()
    {
        if (is_complate)
        {
            return base.IsClosePossible();
        }
        else
            return false;
    }

    #endregion PRIVATE_FUNC_EVENT

    #region PRIVATE_FUNC_BUTTON

    private void PressButtonPointInfo(GameObject obj_btn)
    {
        // The button's world position is converted to this popup's local space to give the start
        // point for the popup's opening.
        point_info.ShowPopup( base.transform.InverseTransformPoint( obj_btn.transform.position ) );
    }

    private void PressButtonResultInfo(GameObject obj_btn)
    {
        result_info.ShowPopup( base.transform.InverseTransformPoint( obj_btn.transform.position ) );
    }

    private void PressButtonClose()
    {
        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
            // Clears the lobby's reference to this popup before it closes.
            ZpGlobals.SceneM.MainMenuScene.Lobby.MagicBox = null;
        }

        PressButton_Close();
        // Any message still open from a slot is closed as well.
        ZpGlobals.GlobalGUI.CloseTweetBox();
    }

    private void PressButton_ShowManual()
    {
        ZpGlobals.TutorialSystem.StartTutorial_Manual( eTutorial_ManualType.MANUAL_LOBBY_MAGICBOX, true );
    }

    void REQUEST_MANUAL_HIGHLIGHT_UILIST( eTutorial_ManualType _eManualType, int _nStep )
    {
        switch( _eManualType )
        {
            case eTutorial_ManualType.MANUAL_LOBBY_MAGICBOX:
                {
                    switch( _nStep )
                    {
                        case 1:
                            {
                                // Only step 1 of the magic box manual highlights anything: the
                                // point info button, the point root and both pick buttons. Other
                                // steps and manuals send nothing.
                                ZpGlobals.TutorialSystem.SendManualHighLightUIlist( new GameObject[] { btn_point_info.gameObject, m_objMagicPointRoot, m_objOnePickBtn, m_objTenPickBtn } );
                            }
                            break;
                    }
                }
                break;
        }
    }
    #endregion PRIVATE_FUNC_BUTTON
}
