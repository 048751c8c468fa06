using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Tutorial texts. c_TutorialText holds the texts of the guided tutorials by step key (for example
/// "INTRO_REWARD"), each with the sprite of Toto's speech and a skip flag. c_TutorialManual holds
/// the texts of the manual overlays: for each manual type, step and text type, one text. The
/// types are written by enum name.
/// </summary>
public class ZpCSVTutorialTextInfo : ZpCSVLoadBase<Dictionary<string, tagTutorialText>>
{
	Dictionary<eTutorial_ManualType, Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>>> m_dicManual;

	public ZpCSVTutorialTextInfo() { }

	public bool IsContainsTutorialStep(string _strStep)
	{
		return app.ContainsKey(_strStep);
	}

	/// <summary>
	/// A step with no row gives an empty data, whose text is null.
	/// </summary>
	public tagTutorialText GetTutorialData(string _strStep)
	{
		tagTutorialText data;
		app.TryGetValue(_strStep, out data);
		return data;
	}

	public string GetText(string _strStep)
	{
		return GetTutorialData(_strStep).text;
	}

	public string GetTotoSpriteTextName(string _strStep)
	{
		return GetTutorialData(_strStep).totoSpriteTextName;
	}

	/// <summary>
	/// Any nonzero skip value lets the player skip the tutorial.
	/// </summary>
	public bool GetSkip(string _strStep)
	{
		return GetTutorialData(_strStep).skip != 0;
	}

	/// <summary>
	/// Texts of one manual by step number. Null for a manual with no rows.
	/// </summary>
	public Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>> GetManualData(eTutorial_ManualType _eManualType)
	{
		Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>> dicSteps = null;
		m_dicManual.TryGetValue(_eManualType, out dicSteps);
		return dicSteps;
	}

	protected override void LoadLocal()
	{
		if (isLoaded)
			return;

		TextAsset csv = ZpLocalResource.GetCSVTextAsset("c_TutorialText");
		if (RegisterData("c_TutorialText", csv.text) == false)
			return;

		csv = ZpLocalResource.GetCSVTextAsset("c_TutorialManual");
		if (RegisterManual("c_TutorialManual", csv.text) == false)
			return;

		isLoaded = true;
	}

	protected override bool RegisterData(string _strFileName, string _strData)
	{
		ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

		if (parser == null)
			return false;

		app = new Dictionary<string, tagTutorialText>();

		for (int i = 1; i < Info_Row; ++i)
		{
			tagTutorialText data = new tagTutorialText();
			data.step				= parser.getString();
			data.totoSpriteTextName	= parser.getString();
			data.text				= parser.getString();
			data.skip				= parser.getInt();

			// A repeated step throws ArgumentException.
			app.Add(data.step, data);
		}

		return true;
	}

	protected bool RegisterManual(string _strFileName, string _strData)
	{
		ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

		if (parser == null)
			return false;

		m_dicManual = new Dictionary<eTutorial_ManualType, Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>>>();

		for (int i = 1; i < Info_Row; ++i)
		{
			// Enum.Parse throws on a name the enum does not hold.
			eTutorial_ManualType eManual		= (eTutorial_ManualType)Enum.Parse(typeof(eTutorial_ManualType), parser.getString());
			int nStep							= parser.getInt();
			eTutorial_Manual_TextType eTextType	= (eTutorial_Manual_TextType)Enum.Parse(typeof(eTutorial_Manual_TextType), parser.getString());
			string strText						= parser.getString();

			if (m_dicManual.ContainsKey(eManual) == false)
				m_dicManual.Add(eManual, new Dictionary<int, Dictionary<eTutorial_Manual_TextType, string>>());

			if (m_dicManual[eManual].ContainsKey(nStep) == false)
				m_dicManual[eManual].Add(nStep, new Dictionary<eTutorial_Manual_TextType, string>());

			// A repeated text type in one step throws ArgumentException.
			m_dicManual[eManual][nStep].Add(eTextType, strText);
		}

		return true;
	}
}
