/*
 * A grid cell for one gift store entry. Initialize fills the icon, price, name, bonus, hot badge
 * and friendship bonus from a tagInAppStoreInfo row and item DB lookups. OnClick then builds a
 * confirmation text from the Desc and Price labels that Initialize filled, and opens a yes/no
 * dialog named "InAppStoreGiftConfirm" that carries the row. Initialize must therefore run before
 * any click.
 */
using UnityEngine;

public class ZpInAppStoreGift_Grid_Item_Element : MonoBehaviour 
{
    /// <summary>
    /// Null until Initialize runs; OnClick passes the same row on to the confirmation dialog.
    /// </summary>
    private tagInAppStoreInfo Data;

    public UISprite    Hot;
    public UISprite    PriceType;
    public UISprite    ItemIcon;
    public UISprite    SpriteBonus;
    public UISprite    SpriteFriendBonus;

    public UILabel     Bonus;
    public UILabel     Price;
    public UILabel     Desc;
    public UILabel     FriendBonus;

    /// <summary>
    /// Member names double as sprite names through ToString, so renaming a member changes which
    /// sprite is drawn.
    /// </summary>
    private enum PRICE_TYPE
    {
        Stations_Icon_Star = 0,
        Stations_Icon_Cache,
        Stations_Icon_Won,
    }

    public void Initialize( tagInAppStoreInfo data )
    {
        Data = data;

        int itemID = Data.ItemID;
        string IconString = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Icon.ToString());

        ItemIcon.spriteName = IconString;
        ItemIcon.MakePixelPerfect();

        // A positive dollar price marks a real-money item, and the platform picks the currency.
        // For example, 0.99 on iPhone shows the Cache sprite with the dollar value; on other
        // platforms it shows the Won sprite with RealPriceWon. A dollar price of 0 shows the Star
        // sprite with StarPrice, whatever the won price is.
        if ( 0.0f < Data.RealPriceDollar )
        {
            if ( Application.platform == RuntimePlatform.IPhonePlayer )
            {
                PriceType.spriteName = PRICE_TYPE.Stations_Icon_Cache.ToString();
                PriceType.MakePixelPerfect();
                Price.text = ZpUIHelper.GetValueToCommaNumber( Data.RealPriceDollar );
            }
            else
            {
                PriceType.spriteName = PRICE_TYPE.Stations_Icon_Won.ToString();
                PriceType.MakePixelPerfect();
                Price.text = ZpUIHelper.GetValueToCommaNumber( Data.RealPriceWon );
            }
        }
        else
        {
            PriceType.spriteName = PRICE_TYPE.Stations_Icon_Star.ToString();
            PriceType.MakePixelPerfect();
            Price.text = ZpUIHelper.GetValueToCommaNumber( Data.StarPrice );
        }

        string itemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());
        Desc.text = itemName;

        // The text is written even when the label is hidden just below.
        Bonus.text = ZpUIHelper.GetValueToCommaNumber( Data.BonusCount );

        // A zero or negative count hides the label and its icon; a positive count leaves their
        // active state untouched.
        if ( 0 >= Data.BonusCount )
        {
            Bonus.gameObject.SetActive( false );
            SpriteBonus.gameObject.SetActive( false );
        }

        // Any nonzero HotFlag keeps the badge visible.
        if ( 0 == Data.HotFlag )
        {
            Hot.gameObject.SetActive(false);
        }

        // The friendship bonus shows only when the player has the feature enabled and the count is
        // positive; every path sets both objects explicitly.
        if (ZpGlobals.PlayerM.isFriendshipStarEnable)
        {
            if(Data.FriendshipCount > 0)     
            {
                NGUITools.SetActive(SpriteFriendBonus.gameObject, true);
                NGUITools.SetActive(FriendBonus.gameObject, true);
                FriendBonus.text = ZpUIHelper.GetValueToCommaNumber( Data.FriendshipCount );
            }
            else
            {
                NGUITools.SetActive(SpriteFriendBonus.gameObject, false);
                NGUITools.SetActive(FriendBonus.gameObject, false);
            }
        }
        else
        {
            NGUITools.SetActive(SpriteFriendBonus.gameObject, false);
            NGUITools.SetActive(FriendBonus.gameObject, false);
        }
    }

	void Start ()
    {
	
	}

	void Update () 
    {
	
	}

    void OnClick()
    { 
        string Content = ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message");

        // The format gets the item name, the price label text and a unit word. iPhone tests the
        // dollar price and other platforms test the won price; both fall back to the Star unit
        // with the iOS message key.
        if ( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            if ( 0.0f < Data.RealPriceDollar )
            {
                Content = string.Format( ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"), Desc.text, Price.text, ZpGlobalText.Instance.GetString("Dollar") );
            }
            else
            {
                Content = string.Format( ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"), Desc.text, Price.text, ZpGlobalText.Instance.GetString("Star") );
            }
        }
        else
        {
            if ( 0 < Data.RealPriceWon )
            {
                Content = string.Format( ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_Android"), Desc.text, Price.text, ZpGlobalText.Instance.GetString("Won") );
            }
            else
            {
                Content = string.Format( ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"), Desc.text, Price.text, ZpGlobalText.Instance.GetString("Star") );
            }
        }

        ZpPopupDialogBase.m_bForceStartClickPos = true;
        // The dialog name matches the event that ZpInAppStoreGift_StoreManager listens for, and
        // Data travels in ZpParameter so that handler reads it back as parm[0].
        ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "InAppStoreGiftConfirm", null, Content, ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), new ZpParameter( Data ) );
    }
}
