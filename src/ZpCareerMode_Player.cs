using UnityEngine;

/// <summary>
/// The player's marker on the career map: the stage it stands on, its entry animation and the
/// effect it shows while it moves between stages.
/// </summary>
public class ZpCareerMode_Player : MonoBehaviour
{
	public int			m_nCurrentEpisodStage	= 0;
	public GameObject	m_objModel				= null;
	public GameObject	m_objMoveEffect			= null;
	public Animation	m_AnimEnter				= null;

	public int GetCurrentEpisodStage()
	{
		return m_nCurrentEpisodStage;
	}

	public void SetVisiblePlayer(bool _bVisible)
	{
		NGUITools.SetActiveSelf(m_objModel != null ? m_objModel : gameObject, _bVisible);
	}

	/// <summary>
	/// Shows the marker and plays its entry; returns the seconds it takes.
	/// </summary>
	public float PlayerEnterInWorldMap()
	{
		SetVisiblePlayer(true);
		if(m_AnimEnter == null || m_AnimEnter.clip == null)
			return 0f;

		m_AnimEnter.Play();
		return m_AnimEnter.clip.length;
	}

	public void ShowMoveEffect()
	{
		if(m_objMoveEffect != null)
			NGUITools.SetActiveSelf(m_objMoveEffect, true);
	}

	public void StopMoveEffect()
	{
		if(m_objMoveEffect != null)
			NGUITools.SetActiveSelf(m_objMoveEffect, false);
	}
}
