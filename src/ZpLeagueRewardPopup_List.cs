/*
 * Holds the label and texture references for one class row of the reward table.
 */
using UnityEngine;

public class ZpLeagueRewardPopup_List : MonoBehaviour 
{
	public UILabel		m_labelClass;
	public UILabel		m_labelDay;
	public UILabel		m_labelWeek;
	public UITexture	m_textureClass;
	public UITexture	m_textureDay;
	public UITexture	m_textureWeek;
}
