using UnityEngine;
using System.Collections;

#if UNITY_STANDALONE_WIN || UNITY_ANDROID
#elif UNITY_WP8
using System;
#endif


public class ZpLobby_MagicBox : MonoBehaviour {

	private const float m_ConstDigitInterval = 0.02f;
	private const float m_Duration = 10.0f;
	public float m_fDelay = 0.3f;
	private float m_deltaTime = 0;
	private int m_MagicBoxScaleAnimFlag = 0;

	#region UI
	public UISlider m_SliderMagicBox;
	public GameObject m_MagicBoxBtn;
	public GameObject prefebPlusEffect;
	public UILabel m_LabelBarMagicPoint;
	public UILabel m_LabelBoxMagicPoint;
	#endregion

	void Awake () {
		if (ZpGlobals.SceneM.MainMenuScene == null) {
			return;
		}

		ZpEventListener.AddListener("OnSendFlowerComplate", this);
		ZpEventListener.AddListener("OnRefreshMagicPoint", this);
		ZpEventListener.AddListener("RefreshTaskBarOpenResult", this);

		if (!ZpGlobals.SceneManagerIsNull())
		{
			UIButtonMessage[] btnMsg = gameObject.GetComponentsInChildren<UIButtonMessage>();
			foreach ( UIButtonMessage msg in btnMsg)
			{
				msg.target = gameObject;
			}
		}

		UIButtonMessage btnMagicMsg = m_MagicBoxBtn.GetComponent<UIButtonMessage>();
		btnMagicMsg.target = ZpGlobals.SceneM.MainMenuScene.gameObject;

		OnRefreshMagicPoint ();
	}
	
	// Use this for initialization
	void Start () {
		if (!ZpGlobals.SceneManagerIsNull())
		{
			m_MagicBoxBtn.GetComponent<UIButtonMessage>().target = gameObject;
		}
	}

	void OnDestroy() {
		ZpEventListener.RemoveListener(this);
	}

	public void Show(bool isShow) {
		if (isShow == ZpUtility.GetActive(gameObject)) {
			return;
		}

		NGUITools.SetActive(this.gameObject, isShow);
		
		if(isShow) {
			Initialize();
		}
	}

	public void OnSendFlowerComplate() {
		float x = Mathf.Lerp(5f, 545.7211f, m_SliderMagicBox.sliderValue / 1f);

		GameObject effectObj = NGUITools.AddChild(gameObject, prefebPlusEffect);
		effectObj.transform.localPosition = new Vector3(x, m_SliderMagicBox.gameObject.transform.localPosition.y, -4);
		TweenPosition.Begin(effectObj, 2f, new Vector3(x, m_SliderMagicBox.gameObject.transform.localPosition.y + 25, effectObj.transform.localPosition.z));

		long bonus = 3;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("sendflower_magicpoint_bonus", out bonus);
		effectObj.GetComponentInChildren<UILabel>().text = ZpUIHelper.GetValueToCommaNumber( bonus );

		Destroy(effectObj, 2.5f);
	}

	public void OnRefreshMagicPoint() {
		if (ZpGlobals.PlayerM)
		{
			float remain = ( ZpGlobals.PlayerM.MagicPoint % 100f );
			remain = (remain == 0) ? 0 : remain / 100;
			
			int uiMagacPioint = ZpGlobals.PlayerM.MagicPoint % 100;
			ZpUIHelper.AutoUILabelResize(m_LabelBarMagicPoint, uiMagacPioint.ToString() + "/100", true);
			uiMagacPioint = (int)System.Math.Floor((double)(ZpGlobals.PlayerM.MagicPoint / 100f));
			ZpUIHelper.AutoUILabelResize(m_LabelBoxMagicPoint, uiMagacPioint.ToString(), true);

			if (m_SliderMagicBox != null) {
				m_SliderMagicBox.sliderValue = remain;
			}
		}
	}

    void RefreshTaskBarOpenResult(bool _bSilver)
    {
        StartCoroutine("CoroutineOpenResult", _bSilver);
    }

    IEnumerator CoroutineOpenResult(bool _bSilver)
    {
        ZpMagicBoxNew current_magicbox = ZpGlobals.SceneM.MainMenuScene.Lobby.MagicBox;
        while (!current_magicbox.GetIsOpenMagicBoxComplete())
        {
            yield return new WaitForEndOfFrame();
        }

        if (_bSilver)
            ZpTaskBar.TaskBar().TakBar_RefreshUIForSilver(ZpGlobals.PlayerM.GameMoneyGold, false);
        else
            ZpTaskBar.TaskBar().TakBar_RefreshUIForGold(ZpGlobals.PlayerM.CashStar, false);
    }

	#region Digit
	// 숫자 카운팅
	IEnumerator CoroutineDigitCount(int _InValue, UILabel _InLabel, string _Add = null)
	{
		yield return new WaitForSeconds(m_fDelay);

		float fCountCurrent = 0;
		float fAdd = _InValue / m_Duration;
		
		while (fCountCurrent < _InValue) {
			fCountCurrent += fAdd;
			
			if (_Add != null) {
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)Mathf.RoundToInt(fCountCurrent)) + _Add;
			} else {
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)Mathf.RoundToInt(fCountCurrent));
			}

			yield return new WaitForSeconds(m_ConstDigitInterval);
		}

		if (_Add != null) {
			_InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)_InValue) + _Add;
		} else {
			_InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)_InValue);
		}
	}

	// 슬라이드 값 카운팅
	IEnumerator CoroutineDigitSliderValue(float _InSliderValue, UISlider _InSlider)
	{
		_InSlider.sliderValue = 0;

		yield return new WaitForSeconds(m_fDelay);
		
		float fCurrentSlider = 0;
		float fAddSlider = _InSliderValue / m_Duration;
		
		while (fCurrentSlider < _InSliderValue) {
			fCurrentSlider += fAddSlider;
			_InSlider.sliderValue = fCurrentSlider;
			
			yield return new WaitForSeconds(m_ConstDigitInterval);
		}
		
		_InSlider.sliderValue = _InSliderValue;
	}
	#endregion

	#region Scale Animation
	// 스케일 애니메이션
	void MagixBoxAnimation () {
		if (ZpGlobals.PlayerM && 100 <= ZpGlobals.PlayerM.MagicPoint) {
			ZpUIHelper.ScaleEffect(m_MagicBoxBtn, ref m_deltaTime, ref m_MagicBoxScaleAnimFlag);
		}
	}
	#endregion

	void Initialize() {
		OnRefreshMagicPoint();
	}

	void Update () {
		MagixBoxAnimation();
	}
	
	void OnPressShowMagicBox() {
		ZpEventListener.Broadcast("ShowMagicBox");
    }
}
