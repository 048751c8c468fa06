using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the user-story messages that the game info file carries.
/// </summary>
public class ZpGUIUCCMessage : MonoBehaviour
{
	private static IDictionary m_UserStoryDictionary;

	public static void SetUserStoryDictionary(IDictionary userStory)
	{
		m_UserStoryDictionary = userStory;
	}
}
