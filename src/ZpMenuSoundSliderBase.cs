/*
 * Base class for volume sliders. Unity calls the private LateUpdate, which forwards each frame to
 * the virtual LateUpdated that subclasses override.
 */
using UnityEngine;

public class ZpMenuSoundSliderBase : MonoBehaviour
{
    public ZpMenuSoundSliderBase()
    {

    }


    /*************************************************************************
		Constants
	*************************************************************************/
    public enum GAME_STATE
    {
        /// <summary>
        /// EGameSate holds one of these; the BGM slider posts its notification only for GAME_MENU.
        /// </summary>
        MAIN_MENU = 0,
        GAME_MENU = 1,
        MAX
    }

	/*************************************************************************
		Fields
	*************************************************************************/
    private static AudioListener mListener;

    /// <summary>
    /// The last volume a subclass handled, compared each frame to detect a slider change.
    /// </summary>
    public float preval1;

	public AudioClip mSound;

    public GAME_STATE EGameSate;

    /// <summary>
    /// Transform whose UISlider component subclasses read and write.
    /// </summary>
    public Transform vol;

	/*************************************************************************
		Virtual methods
	*************************************************************************/
	public virtual void Start ()
    {

    }

    public virtual void OnSliderChange(float val)
    {
        
    }

    void Update()
    {

    }

    public virtual void LateUpdated()
    {
        
    }

    /// <summary>
    /// Unity calls this hook by name; overriding LateUpdated is how subclasses get per-frame work.
    /// </summary>
    private void LateUpdate()
    {
        LateUpdated();
    }
}
