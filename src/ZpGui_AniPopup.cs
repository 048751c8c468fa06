/*
 * Drives "excellent" popup animations. Start hides the renderers of both popup objects.
 * PlayExellent raises a combo count, capped at m_ExellectComboMax, and plays the excellent
 * object's animation clip, keeping its renderers on only for the clip length plus 0.1 s.
 * ExellentFail resets the count. SetComboNumber shows a number using one renderer per digit.
 */
using UnityEngine;
using System.Collections;

public class ZpGUI_AniPopup : MonoBehaviour 
{
    public GameObject m_Exellent;
    public GameObject m_ExellentCombo;
    public Renderer[] m_ArrayComboNumber;
    public Material[] m_ArrayNumberMaterial;
    public string[] m_ArrayComboAnimation;
    int m_ExellentComboCnt = 0;     
    public int m_ExellectComboMax = 999;
	// Use this for initialization
	void Start () 
    {
        if (m_Exellent)
        {
            ZpUtility.EnableRendererRecursive(m_Exellent, false);
        }
        if (m_ExellentCombo)
        {
            ZpUtility.EnableRendererRecursive(m_ExellentCombo, false);
        }
	}

    public void PlayExellent()
    {
        m_ExellentComboCnt++;
        if(m_ExellentComboCnt > m_ExellectComboMax)
        {
            m_ExellentComboCnt = m_ExellectComboMax;
        }
        StartCoroutine("CoroutinePlayAnimation", m_Exellent);   
    }

    public void ExellentFail()
    {
        m_ExellentComboCnt = 0;
    }

    void SetComboNumber(int InCombo)
    {
        foreach (Renderer AComboRender in m_ArrayComboNumber)
        {
            AComboRender.enabled = false;
        }
        
        if (InCombo > 1000)
        {
            InCombo = 999;   
        }
        
        int loopNumber = 0;
        // Digits are written least significant first: 123 puts 3 on renderer 0, 2 on renderer 1
        // and 1 on renderer 2. An input of 0 leaves every renderer disabled.
        while (InCombo > 0)
        {
            m_ArrayComboNumber[loopNumber].enabled = true;
            m_ArrayComboNumber[loopNumber].material = m_ArrayNumberMaterial[(InCombo % 10)];
            InCombo = InCombo / 10;
            loopNumber++;
        }
    }

    IEnumerator CoroutinePlayAnimation(GameObject InObject)
    {
        ZpUtility.EnableRendererRecursive(InObject, true);

        string ClipName = InObject.animation.clip.name;
        ZpLog.Normal(ZpLog.E_Category.None, "CoroutinePlayAnimation InAniPopup:" + InObject + "AnimationName:" + ClipName);

        // Cross-fading over 0 s switches to the clip immediately. The wait then covers the clip's
        // length plus 0.1 s before the renderers are hidden.
        InObject.animation.CrossFade(ClipName, 0f);
        yield return new WaitForSeconds(InObject.animation[ClipName].length + 0.1f);

        ZpUtility.EnableRendererRecursive(InObject,false);
    }
}
