/*
 * Shows or hides the bike tab object; Initialize runs on show but its body is empty.
 */
using UnityEngine;

/// <summary>
/// 상점: 바이크 탭
/// </summary>
public class ZpStore_StoreManager_BikeCategoryTab : MonoBehaviour
{
    public ZpStore_StoreManager StoreManager;

	public void Show(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);

        if (isShow)
            Initialize();
    }

    private void Initialize()
    {
    }
}
