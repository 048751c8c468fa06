// The start's share of the engine: the help manuals that ZpTutorialSystem.StartTutorial_Manual loads
// (prefabTutorial_Manual_<name>); see Scenes.cs and PrefabBuilder.cs. The screens' help buttons that
// open them are built with each screen ("ManualBtn OnClick").
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	private static void RegisterManuals()
	{
		foreach (eTutorial_ManualType type in Enum.GetValues(typeof(eTutorial_ManualType)))
		{
			if (type != eTutorial_ManualType.END)
			{
				string name = "prefabTutorial_Manual_" + type.ToString().Replace("MANUAL_LOBBY_", string.Empty).Replace("MANUAL_", string.Empty);
				Prefab(zpPrefabLoadUtil.kPathTutorial + name, () => Manual(name, type));
			}
		}
	}

	// A manual: its background, camera and the panel the highlighted copies go on, a page for each
	// step of its rows in c_TutorialManual with a tip for each text type of the step, and the touch
	// that moves on to the next page ("ManualTouch OnClick", once the page's tips have shown).
	private static GameObject Manual(string name, eTutorial_ManualType type)
	{
		ZpTutorial_MANUAL manual = PrefabBuilder.Fill(PrefabBuilder.New<ZpTutorial_MANUAL>(name));
		Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>> steps = ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetManualData(type);
		foreach (KeyValuePair<int, Dictionary<eTutorial_Manual_TextType, string>> step in steps ?? new Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>>())
		{
			ZpTutorial_Manual_STEP page = Child("Step" + step.Key, manual.gameObject).AddComponent<ZpTutorial_Manual_STEP>();
			page.m_nStep = step.Key;
			page.m_manual = manual;
			foreach (eTutorial_Manual_TextType text in step.Value.Keys)
			{
				ZpGUITutorial_Manual_TIP tip = Child(text.ToString(), page.gameObject).AddComponent<ZpGUITutorial_Manual_TIP>();
				tip.m_strManualType = text.ToString();
				tip.m_arraySpriteLine = new UISprite[1];
				PrefabBuilder.Fill(tip);
			}
		}
		Button("ManualTouch", manual.gameObject, manual.gameObject, "OnTouchNextStep");
		return manual.gameObject;
	}
}
