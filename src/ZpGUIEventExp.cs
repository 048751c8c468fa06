/*
 * Shows the match's bonus experience multiplier label, or destroys itself when there is no bonus
 * for the current game mode.
 */
using UnityEngine;

public class ZpGUIEventExp : MonoBehaviour
{
    public UILabel m_Ratio = null;

    void Start()
    {
        if (!ZpGameGlobals.m_ScriptGM || !ZpGlobals.PlayerM)
        {
            Destroy(gameObject);
            return;
        }

        // The multiplier is kept in tenths, and only values above 10 count, so 10 (x1.0) or less
        // shows nothing.
        bool AStartEvent = (ZpGlobals.PlayerM.m_EventReward.m_Exp_MP > 10);

        SolleNixMode ACurrentGameMode = ZpGameGlobals.m_ScriptGM.GetGameMode();
        bool AWorkableGameMode = (ACurrentGameMode != SolleNixMode.PRACTICE && ACurrentGameMode != SolleNixMode.TUTORIAL);
        // An event mode equal to the enum default applies the bonus to every mode. Otherwise it
        // must equal the current mode.
        AWorkableGameMode &= (ZpGlobals.PlayerM.m_EventReward.m_Mode == default(SolleNixMode) || ZpGlobals.PlayerM.m_EventReward.m_Mode == ACurrentGameMode);


        if (AStartEvent && AWorkableGameMode)
        {
            // For example, 15 splits into 1 and 5 and is shown as X1.5.
            int AMultiNumber = ZpGlobals.PlayerM.m_EventReward.m_Exp_MP / (10);
            int ARestNumber = ZpGlobals.PlayerM.m_EventReward.m_Exp_MP % (10);

            m_Ratio.text = "X" + ZpUIHelper.GetValueToCommaNumber(AMultiNumber) + "." + ZpUIHelper.GetValueToCommaNumber(ARestNumber);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
