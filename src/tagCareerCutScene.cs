/*
 * Holds one career cutscene entry with its dialogue lines; call Init before adding dialogue, since
 * listDialogue starts null.
 */
using System.Collections.Generic;

public struct tagCareerCutScene
{
	public int nEpisodStage;
	public eCareerCutSceneType eType;
	public eCareerCutSceneShowType eShowType;
	public string strResourceName;
	public bool bRight;
	public List<string> listDialogue;

	public void Init()
	{
		listDialogue = new List<string>();
	}
}
