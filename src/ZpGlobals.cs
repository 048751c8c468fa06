/*
 * Static registry of shared managers. Each backing field is filled through its property setter and
 * read through the getter from anywhere. The …IsNull methods test the same fields, and
 * UsingNetwork derives from the scene manager. The read-only properties forward to other
 * singletons' Instance.
 */
using UnityEngine;

public class ZpGlobals
{
	private static ZpSceneManager s_ScriptSceneManager;

	private static ZpNetwork s_ScriptNetwork;

	private static ZpPlayerManager s_ScriptPM;

	private static ZpAssetManager s_ScriptAssetM;

	private static ZpGlobalGUI s_ScriptGlobalGUI;

	private static ZpPopUpDialogManager s_ScriptPopUpDialogManager;

	private static ZpTutorialSystem s_ScriptTutorialSystem;

	private static SocialManager s_SocialManager;

	public static BMTeamColor ms_LastTeamColor = BMTeamColor.RED;

	public static bool isAccessFirst = true;

	public static bool SceneManagerIsNull()
	{
		// Each …IsNull method compares its backing field with null, matching a null test on the
		// property.
		return (null == s_ScriptSceneManager) ? true : false;
	}

	public static ZpSceneManager SceneM
	{
		get
		{
			return s_ScriptSceneManager;
		}
		set
		{
			s_ScriptSceneManager = value;
		}
	}

	public static bool NetworkIsNull()
	{
		return (null == s_ScriptNetwork) ? true : false;
	}

	public static ZpNetwork Network
	{
		get
		{
			return s_ScriptNetwork;
		}
		set
		{
			s_ScriptNetwork = value;
		}
	}

	public static bool PlayerManagerIsNull()
	{
		return (null == s_ScriptPM) ? true : false;
	}

	public static ZpPlayerManager PlayerM
	{
		get
		{
			return s_ScriptPM;
		}
		set
		{
			s_ScriptPM = value;
		}
	}

	public static bool AssetManagerIsNull()
	{
		return (null == s_ScriptAssetM) ? true : false;
	}

	public static ZpAssetManager AssetM
	{
		get
		{
			return s_ScriptAssetM;
		}
		set
		{
			s_ScriptAssetM = value;
		}
	}

	public static bool GlobalGUIIsNull()
	{
		return (null == s_ScriptGlobalGUI) ? true : false;
	}

	public static ZpGlobalGUI GlobalGUI
	{
		get
		{
			return s_ScriptGlobalGUI;
		}
		set
		{
			s_ScriptGlobalGUI = value;
		}
	}

	public static bool PopUpDialogManagerIsNull()
	{
		return (null == s_ScriptPopUpDialogManager) ? true : false;
	}

	public static ZpPopUpDialogManager PopUpDialogManager
	{
		get
		{
			return s_ScriptPopUpDialogManager;
		}
		set
		{
			s_ScriptPopUpDialogManager = value;
		}
	}

	public static bool TutorialSystemIsNull()
	{
		return (null == s_ScriptTutorialSystem) ? true : false;
	}

	public static ZpTutorialSystem TutorialSystem
	{
		get
		{
			return s_ScriptTutorialSystem;
		}
		set
		{
			s_ScriptTutorialSystem = value;
		}
	}

	public static SocialManager SocialM
	{
		get
		{
			return s_SocialManager;
		}
		set
		{
			s_SocialManager = value;
		}
	}

	public static bool UsingNetwork
	{
		get
		{
			// False when no scene manager is registered or its m_UseNetwork is SKIP. Any other
			// switch value counts as using the network.
			if (SceneM != null)
			{
				if (SceneM.m_UseNetwork == ZpSceneManager.RMSwitch.SKIP)
				{
					return false;
				}
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// This property and those after it forward to the class's Instance on every call and keep no
	/// reference here.
	/// </summary>
	public static ZpItemDB s_ScriptItemDB
	{
		get
		{
			return ZpItemDB.Instance;
		}
	}

	public static ZpInventory s_ScriptInventoryM
	{
		get
		{
			return ZpInventory.Instance;
		}
	}

	public static ZpCSVDataPool s_ScriptCSVDataPool
	{
		get
		{
			return ZpCSVDataPool.Instance;
		}
	}

	public static ZpGlobalText s_ScriptCSVGlobalText
	{
		get
		{
			return ZpGlobalText.Instance;
		}
	}

	public static ZpAchievementDB s_AchievementDB
	{
		get
		{
			return ZpAchievementDB.Instance;
		}
	}
}
