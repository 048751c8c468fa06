/*
 * Plays a "help received" animation whenever a DISPLAY_HELP_POPUP notification arrives. Start sets
 * the localized text texture, hides the animation and records its clip length. Each notification
 * rewinds and hides the animation, then at the end of the frame shows and replays it.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIReceiveHelp : MonoBehaviour {

    public GameObject m_ReceiveAni;
    public Renderer m_ReceiveText;
    
    private float	m_AniTime;
    
	void OnDestroy()	
	{ 
		ZpNotificationCenter.instance.RemoveObserver(this, "DISPLAY_HELP_POPUP");
	}
	
    void OnEnable()
	{
		ZpNotificationCenter.instance.AddObserver(this, DisplayHelpPopup, "DISPLAY_HELP_POPUP" );
	}

	public void DisplayHelpPopup(object InObejct)
	{
        StopCoroutine( "CoroutineDisplay" );
        StartCoroutine( "CoroutineDisplay" );
        // This runs before the coroutine's first step, which waits for the end of the frame, so
        // the rewind and hide happen before the replay.
        ResetState();
	}
	
	IEnumerator CoroutineDisplay()
	{
        yield return new WaitForEndOfFrame();
        
        ZpUtility.EnableRendererRecursive(m_ReceiveAni, true );
        m_ReceiveAni.animation.Play();

		yield return new WaitForSeconds(m_AniTime);
	}

    void ResetState()
    {
        m_ReceiveAni.animation.Rewind();
        
        ZpUtility.EnableRendererRecursive(m_ReceiveAni, false); 
    }
    
	// Use this for initialization
	void Start () 
    {
        m_ReceiveText.material.mainTexture = (Texture)ZpTextureLocalChange.GetLocalTexture("Help_Text");
        
        ResetState();
   
        m_AniTime = m_ReceiveAni.animation.clip.length;
	}
}
