/// <summary>
/// Members are numbered implicitly from 0, so s_SoundName is 17 and END is 18, the member count.
/// </summary>
public enum CS_TRACK
{
	i_Index, 
	s_Name, 
	s_Scenename, 
	i_TrackLap, 
	i_TrackLevel, 
	i_NewTrack, 
	f_TrackRange, 
	s_Icon, 
	i_show, 
	i_Random, 
	i_MinTime, 
	i_BaseTimeItem, 
	i_BaseTimeSpeed, 
	i_GameMode, 
	i_StatType, 
	i_Channel, 
	i_CameraFar, 
	s_SoundName, 
	END
}
