/*
 * Handles the friend search bar. Awake shows the localized placeholder and hooks the input's
 * submit event, Initialize shows the bar and clears its text, and Release hides it. On submit, the
 * label is resized and a nickname search runs. The player's own nickname is refused without regard
 * to case and a two-second tweet is shown, and nothing is sent when the text is empty or the
 * network is not in use.
 */
using System;
using System.Text;
using UnityEngine;
using AldaRo;

public class ZpFriendSearch : MonoBehaviour
{
	public UIInput m_inputName;

	private string m_strDefault;
	
	void Awake()
	{
		m_strDefault = ZpGlobalText.Instance.GetString( "Friend_Searchbar");
		m_inputName.label.text = m_strDefault;

		// input box의 입력이 끝났을때 이벤트 정의
		m_inputName.onSubmit += OnSubmit;
	}
	
	public void Initialize()
	{
		NGUITools.SetActive(this.gameObject, true);
		m_inputName.text = string.Empty;
	}
	
	public void Release()
	{
		NGUITools.SetActive(this.gameObject, false);
	}


	void OnSubmit(string _strText)
	{
		ZpUIHelper.AutoUILabelResize(m_inputName.label, m_inputName.label.text);
		PressButton_SearchFriend();
	}

	void PressButton_SearchFriend()
	{
		if( false == ZpGlobals.PlayerManagerIsNull() )
		{
			// 자신의 닉네임제한
			if( m_inputName.text.ToLower() == ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName.ToLower())
			{
				if( false == ZpGlobals.GlobalGUIIsNull() )
				{
					ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Friend_SearchMeImpossible"), 2.0f);
				}
				return;
			}
		}

		// SearchMode is set on the friends dialog, when that dialog exists, before the TCP request
		// goes out.
		if( true == ZpGlobals.UsingNetwork &&
			m_inputName.text != string.Empty)
		{			
			// 닉네임으로 검색합니다.
			if( null != ZpGlobals.SceneM.MainMenuScene.FriendsDialog )
				ZpGlobals.SceneM.MainMenuScene.FriendsDialog.SearchMode = true;

			ZpGlobals.Network.SendTCP_SearchFriend(m_inputName.text);
		}
	}
}
