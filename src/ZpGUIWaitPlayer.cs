/*
 * Shows a localized waiting message and its background when EVENT_GUI_WAITPLAYER(true) arrives,
 * sliding the panel in from half a screen width to the left. CoroutineDisplay then loops without
 * end, retyping the label through CoroutineTextDisplay and polling m_OnTextDisplay until each pass
 * ends. EVENT_GUI_WAITPLAYER(false) stops both coroutines and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIWaitPlayer : MonoBehaviour {
    public UILabel m_LabelMessage;
	public UISprite m_SpriteBG;
	private bool m_OnTextDisplay;
	
	void Start () {
		m_LabelMessage.text = ZpGlobalText.Instance.GetString("Ingame_WaitingMessage");
		m_LabelMessage.enabled = false;
		m_SpriteBG.enabled = false;
		
		ZpEventListener.AddListener("EVENT_GUI_WAITPLAYER", this);
	}
	void OnDestroy() {
		ZpEventListener.RemoveListener(this);
	}
	
	void EVENT_GUI_WAITPLAYER(bool IsActive) {
		if(IsActive) {
			m_LabelMessage.enabled = true;
			m_SpriteBG.enabled = true;
			StartCoroutine("CoroutineDisplay");
			
            Vector3 ALocalPos = transform.localPosition;
			TweenPosition ATween = TweenPosition.Begin(this.gameObject, 0.75f, ALocalPos);
            ATween.from = new Vector3(ALocalPos.x - Screen.width * 0.5f, ALocalPos.y, ALocalPos.z);
			ATween.method = UITweener.Method.BounceIn;
		}
		else {
			// Both coroutines were started by string name, which lets StopCoroutine by name stop
			// them.
			StopCoroutine("CoroutineDisplay");
			StopCoroutine("CoroutineTextDisplay");
			Destroy(this.gameObject);	
		}
	}
	
	// Display Coroutine
	IEnumerator CoroutineDisplay() {
		do {
            yield return new WaitForSeconds(1.0f);

			StartCoroutine("CoroutineTextDisplay", m_LabelMessage);
            while (m_OnTextDisplay == true)
			{
				yield return new WaitForEndOfFrame();	
			}
			
			yield return new WaitForSeconds(1.0f);
		} while(true);
	}
	IEnumerator CoroutineTextDisplay(UILabel InLabel) {
		m_OnTextDisplay = true;
		
		string ATextDisplay = string.Empty;
		// The full text is read from the label and written back at the end, so each loop of
		// CoroutineDisplay retypes the same string.
		string ATextAll = InLabel.text;
		
		for(int Index = 0; Index<ATextAll.Length; ++Index) {
			ATextDisplay += ATextAll[Index];
			InLabel.text = ATextDisplay;
			
			// Uses real time, so Time.timeScale does not change the typing speed; at 0.1 s per
			// character, a 20-character message takes about 2 s.
			float AStartTime = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup - AStartTime < 0.1f) {
				yield return new WaitForEndOfFrame();
			}
		}
		ATextDisplay = ATextAll;
		InLabel.text = ATextDisplay;
		
		yield return new WaitForSeconds(0.5f);
		m_OnTextDisplay = false;
	}
}
