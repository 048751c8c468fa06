using UnityEngine;

/// <summary>
/// The guide button of a menu; m_guideMenuType is the menu whose system guide it stands for.
/// </summary>
public class ZpSystemGuide_GuideBtn : MonoBehaviour
{
	[HideInInspector] public eSystemGuideMenuType m_guideMenuType;
}
