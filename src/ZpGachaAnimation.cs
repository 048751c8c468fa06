/*
 * Shows the gacha animation with an icon picked by gacha type.
 */
using UnityEngine;

public class ZpGachaAnimation : MonoBehaviour 
{
    public Animation GachaAnimation;
    public UISprite spr_gacha_icon;

    /// <summary>
    /// 가챠 타입에 따라 애니메이션을 출력합니다.
    /// </summary>
    /// <param name="gacha_type"></param>
    public void Init(eGachaType gacha_type) 
    {
        string gacha_image = string.Empty;
        // Both paint gacha types share one image; types not listed leave the sprite name empty.
        switch(gacha_type)
        {
            case eGachaType.TOTAL_GACHA:
                gacha_image = "Img_Parts";
                break;
            case eGachaType.SKILL_GACHA:
                gacha_image = "Img_Skill";
                break;
            case eGachaType.PAINT_NORMAL_GACHA:
            case eGachaType.PAINT_HIGH_GACHA:
                gacha_image = "Img_Paint";
                break;
        }
        this.spr_gacha_icon.spriteName = gacha_image;
   }

    public void StartGachaAnimation() 
    {
        // Plays the default clip of the Animation component on GachaAnimation's game object.
        GachaAnimation.animation.Play();
    }
}
