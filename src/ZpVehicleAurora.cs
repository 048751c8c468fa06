/*
 * Attaches and animates an aurora effect prefab whose variant is picked from a body level. Prefabs
 * are loaded from Resources once per path and kept in a static cache shared by every instance, and
 * each Play instantiates a new copy under the given parent. Play runs either a start-then-idle
 * sequence or a one-shot sequence that ends by itself after a fixed idle time. The one-shot
 * sequence and Stop both finish with the end animation, then destroy the effect object and this
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpVehicleAurora : MonoBehaviour
{
    /// <summary>
    /// Keyed by resource path; entries are added on first load and never removed, so later plays of
    /// the same level skip Resources.Load.
    /// </summary>
    private static Dictionary<string, Object> ms_DicryAuroraPool = new Dictionary<string, Object>();
    public static int AURORA_MAXCOUNT = 9;
    private const float m_ConstPlayOnceTime = 5.0f;
    private const int m_ConstLevelInterval = 1;

    private GameObject m_RootAurora;
    private readonly string m_ConstEffectAuroraName = "Aurora";
    private readonly string m_AnimationStartName = "Aurora-Start";
    private readonly string m_AnimationIdleName = "Aurora-Idle";
    private readonly string m_AnimationEndName = "Aurora-End";

    private GameObject InstantiateAurora(string InPath)
    {
        Object AObject = null;
        if (!ms_DicryAuroraPool.TryGetValue(InPath, out AObject))
        {
            AObject = Resources.Load(InPath);
            ms_DicryAuroraPool.Add(InPath, AObject);
        }

        return Instantiate(AObject) as GameObject;
    }

    public void Play(int InBodyLevel, Transform InParent, bool IsOnce = false)
    {
        // With an interval of 1 the level equals the body level, capped at 9; body level 12 gives
        // 9, while levels 0 and 1 play nothing.
        int ALevel = InBodyLevel / m_ConstLevelInterval;
        if (ALevel > AURORA_MAXCOUNT)
        {
            ALevel = AURORA_MAXCOUNT;
        }

        if (ALevel >= 2)
        {
            // Level 3, for example, loads "VehicleEffect/Aurora/Aurora3".
            string APath = "VehicleEffect/Aurora/" + m_ConstEffectAuroraName + ALevel.ToString();
            m_RootAurora = InstantiateAurora(APath);
            if (m_RootAurora)
            {
                m_RootAurora.transform.parent = InParent;
                m_RootAurora.transform.localPosition = Vector3.zero;
                m_RootAurora.transform.localRotation = Quaternion.identity;
                if (IsOnce)
                {
                    // Stopping by name first keeps two copies of the same sequence from running at
                    // once on this component.
                    StopCoroutine("CoroutinePlayOnce");
                    StartCoroutine("CoroutinePlayOnce");
                }
                else
                {
                    StopCoroutine("CoroutineStart");
                    StartCoroutine("CoroutineStart");
                }
            }
        }
    }

    public void PlayOnce(int InBodyLevel, Transform InParent)
    {
        Play(InBodyLevel, InParent, true);
    }

    public void Stop()
    {
        if (m_RootAurora)
        {
            // The end sequence destroys the effect and this component, so nothing can be played on
            // it afterwards.
            StartCoroutine("CoroutineEnd");
        }
    }

    IEnumerator CoroutineStart()
    {
        Animation AAnimation = m_RootAurora.GetComponent<Animation>();
        if (AAnimation)
        {
            AnimationState AAnimState = AAnimation[m_AnimationStartName]; ;
            float ALength = AAnimState.length;
            AAnimation.Play(m_AnimationStartName);
            // Waits the start clip's own length before cross-fading into idle, which then lasts
            // until Stop is called.
            yield return new WaitForSeconds(ALength);
            AAnimation.CrossFade(m_AnimationIdleName);
        }
    }

    IEnumerator CoroutinePlayOnce()
    {
        Animation AAnimation = m_RootAurora.GetComponent<Animation>();
        if (AAnimation)
        {
            AnimationState AAnimState = AAnimation[m_AnimationStartName]; ;
            float ALength = AAnimState.length;
            AAnimation.Play(m_AnimationStartName);
            yield return new WaitForSeconds(ALength);
            AAnimation.CrossFade(m_AnimationIdleName);
            // Holds the idle state for the fixed 5 seconds before fading into the end clip.
            yield return new WaitForSeconds(m_ConstPlayOnceTime);
            AAnimState = AAnimation[m_AnimationEndName]; ;
            ALength = AAnimState.length;
            AAnimation.CrossFade(m_AnimationEndName);
            yield return new WaitForSeconds(ALength);
            Destroy(m_RootAurora);
            Destroy(this);
        }
    }

    IEnumerator CoroutineEnd()
    {
        Animation AAnimation = m_RootAurora.GetComponent<Animation>();
        if (AAnimation)
        {
            AnimationState AAnimState = AAnimation[m_AnimationEndName];
            float ALength = AAnimState.length;
            AAnimation.CrossFade(m_AnimationEndName);
            yield return new WaitForSeconds(ALength);
        }

        // These run even without an Animation component, so Stop always removes the effect, unlike
        // the one-shot sequence.
        Destroy(m_RootAurora);
        Destroy(this);
    }
}
