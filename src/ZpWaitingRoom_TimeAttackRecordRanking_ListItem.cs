/*
 * Fills one row of the time-attack ranking list from a parameter holding a rank and a
 * KMTimeAttackResult, as ZpWaitingRoom_TimeAttackRecordRanking builds them for ranks 1 to 10.
 */
using UnityEngine;
using AldaRo;

public class ZpWaitingRoom_TimeAttackRecordRanking_ListItem : ZpGeneralContents
{
	//! 랭킹 아이콘,
	//! 유저명,
	//! 기록시간을 보여주는 클래스
	public UISprite m_SpriteRankIcon;
	public UILabel m_LabelRank;
	public UILabel m_LabelUserName;
	public UILabel m_LabelRecordTime;
	
	public override	void Initialize( ZpParameter parms )
	{
		// With fewer than two entries the row keeps whatever it showed before.
		if( parms == null || parms.Length() < 2 )
		{	
			return;
		}
		
		int rank = (int)parms[0];
		KMTimeAttackResult timeInfo = (KMTimeAttackResult)parms[1];
		
		// Ranks 1 to 3 show a medal sprite and hide the number label; any other rank shows the
		// number clamped to 4..10.
		if( rank <= 3 )
		{
			NGUITools.SetActive( m_SpriteRankIcon.gameObject, true );
			NGUITools.SetActive( m_LabelRank.gameObject, false );
			switch( rank )
			{
			case 1:
				m_SpriteRankIcon.spriteName = "Ranking_Icon_1st";
				break;
			case 2:
				m_SpriteRankIcon.spriteName = "Ranking_Icon_2nd";
				break;
			case 3:
				m_SpriteRankIcon.spriteName = "Ranking_Icon_3rd";
				break;
			}
		}
		else
		{
			NGUITools.SetActive( m_SpriteRankIcon.gameObject, false );
			NGUITools.SetActive( m_LabelRank.gameObject, true );
			m_LabelRank.text = Mathf.Clamp( rank, 4, 10 ).ToString();
		}
		
		
		// Entries with no nickname, such as the default results that pad empty ranks, show the
		// no-record text.
		m_LabelUserName.text = string.IsNullOrEmpty( timeInfo.NickName ) ? ZpGlobals.s_ScriptCSVGlobalText.GetString("TimeAttack_NoRecord") : timeInfo.NickName;
		m_LabelRecordTime.text = RecordTimeToString( timeInfo.RaceRecordTime, m_LabelRecordTime );
	}
	
	private string RecordTimeToString(float _fTime, UILabel _Label )
	{
		// A zero or negative time counts as no record and shows dashes instead of a formatted
		// time.
		if( _fTime <= 0.0f )
		{
			return "-- : -- : --";
		}
		
		return ZpUtility.RecordTimeToString( _fTime );
	}
}
