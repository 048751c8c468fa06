/*
 * Plays the making effect on a timeline set in Awake. The making visuals swap to fade-out visuals
 * at mf_FadeOutTime, a half-time flag is raised partway through the fade, and the object destroys
 * itself at mf_TotalAnimTime. The making screen polls that flag to time its result popup, and
 * skipping also raises the flag.
 */
using UnityEngine;

public class ZpTuningShop_Making_Effect : ZpPopupDialogBase
{
    public GameObject mObj_MakingEffect;
    public GameObject mObj_FadeOut;

    bool mb_CheckFadeOutAnim = false;

    public float mf_TotalAnimTime;
    public float mf_FadeOutTime;

    public bool IsFadeOutAnimHalfTime
    {
        get { return mb_CheckFadeOutAnim; }
    }

    void Awake()
    {
        Invoke("DestroyEffect", mf_TotalAnimTime);
        Invoke("StartFadeOut", mf_FadeOutTime);

        // sound total_time (mf_TotalAnimTime - mf_FadeOutTime) / 2
        float fLastTime = (mf_TotalAnimTime - mf_FadeOutTime) / 2;

        // anim switch total_time - (mf_TotalAnimTime - mf_FadeOutTime) / 2
        float fAnimHalfTime = mf_TotalAnimTime - fLastTime;
        // For example, a total of 3 s and a fade at 2 s give fLastTime 0.5 and raise the flag at
        // 2.5 s, midway between fade start and destruction.
        Invoke( "FadeOutAnim_HalfTime", fAnimHalfTime );
    }

    void StartFadeOut()
    {
        if (null == mObj_FadeOut) 
        {
            return;
        }
        NGUITools.SetActive(mObj_FadeOut,true);
        NGUITools.SetActive(mObj_MakingEffect,false);
    }

    void DestroyEffect()
    {
        // Setting the flag here releases a waiting caller even when a skip destroys the effect
        // before half-time.
        mb_CheckFadeOutAnim = true;
        Debug.LogWarning("Destroy Effect");
        Destroy(this.gameObject);
    }

    public void PressBtn_Skip()
    {
        DestroyEffect();
    }

    void FadeOutAnim_HalfTime()
    {
        mb_CheckFadeOutAnim = true;
    }
}
