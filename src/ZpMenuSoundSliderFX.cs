/*
 * Keeps the effects volume global in step with a UI slider and plays mSound at the new volume
 * whenever the value changes, as audible feedback. preval1 holds the last handled value.
 */
using UnityEngine;

public class ZpMenuSoundSliderFX : ZpMenuSoundSliderBase
{
	public ZpMenuSoundSliderFX()
    {

    }

    /*************************************************************************
		Inherited methods
	*************************************************************************/
	public override void Start()
    {
        UISlider l_UISlider = vol.GetComponent<UISlider>();

        //Setup DefaultValue
        preval1 = l_UISlider.sliderValue = ZpGameGlobals.m_SoundVolmn_EFF;
	}

    /// <summary>
    /// Syncs the slider and the global to val and records val in preval1.
    /// </summary>
    public override void OnSliderChange(float val)
    {
        vol.GetComponent<UISlider>().sliderValue = ZpGameGlobals.m_SoundVolmn_EFF = val;

        preval1 = val;
    }

    /// <summary>
    /// Example: with preval1 0.3, a drag to 0.8 stores 0.8, calls OnSliderChange, and plays mSound
    /// at volume 0.8 and pitch 1. Later frames with no drag play nothing.
    /// </summary>
    public override void LateUpdated()
    {
        UISlider l_UISlider = vol.GetComponent<UISlider>();
        
        ZpGameGlobals.m_SoundVolmn_EFF = l_UISlider.sliderValue;

        if (preval1 != ZpGameGlobals.m_SoundVolmn_EFF)
        {
            ZpGameGlobals.m_SoundVolmn_EFF = l_UISlider.sliderValue;

            OnSliderChange(ZpGameGlobals.m_SoundVolmn_EFF);

            NGUITools.PlaySound(mSound, ZpGameGlobals.m_SoundVolmn_EFF, 1f);
        }
    }
}
