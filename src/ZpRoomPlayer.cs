using UnityEngine;
using System.Collections.Generic;
using AldaRo;

/// <summary>
/// One racer of the current room: who drives (local, remote or AI), in which slot, with which
/// character, kart parts, levels and skills. The room players are kept by ZpPlayerManager by slot;
/// the race master builds a vehicle from each.
/// </summary>
public class ZpRoomPlayer
{
	public int				m_Slot			= 0;
	public long				m_UID			= 0;
	public string			m_Nick			= string.Empty;
	public BMPlayerType		m_PlayerType	= BMPlayerType.LOCAL;
	public PlayerState		m_State			= PlayerState.NOT_READY;
	public BMTeamColor		m_Team			= BMTeamColor.RED;
	public int				m_AITableID		= 0;

	public BMAvatarClass	m_AvatarClass	= ZpFactory.m_ConstDefaultClass;
	public int				m_CharacterTopID	= 0;
	public int				m_ProfileImgIndex	= 0;
	public string			m_Thumbnail			= string.Empty;
	public int				m_WinStrait			= 0;
	public int				m_WinStraitBackup	= 0;
	public int				m_GachaItemID		= 0;

	/// <summary>
	/// Part item IDs by ZpInventory.VEHICLE_PARTS slot: body 0, spoiler 3, wheel 6, paint 9.
	/// </summary>
	public int[]			m_ArrayVehicleParts	= new int[(int)ZpInventory.VEHICLE_PARTS.END];
	public int				m_LevelBody		= 0;
	public int				m_LevelSpoiler	= 0;
	public int				m_LevelWheel	= 0;

	public byte				MaxSpeed;
	public byte				Accel;
	public byte				Turbo;

	public List<tagSkillInfo>	m_skillInfoValidList	= new List<tagSkillInfo>();
	public List<KMPropertyInfo>	m_PropertyInfoList		= new List<KMPropertyInfo>();

	public static implicit operator bool(ZpRoomPlayer InPlayer)
	{
		return InPlayer != null;
	}

	/// <summary>
	/// A local player in slot 0 with the default character and kart body, not ready.
	/// </summary>
	public static ZpRoomPlayer CreateDefaultData()
	{
		ZpRoomPlayer APlayer = new ZpRoomPlayer();
		APlayer.m_Nick = "Player";
		APlayer.m_CharacterTopID = ZpFactory.m_ConstDefaultFacePartsIndex;
		APlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.BODY] = ZpFactory.m_ConstDefaultBodyID_VEHICLE;
		return APlayer;
	}

	/// <summary>
	/// Builds a room player from the player info the server sends (or a local copy of it). The
	/// kart part skills come from each part's affect ID at its upgrade level; the character skills
	/// are the player's property infos.
	/// </summary>
	public static ZpRoomPlayer CreateFrom_SERVER(KMPlayerInfo InInfo, BMPlayerType InType)
	{
		ZpRoomPlayer APlayer = new ZpRoomPlayer();
		APlayer.m_Slot				= InInfo.slotId;
		APlayer.m_UID				= InInfo.UserUID;
		APlayer.m_Nick				= InInfo.Name;
		APlayer.m_PlayerType		= InType;
		APlayer.m_State				= (PlayerState)InInfo.PlayerState;
		APlayer.m_Team				= (BMTeamColor)InInfo.teamType;
		APlayer.m_AITableID			= InInfo.aiTableID;
		APlayer.m_AvatarClass		= (BMAvatarClass)InInfo.selectAvatar;
		APlayer.m_CharacterTopID	= InInfo.avatarCostume;
		APlayer.m_ProfileImgIndex	= InInfo.ProfileImgIndex;
		APlayer.m_Thumbnail			= InInfo.ImageURL;
		APlayer.m_WinStrait			= InInfo.winningStreak;

		APlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.BODY]	= InInfo.vehicleBody;
		APlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.SPOILER]	= InInfo.vehicleSpoiler;
		APlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.WHEEL]	= InInfo.vehicleTire;
		APlayer.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.PAINT]	= InInfo.vehiclePaint;
		APlayer.m_LevelBody			= InInfo.vehicleBodyLevel;
		APlayer.m_LevelSpoiler		= InInfo.vehicleSpoilerLevel;
		APlayer.m_LevelWheel		= InInfo.vehicleTireLevel;

		APlayer.AddPartsSkill(InInfo.vehicleBody, InInfo.vehicleBodyLevel);
		APlayer.AddPartsSkill(InInfo.vehicleSpoiler, InInfo.vehicleSpoilerLevel);
		APlayer.AddPartsSkill(InInfo.vehicleTire, InInfo.vehicleTireLevel);

		if(InInfo.PropertyInfoArray != null)
			APlayer.m_PropertyInfoList.AddRange(InInfo.PropertyInfoArray);

		return APlayer;
	}

	/// <summary>
	/// Builds a room player for an offline race: parts by VEHICLE_PARTS slot, the character's top
	/// costume ID and the body level.
	/// </summary>
	public static ZpRoomPlayer Create(int InSlot, BMAvatarClass InClass, BMPlayerType InType, int[] InParts, int InCharacterTopID,
	                                  string InNick, string InThumbnail, int InAITableID, int InLevelBody, BMTeamColor InTeam)
	{
		ZpRoomPlayer APlayer = new ZpRoomPlayer();
		APlayer.m_Slot				= InSlot;
		APlayer.m_AvatarClass		= InClass;
		APlayer.m_PlayerType		= InType;
		APlayer.m_ArrayVehicleParts	= InParts;
		APlayer.m_CharacterTopID	= InCharacterTopID;
		APlayer.m_Nick				= InNick;
		APlayer.m_Thumbnail			= InThumbnail;
		APlayer.m_AITableID			= InAITableID;
		APlayer.m_LevelBody			= InLevelBody;
		APlayer.m_Team				= InTeam;
		APlayer.m_State				= PlayerState.READY;
		return APlayer;
	}

	void AddPartsSkill(int InItemID, int InLevel)
	{
		if(InItemID <= 0)
			return;

		tagSkillInfo ASkill = new tagSkillInfo();
		ASkill.SetVehiclePartsSkill((int)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.i_AffectID1), InLevel, ZpItemUtil.GetItemClass(InItemID));
		m_skillInfoValidList.Add(ASkill);
	}

	/// <summary>
	/// A player who left the race is driven by the AI from now on.
	/// </summary>
	public void ChangeAIPlayer()
	{
		m_PlayerType = BMPlayerType.AI;
	}

	public void SetPlayerPhoto(ref UITexture InTexture)
	{
		ZpGlobals.GlobalGUI.SetPlayerProfilePhoto(m_PlayerType, m_CharacterTopID, m_ProfileImgIndex, m_Thumbnail, ref InTexture);
	}
}
