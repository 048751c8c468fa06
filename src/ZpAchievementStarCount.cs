/*
 * Shows lit or unlit stars for an achievement row. Each public call first runs Init, which hides
 * every on-star and shows every off-star, then turns on the first count on-stars or all of them.
 */
using UnityEngine;

public class ZpAchievementStarCount : MonoBehaviour 
{
    public GameObject[] spr_OnStar;
    public GameObject[] spr_OffStar;


    public void SetStarOn(int count)
    {
        Init();
        for (int i = 0; i < count; i++)
        {
            // Counts larger than the array simply light every star.
            if (i >= spr_OnStar.Length)
                continue;

            spr_OnStar[i].SetActive(true);
        }
    }
    
    public void SetStarOnMax()
    {
        Init();
        for (int i = 0; i < spr_OnStar.Length; i++)
        {
            spr_OnStar[i].SetActive(true);
        }
    }

    //초기화
    void Init()
    {
        for (int i = 0; i < spr_OnStar.Length; i++)
        {
            spr_OnStar[i].SetActive(false);
        }
        for (int i = 0; i < spr_OffStar.Length; i++)
        {
            spr_OffStar[i].SetActive(true);
        }
    }
}
