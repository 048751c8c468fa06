/*
 * Shows the match's bonus gold multiplier label, or destroys itself when there is no bonus for the
 * current game mode.
 */
using UnityEngine;

public class ZpGUIEventGold : MonoBehaviour
{
    public UILabel m_Ratio = null;
    

    void Start()
    {
        if (!ZpGameGlobals.m_ScriptGM || !ZpGlobals.PlayerM)
        {
            Destroy(gameObject);
            return;
        }

        // The gold multiplier is kept in tenths, and only values above 10 show a label.
        bool AStartEvent = (ZpGlobals.PlayerM.m_EventReward.m_Gold_MP > 10);

        SolleNixMode ACurrentGameMode = ZpGameGlobals.m_ScriptGM.GetGameMode();
        bool AWorkableGameMode = (ACurrentGameMode != SolleNixMode.PRACTICE && ACurrentGameMode != SolleNixMode.TUTORIAL);
        // An event mode equal to the enum default applies the bonus to every mode other than
        // practice and tutorial.
        AWorkableGameMode &= (ZpGlobals.PlayerM.m_EventReward.m_Mode == default(SolleNixMode) || ZpGlobals.PlayerM.m_EventReward.m_Mode == ACurrentGameMode);

        if (AStartEvent && AWorkableGameMode)
        {
            // For example, 20 splits into 2 and 0 and is shown as X2.0.
            int AMultiNumber = ZpGlobals.PlayerM.m_EventReward.m_Gold_MP / (10);
            int ARestNumber = ZpGlobals.PlayerM.m_EventReward.m_Gold_MP % (10);

            m_Ratio.text = "X" + ZpUIHelper.GetValueToCommaNumber(AMultiNumber) + "." + ZpUIHelper.GetValueToCommaNumber(ARestNumber);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
