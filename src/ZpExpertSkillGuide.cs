/*
 * Shows a guide popup listing the expert skills for one use-item type (parts or character).
 * Initialize fills the skill list, sets the title, and broadcasts the first affect type.
 * OnFocusCheck_ExpertSkillGuide receives that broadcast and fills the name, description and big
 * icon. The static IsActive flag is set in Initialize and cleared in OnDisable, so one guide is
 * open at a time. The icon's TweenScale stays disabled until the dialog's show ends; later focus
 * changes replay it.
 */
using UnityEngine;

public class ZpExpertSkillGuide : ZpPopupDialogBase
{
	public static bool IsActive = false;

	public ZpExpertSkillGuide_SkillList m_ExpertSkillList;
	public UITexture TextureIcon;
	public UISprite SpriteFocusArrow;

	public UILabel	LabelName;
	public UILabel	LabelNameBG;
	public UILabel	LabelDesc;

	public GameObject TweenIcon;

	int m_CurrentType = 0;
	bool m_isTweenAniIcon = false;

	protected void Awake()
	{
		// Destroy is deferred to the end of the frame, so the rest of Awake still runs on the
		// duplicate instance.
		if (IsActive) {
			Destroy(gameObject);
		}
		base.Initialize(true);
		ZpEventListener.AddListener("OnFocusCheck_ExpertSkillGuide", this);

		TweenScale _TweenScale = TweenIcon.GetComponent<TweenScale>();
		if(_TweenScale != null)
		{
			_TweenScale.enabled = false;
		}
	}

	protected override void ShowEndAction()
	{
		ReActiveTweenScale(TweenIcon);
	}

	public void Initialize(eAffectUseItemType type)
	{
		if (IsActive == true)
			return;
		IsActive = true;

		// Focus defaults to affect type 1 when no skill list is assigned.
		int Focus = 1;
		if(m_ExpertSkillList)
		{
			Focus = m_ExpertSkillList.Initialize(type);
		}

		if (type == eAffectUseItemType.PARTS)
		{
			m_LabelTitle.text = ZpGlobalText.Instance.GetString("ExpertSkillGuideParts_Title");
		}
		if(type == eAffectUseItemType.CHARACTER)
		{
			m_LabelTitle.text = ZpGlobalText.Instance.GetString("ExpertSkillGuideCharacter_Title");
		}

		ZpEventListener.Broadcast("OnFocusCheck_ExpertSkillGuide",Focus);
	}

	void SetTexture(string _strIcon, ref UITexture texture)
	{
		string strDir = "Icon/ExpertSkill/" + _strIcon;	
		Texture2D tex = ZpGlobals.AssetM.LoadIconTexture(strDir);
		if (tex)
		{
			texture.mainTexture = tex;
		}
	}

	void SetFocusArrowSpriteTransform(int type)
	{
		Vector3 _Vec = SpriteFocusArrow.transform.localPosition;
		// Each type steps 165 units right from -330: type 1 is at -330, type 2 at -165, type 3 at
		// 0.
		_Vec.x = -330 + (type - 1) * 165;

		SpriteFocusArrow.transform.localPosition = _Vec;
	}

	void OnFocusCheck_ExpertSkillGuide(int type)
	{
		// Focusing the same type again does nothing, so the icon tween is not restarted.
		if (m_CurrentType == type)
			return;

		tagAffectInfo _NGUIAffectInfo;
		if ( ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(type, out _NGUIAffectInfo))
		{
			LabelName.text = _NGUIAffectInfo.Name;
			LabelNameBG.text = LabelName.text;
			LabelDesc.text = _NGUIAffectInfo.Text;
			SetTexture(_NGUIAffectInfo.IconName_big, ref TextureIcon);
			// The first successful focus only sets the flag, because ShowEndAction plays the tween
			// then. Later focus changes restart it here.
			if (m_isTweenAniIcon)
			{
				ReActiveTweenScale(TweenIcon);
			}
			else
			{
				m_isTweenAniIcon = true;
			}
		}
		// The current type is stored even when the lookup fails, so retrying the same type stays a
		// no-op.
		m_CurrentType = type;
	}

	Vector3 LerpVec3(Vector3 from, Vector3 to, float p)
	{
		Vector3 vec = new Vector3(0, 0, 0);
		// Linear blend with no clamp: p 0 gives from, p 1 gives to, and p 0.5 gives the midpoint.
		vec = (from * (1-p)) + (to * p);
		return vec;
	}

	void ReActiveTweenScale(GameObject gameObject)
	{
		TweenScale _TweenScale = gameObject.GetComponent<TweenScale>();
		if (_TweenScale)
		{
			// Reset before Play makes the scale tween restart from its first frame, not continue
			// from where it stopped.
			_TweenScale.Reset();
			_TweenScale.Play(true);
		}
	}

	void OnDisable()
	{
		IsActive = false;
	}

	public override void PressESCkey_Close()
	{
		#region Start

		if (false == ZpGlobals.SceneManagerIsNull())
		{
			if (ZpGlobals.SceneM.MainMenuScene)
			{
				ZpExpertSkillDetail targetScript = ZpGlobals.SceneM.MainMenuScene.ExpertSkillDetail;
				if (targetScript)
				{
					// This runs only when the scene manager, main menu and detail panel all exist.
					// It moves the dialog's start center to the expert-skill detail panel's start
					// position before the base close runs.
					SetStartCenterPosition(targetScript.GetStartPosition());
				}
			}
		}

		#endregion

		base.PressESCkey_Close();
	}
}
