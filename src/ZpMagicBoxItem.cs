/*
 * One gacha slot of the magic box screen, either the one-pull or the ten-pull slot. Initialze
 * resets the slot state for the given type, looks up the matching gacha price row, sets the title
 * and then refreshes the slot. RefreshMagicBoxInfo runs again after each open and recomputes how
 * many point-paid pulls the label shows from the player's magic point total. Pressing the point
 * button broadcasts StartMagicBoxGacha with point payment when at least one pull is available;
 * otherwise it shows a message through the owning ZpMagicBoxNew.
 */
using UnityEngine;


//============================================================================
/// <summary>
/// ZpMagicBoxItem 매직박스 아이템
/// </summary>
//============================================================================
public class ZpMagicBoxItem : MonoBehaviour
{
    public ZpMagicBoxNew magicBox;
    public UILabel txt_title;
    public UIButton btn_point;
    public UILabel txt_count_point;
    private eMAGICBOX_TYPE magic_box_type;
    private int magic_point;
    private bool is_magic_point_gacha;
    private bool is_open_magicbox;
    private tagGachaPriceInfo tag_gacha_info;

    #region PUBLIC_FUNC

	/// <summary>
	/// 초기화
	/// </summary>
    public void Initialze(eMAGICBOX_TYPE type)
    {
        magic_box_type = type;
        magic_point = 0;
        is_open_magicbox = false;
        is_magic_point_gacha = false;

        // The price row is looked up before SetPrice and the refresh run.
        InItGachaStartCount();

        SetText();
        SetPrice();
        RefreshMagicBoxInfo();
    }

    #endregion PUBLIC_FUNC

    #region PRIVATE_FUNC

    private void InItGachaStartCount()
    {
        // These are two independent checks, so a type that matches neither leaves tag_gacha_info
        // as it was.
        if (magic_box_type == eMAGICBOX_TYPE.ONE)
        {
            // 1회 뽑기 구매
            ZpGlobals.s_ScriptCSVDataPool.IfGachaInfo.TryGetValue(eGachaTypeInfo.MAGICBOX_NORMAL_ONE, out tag_gacha_info);
        }

        if (magic_box_type == eMAGICBOX_TYPE.TEN)
        {
            // 10회 뽑기 구매
            ZpGlobals.s_ScriptCSVDataPool.IfGachaInfo.TryGetValue(eGachaTypeInfo.MAGICBOX_NORMAL_TEN, out tag_gacha_info);
        }
    }

    private void SetText()
    {
        if (magic_box_type == eMAGICBOX_TYPE.ONE)
        {
            txt_title.text = ZpGlobalText.Instance.GetString("MagicBoxTitle_One");
        }
        else
        {
            txt_title.text = ZpGlobalText.Instance.GetString("MagicBoxTitle_More");
        }
    }

    public void RefreshMagicBoxInfo()
    {
        // Clears the flag that a button press set, so each refresh starts from the not-open state.
        is_open_magicbox = false;
        CheckMagicPoint();
        RefreshButton();
        SetDiscount();
    }

    private void RefreshButton()
    {
        //마력 포인트 버튼 오픈
        btn_point.gameObject.SetActive(true);
    }

    /// <summary>
    /// 뽑기 카운트
    /// </summary>
    /// <param name="price_type">지불 종류</param>
    /// <param name="_magicbox_type">뽑기 종류</param>
    public void PlusGachaCount(eMAGICBOX_PRICE_TYPE price_type, eMAGICBOX_TYPE _magicbox_type)
    {
        // Point payments return before the type comparison, so only gold or silver purchases of
        // this slot's own type get past both checks.
        if (price_type == eMAGICBOX_PRICE_TYPE.point)
        {
            //마력 포인트는 회수가 늘어나지 않는다.
            return;
        }

        if (_magicbox_type != magic_box_type)
        {
            //구매한 뽑기 종류와 내 종류가 다른경우.
            return;
        }
    }

    private void SetDiscount()
    {
    }

    private void SetPrice()
    {
    }

    private void CheckMagicPoint()
    {
        //몇개 인지 확인
        magic_point = (int)System.Math.Floor((ZpGlobals.PlayerM.MagicPoint / 100f)); // 마력 포인트는 서버에서 100단위로 내려온다

        // The one-pull slot shows only "1" or "0", however many pulls the points would cover.
        if (magic_box_type == eMAGICBOX_TYPE.ONE)
        {
            if (magic_point > 0)
            {
                txt_count_point.text = "1";
            }
            else
            {
                txt_count_point.text = "0";
            }
        }        
        else
        {
            //1회 이상일 때 mgaic_point는 적어도 1이상이다.
            is_magic_point_gacha = (magic_point > 0);

            if (is_magic_point_gacha && (magic_point >= 10))
            {
                txt_count_point.text = "10";
            }
            else if (is_magic_point_gacha && (magic_point < 10))
            {
                txt_count_point.text = magic_point.ToString();
            }
            else
            {
                txt_count_point.text = "0";
            }
        }
    }

    #endregion PRIVATE_FUNC

    #region PRIVATE_FUNC_BUTTON

    private void PressButtonSilver()
    {
        is_open_magicbox = true;
    }

    private void PressButtonGold()
    {
        is_open_magicbox = true;
    }

    private void PressButtonPoint()
    {
        // magic_point holds the value from the last CheckMagicPoint. A tweet box is created only
        // when none is open, so repeated taps do not stack messages.
        if (magic_point  ==  0)
        {
            if (magicBox.TweetBox == null)
            {
                magicBox.TweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("MagicBoxTweetBoxNotPoint" ), 3f);
            }
            return;
        }
        is_open_magicbox = true;
        // The price is passed as 0. The arguments match the parameters of
        // ZpMagicBoxNew.StartMagicBoxGacha.
        ZpEventListener.Broadcast("StartMagicBoxGacha", magic_box_type, eMAGICBOX_PRICE_TYPE.point, 0);

    }

    #endregion PRIVATE_FUNC_BUTTON
}
