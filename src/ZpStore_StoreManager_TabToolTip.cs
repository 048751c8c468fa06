/*
 * Shows a store tab tooltip sprite for a given tooltip type and hides it again after a delay.
 * Initilize hides the object and fills a table from tooltip type to sprite name. A
 * Store_Tab_TweetToolTip call, the event name registered in Awake, activates the object, swaps the
 * sprite and starts a timed close coroutine.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpStore_StoreManager_TabToolTip : MonoBehaviour
{
    // 툴팁의 ToolTipType 정보.
    public enum Type
    {
        BODY,
        SPOILER,
        WHEEL,
        PAINT,
        VEHICLE_DESNEY_STORE,
        RIO,
        VANILLA,
        TOTO,
        AVATAR_DESNEY,
    }

    public UISprite Sprite;

    /// <summary>
    /// Seconds the tooltip stays visible before OnWaitCloseCount_Store hides it.
    /// </summary>
    float deltaTime = 5f;
    // 툴팁 이미지들.
    Dictionary<Type, string> ToolTipPool = new Dictionary<Type, string>();

    //---------------------------------------
    private string GetToolTipString(Type type)
    {
        // TryGetValue leaves str null for a type not in the table, so every lookup yields null
        // until Initilize has filled it.
        string str = null;
        ToolTipPool.TryGetValue(type, out str);
        return str;
    }

    //---------------------------------------
    public void Initilize()
    {
        NGUITools.SetActive(gameObject, false);

        // Indexer assignment overwrites existing entries, so calling Initilize more than once does
        // not throw on duplicate keys.
        ToolTipPool[Type.BODY] = "Car_Body";
        ToolTipPool[Type.SPOILER] = "Car_Wing";
        // WHEEL and PAINT share the same sprite name, so both types show the same image.
        ToolTipPool[Type.WHEEL] = "Car_Tier";
        ToolTipPool[Type.PAINT] = "Car_Tier";
        ToolTipPool[Type.VEHICLE_DESNEY_STORE] = "Car_D";

        ToolTipPool[Type.RIO] = "Character_Rio";
        ToolTipPool[Type.VANILLA] = "Character_banillra";
        ToolTipPool[Type.TOTO] = "Character_Toto";
        ToolTipPool[Type.AVATAR_DESNEY] = "Character_D";
    }

    //---------------------------------------
    System.Collections.IEnumerator OnWaitCloseCount_Store()
    {
        StopCoroutine("OnWaitCloseCount_Store");

        yield return new WaitForSeconds(deltaTime);

        NGUITools.SetActive(gameObject, false);
    }
    //---------------------------------------
    /// <summary>
    /// 툴팁을 띄운다.
    /// </summary>
    public void Store_Tab_TweetToolTip(Type type)
    {
        // The object is activated before StartCoroutine because Unity cannot start a coroutine on
        // an inactive GameObject.
        NGUITools.SetActive(gameObject, true);

        // 이미지를 바꾼다.
        Sprite.spriteName = GetToolTipString(type);

        // 일정 시간 후 툴팁을 닫는다.
        StartCoroutine("OnWaitCloseCount_Store");
    }

    //---------------------------------------
    void Awake()
    {
        // Registered in Awake and removed only in OnDestroy, so the listener stays registered
        // while Initilize or the close timer has the object hidden.
        ZpEventListener.AddListener("Store_Tab_TweetToolTip", this);
    }
    //---------------------------------------
    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }
    //---------------------------------------
}
