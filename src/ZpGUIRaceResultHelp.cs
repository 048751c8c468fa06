/*
 * Shows tutorial hints on the race result screen one at a time. Outside tutorial mode the object
 * destroys itself at Start. In tutorial mode it fills three hint labels, hides all hint widgets
 * and registers for EVENT_GUI_RESULT_HELP_RESULT, whose handler of the same name reveals one label
 * and sprite pair with a bounce.
 */
using UnityEngine;

public class ZpGUIRaceResultHelp : MonoBehaviour 
{
	public enum HELP : int
	{
	    RECORD = 0,
		CONFIRM,
		POINT,
		
		END
	};
	
	private const float m_ConstStepWaitTime = 0.5f;
	
	public UILabel[] m_ArrayLabelHelp;
	public UISprite[] m_ArraySpriteHelp;
	
	void Start() 
	{
		if (ZpGameGlobals.m_ScriptGM.GetGameMode() == SolleNixMode.TUTORIAL)
		{
			// The label array needs at least three entries here.
			m_ArrayLabelHelp[0].text = ZpGlobalText.Instance.GetString("TutorialResultHelp01");
			m_ArrayLabelHelp[1].text = ZpGlobalText.Instance.GetString("TutorialResultHelp02");
			m_ArrayLabelHelp[2].text = ZpGlobalText.Instance.GetString("TutorialResultHelp03");
			
			ZpEventListener.AddListener("EVENT_GUI_RESULT_HELP_RESULT", this);
			
			foreach (UILabel Widget in m_ArrayLabelHelp)
			{
				Widget.enabled = false;
			}
			
			foreach (UISprite Widget in m_ArraySpriteHelp)
			{
				Widget.enabled = false;
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	void EVENT_GUI_RESULT_HELP_RESULT(HELP InType)
	{
		// The HELP value is the index into both arrays, e.g. POINT opens entry 2.
		m_ArrayLabelHelp[(int)InType].enabled = true;
		m_ArraySpriteHelp[(int)InType].enabled = true;
		
		AnimationScale(m_ArrayLabelHelp[(int)InType]);
		AnimationScale(m_ArraySpriteHelp[(int)InType]);
	}
	
	void AnimationScale(UISprite InSprite)
	{
		Vector3 OrignalScale = InSprite.transform.localScale;
		TweenScale Scale = TweenScale.Begin(InSprite.gameObject, 0.5f, OrignalScale);
		Scale.method = UITweener.Method.BounceIn;
		// Grows from half size back to the scale read at call time over 0.5 s.
		Scale.from = OrignalScale * 0.5f;
	}
	
	void AnimationScale(UILabel InLabel)
	{
		Vector3 OrignalScale = InLabel.transform.localScale;
		TweenScale Scale = TweenScale.Begin(InLabel.gameObject, 0.5f, OrignalScale);
		Scale.method = UITweener.Method.BounceIn;
		Scale.from = OrignalScale * 0.5f;
	}
}
