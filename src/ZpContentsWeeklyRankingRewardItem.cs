/*
 * Fills one row of a weekly top-ranking list. Once the parameters pass the length check, the rank,
 * score, level icon and vehicle body icon are set. Name and profile picture are set only when the
 * ranked UID resolves to a friend or to the player. The two lookup helpers scan KMAppFriends for
 * the UID; AppFriends, keyed by the matched platform ID, supplies the name and picture URL. Both
 * helpers fall back to the player's own data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ZpContentsWeeklyRankingRewardItem : ZpGeneralContents {
	// 입출력 변수
	public UILabel LabelName;
	public UILabel LabelScore;
	public UILabel LabelRank;
	public UITexture TextureRank;
	public UITexture TextureKakaoImg;
	public UITexture TextureVehicleBody;
	public UITexture TextureLevel;
	
	// texture
	Texture DefaultKakaoImg;
	
	//Resources
	const string PATH_RESOURCE_ICON_LEVEL = "Icon/Level/";
	
	void Awake() {
		DefaultKakaoImg = TextureKakaoImg.mainTexture;
	}
	
	// 초기화 부분
	public override void Initialize (ZpParameter parms)
	{
		if(parms == null || parms.Length() < 1) {
			return;
		}
		
		AldaRo.KMTopRankingFriendInfo topInfo = (AldaRo.KMTopRankingFriendInfo)parms[0];
		ZpPlayerManager.SocialFriendInfo kakaoInfo = GetKakaoInfo(topInfo.userUID);
		
		// Image
		SetTextureRank((int)parms[1], topInfo.score);
		SetTextureLevel(GetPlayerLevel(topInfo.userUID));
		SetTextureVehicle(topInfo.carBodyItemID);
		
		// Image parts are set before this check, so an unresolved user still shows rank, level and
		// vehicle but keeps the default name and picture.
		if(kakaoInfo == null) {
			return;
		}
		
		// 이름 10자이상인 경우 ... 처리
		string nickName = kakaoInfo.m_strNickName;
		// Names longer than 10 characters keep the first 10 plus "...", so a 12-character name
		// shows as 13 characters.
		if(10 < nickName.Length){
			nickName = nickName.Substring(0, 10);
			nickName += "...";
		}
		
		LabelName.text = nickName;
		if( !ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload( kakaoInfo.m_strProfileImgURL, TextureKakaoImg, DefaultKakaoImg ) )
		{
			TextureKakaoImg.mainTexture = DefaultKakaoImg;
		}
	}
	
	// 이미지 설정
	private void SetTextureRank(int rank, int score)
	{
		LabelScore.text = ZpUtility.ScoreIntToString(score);
		if(score == 0)
		{
			LabelRank.text = "-";
			ShowRankTexture(false);
			LabelScore.text = ZpGlobalText.Instance.GetString("Weekly_NoScore");
		}
		else if(rank < 4)
		{
			// Ranks below 4 use an Icon_Rank_N icon, with N clamped up to 1, so 0 or a negative
			// rank loads Icon_Rank_1.
			rank = Math.Max(1, rank);
			string path = "Icon/Picture/";
			string file = "Icon_Rank_" + rank.ToString();
			path += file;
			TextureRank.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
			ShowRankTexture(true);
		}
		else
		{
			LabelRank.text = ZpUIHelper.GetValueToCommaNumber(rank);
			// The label shrinks as the comma-formatted rank gets longer: "12" gives (6-2)*10+5 =
			// 45, and "1,234" gives (6-5)*10+5 = 15.
			int scale = ((6 - LabelRank.text.Length) * 10) + 5 ;
			LabelRank.transform.localScale = new Vector3(scale, scale, 1);
			ShowRankTexture(false);
		}
	}
	
	private void SetTextureLevel(int level)
	{
		string path = PATH_RESOURCE_ICON_LEVEL + level.ToString();
		TextureLevel.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
	}
	
	private void SetTextureVehicle(int carBodyItemID)
	{
		string pathPrefix = ZpItemUtil.GetItemResourcePath(carBodyItemID);
		// The icon of a fixed item ID is loaded first as a fallback; the car body's own icon
		// replaces it only when that load returns non-null.
		string iconPath = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(20000200, KEY_ITEMDB.s_Icon.ToString());
		TextureVehicleBody.mainTexture = ZpGlobals.AssetM.LoadIconTexture(pathPrefix + iconPath);
		
		iconPath = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(carBodyItemID, KEY_ITEMDB.s_Icon.ToString());
		Texture itemTexture = ZpGlobals.AssetM.LoadIconTexture(pathPrefix + iconPath);
		if(null != itemTexture) TextureVehicleBody.mainTexture = itemTexture;
	}
	
	// rank 숫자만 뜨고, 순위 이미지를 안보여준다.
	private void ShowRankTexture(bool isShow)
	{
		TextureRank.alpha = isShow ? 1: 0;
		LabelRank.alpha = !isShow ? 1: 0;
	}
	
	private ZpPlayerManager.SocialFriendInfo GetKakaoInfo(long userUID)
	{
		// 랭킹 UID에서 카카오 ID로 검색
		foreach(KeyValuePair<string, AldaRo.KMAppFriendInfo> i in ZpGlobals.PlayerM.KMAppFriends){
			AldaRo.KMAppFriendInfo kakaoInfo = i.Value;
			if(kakaoInfo.userUID == userUID){
				ZpPlayerManager.SocialFriendInfo socialFriend;
				// A matched UID whose platform ID is missing from AppFriends yields null here,
				// without trying the player's own UID below.
				ZpGlobals.PlayerM.AppFriends.TryGetValue(kakaoInfo.platformID, out socialFriend);
				return socialFriend;
			}
		}
		
		// 친구 리더보드에 없다면 본인의 UID와 비교
		if(userUID == ZpGlobals.PlayerM.GetUserUID()){
			return new ZpPlayerManager.SocialFriendInfo(){
				m_strNickName = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName,
				m_strProfileImgURL = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL
			};
		}
		
		return null;
	}
	
	private int GetPlayerLevel(long userUID)
	{
		// kakao에서 조사
		foreach(KeyValuePair<string, AldaRo.KMAppFriendInfo> i in ZpGlobals.PlayerM.KMAppFriends){
			if(i.Value.userUID == userUID){
				return i.Value.level;
			}
		}
		
		if(userUID == ZpGlobals.PlayerM.GetUserUID()){
			return ZpGlobals.PlayerM.Level;
		}
		return 1;
	}
}
