/*
 * Shows the retire countdown digits and the retired animation. Start hides both and caches the
 * count sprite, so it must run before SetCount; ShowRetired replaces the count with the animation.
 */
using UnityEngine;

public class ZpRetire : MonoBehaviour {

    public GameObject m_RetireCount;
    public Animation m_RetireAnimation;

    UISprite spr_RetireCount;

    private string[] countSpriteNames = { "count_retire01", "count_retire02", "count_retire03",
                             "count_retire04", "count_retire05", "count_retire06",
                             "count_retire07", "count_retire08", "count_retire09",
                             "count_retire10"};

	// Use this for initialization
	void Start ()
    {
        ZpUtility.SetActiveSelf(m_RetireCount, false);

        spr_RetireCount = m_RetireCount.GetComponent<UISprite>();
        m_RetireAnimation.gameObject.SetActive(false);
	}

    public void SetCount( int n)
    {
        // Counts 1 to 10 pick countSpriteNames[n - 1], so 3 shows "count_retire03"; any other
        // value only disables the sprite and leaves its object's active state unchanged.
        if(n >= 1 && n <= 10)
        {
            ZpUtility.SetActiveSelf(m_RetireCount, true);

            spr_RetireCount.enabled = true;
            spr_RetireCount.spriteName = countSpriteNames[ n - 1 ];
            spr_RetireCount.MakePixelPerfect();
        }
        else
        {
            spr_RetireCount.enabled = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowRetired()
    {
        ZpUtility.SetActiveSelf(m_RetireCount, false);

        m_RetireAnimation.gameObject.SetActive(true);
        m_RetireAnimation.Play();
    }
    
    public void HideRetireCount()
    {
        ZpUtility.SetActiveSelf(m_RetireCount, false);
    }
    
    public void HideRetire()
    {
        ZpUtility.SetActiveSelf(m_RetireCount, false);
        m_RetireAnimation.gameObject.SetActive(false);
    }
}
