using UnityEngine;

/// <summary>
/// The race's music: the track's theme, then the finish, race-over or retire theme. The clips are
/// found in Sound/_BGM/, the track's theme under the track id and the others under the
/// descriptions of eInGameBGMSoundClipKey. The first call makes the player, a ZpMobileBGM.
/// </summary>
public class ZpInGame_BGM_Controll
{
	private static readonly string kPathBGM = "Sound/_BGM/";

	private static ZpMobileBGM Player()
	{
		if (ZpGameGlobals.m_ScriptBGM == null)
		{
			new GameObject("ZpInGameBGM").AddComponent<ZpMobileBGM>();
		}
		return ZpGameGlobals.m_ScriptBGM;
	}

	public static void PlayMAINBGM(int trackID)
	{
		Player().Play(ZpGlobals.AssetM.LoadAudioClip(kPathBGM + trackID), true);
	}

	public static void PlayGoal()
	{
		Play(eInGameBGMSoundClipKey.eInGameBGM_Goal);
	}

	public static void RaceOver(bool isRetired)
	{
		Play(isRetired ? eInGameBGMSoundClipKey.eInGameBGM_Retire : eInGameBGMSoundClipKey.eInGameBGM_RaceOver);
	}

	public static void StopBGM()
	{
		if (ZpGameGlobals.m_ScriptBGM != null)
		{
			ZpGameGlobals.m_ScriptBGM.Stop();
		}
	}

	private static void Play(eInGameBGMSoundClipKey key)
	{
		Player().Play(ZpGlobals.AssetM.LoadAudioClip(kPathBGM + ZpUIHelper.GetDescription(key)), false);
	}
}
