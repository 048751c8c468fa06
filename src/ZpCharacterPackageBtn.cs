/*
 * Shows or hides a character-package sale button. Start and the sale-end events run a check that
 * looks up the product for the current real time. If there is a product, the check prepares in-app
 * purchasing and requests the purchase count; otherwise the button is hidden. OnButtonFuntion
 * stores the package ID and count on the player and shows the button.
 */
using UnityEngine;
using System.Collections;



public class ZpCharacterPackageBtn : MonoBehaviour
{
    private string ProductID = null;
    private int CharacterPackgeID = 0;
    tagCharacterEventSetTimerInfo	sellInfo;

    void Awake()
    {
        ZpEventListener.AddListener("CharacterPackageSellEnd", this);
        ZpEventListener.AddListener("CharacterPackageSellCountEnd", this);
        ZpEventListener.AddListener("OnButtonFuntion", this);

    }
    void Start()
    {

        CheckCharacterPackageTime();

    }

    void CheckCharacterPackageTime()
    {
        // Stopping by name first keeps only a single check running.
        StopCoroutine("StartCharacterPackageTime");
        StartCoroutine("StartCharacterPackageTime");
    }

    void OnButtonFuntion(int PurchaseCount)
    {
       
        // A different package resets the stored ID and count. For the same package the count only
        // rises: a stored 3 with a reply of 2 stays 3, and a reply of 5 becomes 5.
        if (ZpGlobals.PlayerM.CharacterPackgeID != CharacterPackgeID)
        {
            ZpGlobals.PlayerM.CharacterPackgeID = CharacterPackgeID;
            ZpGlobals.PlayerM.CharacterPackgeBuyCount = PurchaseCount;
        }

        if (ZpGlobals.PlayerM.CharacterPackgeBuyCount <= PurchaseCount)
        {
            ZpGlobals.PlayerM.CharacterPackgeBuyCount = PurchaseCount;
        }
        Debug.Log("@@@@@@@@@@ CMD_PacketCSRsEventCharacterPackagePurchaseCount : " + ZpGlobals.PlayerM.CharacterPackgeBuyCount.ToString());
        gameObject.SetActive(true);
    }

    IEnumerator StartCharacterPackageTime()
    {

        // Every branch leaves the loop on its first pass and nothing yields a value, so
        // StartCoroutine runs the whole check at once.
        while (true)
        {
            if (ZpGlobals.PlayerM.isCharacter_Package_Button)
            {

                ProductID =  ZpGlobals.s_ScriptCSVDataPool.ICSVCharacterEventSetTimerInfo.OnStartProductID(ZpRealTime.NowRealTime());

                sellInfo = ZpGlobals.s_ScriptCSVDataPool.ICSVCharacterEventSetTimerInfo.GetCharacterEventSetTimerInfo(ProductID);
                CharacterPackgeID = sellInfo.ID;

                // An empty product ID hides the button.
                if (ProductID.Length > 0)
                {

                    ZpSingleton<ZpInAppManager>.instance.Initialize();
                    Debug.Log("@@@@@@@@@@ StartCharacterPackageTime : " + ZpGlobals.PlayerM.CharacterPackgeBuyCount.ToString() + " : " + sellInfo.ID.ToString());
                    // The button is shown again when the reply reaches OnButtonFuntion; offline no
                    // count is asked (no network object), and the button stays shown.
                    if (ZpGlobals.UsingNetwork)
                        ZpGlobals.Network.SendTCP_PacketCSRqEventCharacterPackagePurchaseCount(CharacterPackgeID);

                    break;

                }
                else
                {
                    gameObject.SetActive(false);
                    yield break;
                }
               
            }
            else
            {
                gameObject.SetActive(false);
                yield break;
            }
            
        }
        
    }


    void CharacterPackageSellCountEnd()
    {
        CheckCharacterPackageTime();
    }

    void CharacterPackageSellEnd()
    {
        // The check finishes inside the call, so the object is hidden afterwards whatever the
        // check found.
        CheckCharacterPackageTime();
        gameObject.SetActive(false);

    }


    void PressButton_Character()
    {
        GameObject character = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabCharacterssales");
        // The popup receives the product ID found by the last check.
        character.GetComponent<ZpCharacterPackagePopup>().Init(ProductID);
    }

   
  
}
