/*
 * Shows the name, description, price and picture of one item in an info panel, fading the picture
 * in or out. SendItemInfo fills the panel, and which of the two sprites it changes depends on
 * eSelected, which OnSelectedBottomBoard sets from a broadcast index. SendItemInfo stays
 * registered from Awake to OnDestroy. OnSelectedBottomBoard is registered only while the component
 * is enabled, so item info that arrives while it is disabled is applied to the last board chosen.
 */
using UnityEngine;

public class ZpBoxContentInfo : MonoBehaviour
{
    public enum eLlst
    {
        Player = 0,
        Vehicle,

        max
    }

    public UILabel UIContentName;
    public UILabel UIExplain;
    public UILabel UIPrice;
    public UIImageButton BuyBtn;
    public UIImageButton BuyBtn_Dress;
    public UISprite ItemSprite_DressRoom;
    public UISprite ItemSprite_Garage;

    /// <summary>
    /// Picks which sprite SendItemInfo updates. It starts as Player until a board index arrives.
    /// </summary>
    public eLlst eSelected = eLlst.Player;

    void OnEnable()
    {
        ZpEventListener.AddListener("OnSelectedBottomBoard", this);
    }

    void OnDisable()
    {
        ZpEventListener.RemoveListener("OnSelectedBottomBoard", this);
    }

    void Awake()
    {
        ZpEventListener.AddListener("SendItemInfo", this);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener("SendItemInfo", this);
    }

    /// <summary>
    /// An index of 0 or below picks Player and anything above picks Vehicle, so 0 gives Player
    /// while 1 or 7 give Vehicle.
    /// </summary>
    void OnSelectedBottomBoard(int nState)
    {
        if (nState <= 0)
            eSelected = eLlst.Player;
        else
            eSelected = eLlst.Vehicle;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// With isDisable set, strUISpriteName is ignored, both texts are emptied, the price shows "0"
    /// and the current board's sprite fades out. Otherwise the three texts go through
    /// AutoUILabelResize and the sprite is renamed and faded in. In both cases the sprite of the
    /// other board is left untouched.
    /// </summary>
    public void SendItemInfo(string strContent, string strExplain, string strUISpriteName, string strPrice, bool isDisable)
    {
        if (isDisable == true)
        {
            UIContentName.text = string.Empty;
            UIExplain.text = string.Empty;
            UIPrice.text = "0";

            if (eSelected == eLlst.Player)
            {
                SetItemSpriteAcive(ItemSprite_DressRoom, false);
            }
            else
            {
                SetItemSpriteAcive(ItemSprite_Garage, false);
            }
        }
        else
        {
            ZpUIHelper.AutoUILabelResize(UIContentName, strContent);
            ZpUIHelper.AutoUILabelResize(UIExplain, strExplain);
            ZpUIHelper.AutoUILabelResize(UIPrice, strPrice);

            if (eSelected == eLlst.Player)
            {
                ItemSprite_DressRoom.spriteName = strUISpriteName;
                SetItemSpriteAcive(ItemSprite_DressRoom, true);
            }
            else
            {
                ItemSprite_Garage.spriteName = strUISpriteName;
                SetItemSpriteAcive(ItemSprite_Garage, true);
            }
        }
    }

    /// <summary>
    /// Hides a sprite by alpha rather than by deactivating it. The sprite keeps its RGB, alpha
    /// targets 1 or 0, and it tweens there over 0.2 seconds. A null sprite is ignored.
    /// </summary>
    public void SetItemSpriteAcive(UISprite _uisprite, bool isAcitive)
    {
        if (_uisprite != null)
        {
            Color l_color = _uisprite.color;

            l_color.a = isAcitive ? 1.0f : 0.0f;

            TweenColor.Begin(_uisprite.gameObject, 0.2f, l_color);
        }
    }

}
