/*
 * Keeps the background-music volume global in step with a UI slider. Start loads the stored volume
 * into the slider. Each LateUpdated copies the slider value back and, on change, calls
 * OnSliderChange and posts GAME_MENU_VOL when the state is GAME_MENU.
 */
using UnityEngine;

public class ZpMenuSoundSliderBGM : ZpMenuSoundSliderBase
{
	public ZpMenuSoundSliderBGM()
    {

    }

    /*************************************************************************
		Inherited methods
	*************************************************************************/
	public override void Start()
    {
        UISlider l_UISlider = vol.GetComponent<UISlider>();

        //Setup DefaultValue
        preval1 = l_UISlider.sliderValue = ZpGameGlobals.m_SoundVolmn_BGM;
	}

    /// <summary>
    /// Writes val to both the slider and the global, and records it in preval1 so the next frame
    /// sees no change.
    /// </summary>
    public override void OnSliderChange(float val)
    {
        vol.GetComponent<UISlider>().sliderValue = ZpGameGlobals.m_SoundVolmn_BGM = val;

        preval1 = val;
    }

    /// <summary>
    /// Runs every frame through the base LateUpdate. Example: with preval1 0.5, a drag to 0.7 sets
    /// the global to 0.7, 0.7 differs from 0.5, so OnSliderChange records 0.7 and the notification
    /// carries 0.7. On the next frame both are 0.7 and nothing fires.
    /// </summary>
    public override void LateUpdated()
    {
        UISlider l_UISlider = vol.GetComponent<UISlider>();

        ZpGameGlobals.m_SoundVolmn_BGM = l_UISlider.sliderValue;

        if (preval1 != ZpGameGlobals.m_SoundVolmn_BGM)
        {
            ZpGameGlobals.m_SoundVolmn_BGM = l_UISlider.sliderValue;

            OnSliderChange(ZpGameGlobals.m_SoundVolmn_BGM);

            // The MAIN_MENU branch does nothing, so only the in-game menu posts the volume
            // notification.
            if (EGameSate == GAME_STATE.GAME_MENU)
            {
                ZpNotificationCenter.instance.PostNotification("GAME_MENU_VOL", ZpGameGlobals.m_SoundVolmn_BGM);
            }
            else if (EGameSate == GAME_STATE.MAIN_MENU)
            {
            }
        }
    }
}
