/*
 * Wait-room banner for the bonus experience multiplier. It is shown only for a qualifying room
 * mode, slides in after a delay, holds, slides out and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class ZpGUIEventExpWaitRoom : MonoBehaviour
{
    void Start()
    {
        // Destroys the banner when there is no player or room data, so the later GetRoomData calls
        // have a room to read.
        if (!ZpGlobals.PlayerM || !ZpGlobals.PlayerM.GetRoomData()) {
            Destroy(gameObject);
            return;
        }

        bool AStartEvent = (ZpGlobals.PlayerM.m_EventReward.m_Exp_MP > 10);

        SolleNixMode ACurrentGameMode = ZpGlobals.PlayerM.GetRoomData().m_GameMode;
        bool AWorkableGameMode = (ACurrentGameMode != SolleNixMode.PRACTICE && ACurrentGameMode != SolleNixMode.TUTORIAL);
        // An event mode equal to the enum default matches any room mode.
        AWorkableGameMode &= (ZpGlobals.PlayerM.m_EventReward.m_Mode == default(SolleNixMode) || ZpGlobals.PlayerM.m_EventReward.m_Mode == ACurrentGameMode);

        if (AStartEvent && AWorkableGameMode) {
            int AMultiNumber = ZpGlobals.PlayerM.m_EventReward.m_Exp_MP / (10);
            int ARestNumber = ZpGlobals.PlayerM.m_EventReward.m_Exp_MP % (10);

            m_Ratio.text = "X" + ZpUIHelper.GetValueToCommaNumber(AMultiNumber) + "." + ZpUIHelper.GetValueToCommaNumber(ARestNumber);

            // Adds 3 seconds for each other active bonus above 10. Gold and point bonuses together
            // give 6.25 seconds.
            float ADelay = 0.25f;
            if (ZpGlobals.PlayerM.m_EventReward.m_Gold_MP > 10) ADelay += 3.0f;
            if (ZpGlobals.PlayerM.m_EventReward.m_Point_MP > 10) ADelay += 3.0f;

            StartCoroutine("CoroutineDisplay", ADelay);
        }
        else {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Slides to x 0 plus the shared offset in 0.75 seconds, holds for 3 seconds, then slides to x
    /// -1200 minus the offset. It is destroyed 1 second after the slide-out starts.
    /// </summary>
    IEnumerator CoroutineDisplay(float InDelay)
    {
        yield return new WaitForSeconds(InDelay);

        Vector3 ATargetPos = gameObject.transform.localPosition;
        ATargetPos.x = 0;
        ATargetPos += ZpGUIEventGoldWaitRoom.ms_TargetPosAdd;

        TweenPosition ATween = TweenPosition.Begin(gameObject, 0.75f, ATargetPos);
        ATween.method = UITweener.Method.EaseOut;

        yield return new WaitForSeconds(3.0f);

        ATargetPos = gameObject.transform.localPosition;
        ATargetPos.x = -1200;
        // The current position still includes the added offset, so subtracting it returns the y
        // and z values to where they started.
        ATargetPos -= ZpGUIEventGoldWaitRoom.ms_TargetPosAdd;

        ATween = TweenPosition.Begin(gameObject, 0.75f, ATargetPos);
        ATween.method = UITweener.Method.EaseOut;

        yield return new WaitForSeconds(1.0f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Must be assigned before Start, which writes the multiplier text into it.
    /// </summary>
    public UILabel m_Ratio = null;
}
