/*
 * Controls one player slot on the result ranking: name, point, rank, picture, team badges, a
 * level-up effect and chat emoticons. Each ChatEmotion call restarts a coroutine that hides any
 * emoticon still shown, pops the new one in, holds it and hides it again. Team sprites are picked
 * by name from E_SpriteBG, and isEnable toggles the slot's object and main widgets together.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIRaceResultRankSlot : MonoBehaviour 
{
	/// <summary>
	/// Member names are used as sprite names through ToString.
	/// </summary>
	enum E_SpriteBG
	{
		team_red=0,
		team_blue,
		Team_win,
		Team_lose,
	}

	//=================================================================
	// NGUI

	public UILabel 		Name;
	public UILabel 		Point;
	public UILabel 		Rank;

	public UITexture 	Picture;
	public UISprite 	Frame;
	public UISprite 	Seperator;
	public UISprite		Timer;
	public UISprite		Emoticon;
	public UISprite		EmoticonArrow;
	public UISprite		EmoticonBG;
	public Transform	RootEmoticon;

	//Team
	public UISprite TeamType;
	public UISprite TeamResult;

	//Levelup
	public GameObject LevelupAni;
	public UISprite spr_levelup;
	//=================================================================
	// 필드

	[HideInInspector]
	public int Slot;
	/// <summary>
	/// Default highlight colour, RGB 255, 224, 0, applied by SetLocalLabelColor.
	/// </summary>
	public Color LocalColor = new Color(1.0f, 0.8784314f, 0.0f, 1.0f);

	
	/// <summary>
	/// Resting emoticon scale; the pop-in overshoots to 1.5 times this, i.e. 1.05, 1.05, 1.5.
	/// </summary>
	private readonly Vector3 m_EmotionLocalScale = new Vector3(0.7f, 0.7f ,1.0f);
	//=================================================================
	// 메소드 (unity)
	
	void Awake() 
	{
		spr_levelup.MakePixelPerfect();
	}
	

	//=================================================================
	// 메소드 (public)
	/// <summary>
	/// 로컬 칼러를 설정한다.
	/// </summary>
	public void SetLocalLabelColor()
	{
		Name.color = LocalColor;
		Point.color = LocalColor;
		Rank.color = LocalColor;
	}



	public void ChatEmotion(int InEmotion)
	{
		// Stopping by name cancels a running emoticon, which works because it was also started by
		// name.
		StopCoroutine("CoroutineEmotion");
		StartCoroutine("CoroutineEmotion", InEmotion);
	}

	IEnumerator CoroutineEmotion(int InEmotion)
	{
		if (Emoticon.enabled == true)
		{
			TweenAlpha Tween;
			
			Tween = TweenAlpha.Begin(Emoticon.gameObject, 0.1f, 0f);
			Tween = TweenAlpha.Begin(EmoticonArrow.gameObject, 0.1f, 0f);
			Tween = TweenAlpha.Begin(EmoticonBG.gameObject, 0.1f, 0f);

			TweenScale OutScale = TweenScale.Begin(RootEmoticon.gameObject, 0.1f, Vector3.zero);
			OutScale.method = UITweener.Method.EaseOut;

			yield return new WaitForSeconds(0.1f);
		}

		// An index past the podium sprite list only clears the old emoticon; a negative one throws
		// at the array lookup below.
		if (InEmotion >= ZpGUIChatRoom.m_ArraySpriteNamePodium.Length)
		{
			yield break;			
		}
		
		Emoticon.enabled = true;
		EmoticonArrow.enabled = true;
		EmoticonBG.enabled = true;
		
		Emoticon.spriteName = ZpGUIChatRoom.m_ArraySpriteNamePodium[InEmotion];
		Emoticon.MakePixelPerfect();
		
		TweenAlpha InTween;
		InTween = TweenAlpha.Begin(Emoticon.gameObject, 0.25f, 1f);
		InTween.from = 0f;
		
		InTween = TweenAlpha.Begin(EmoticonArrow.gameObject, 0.25f, 1f);
		InTween.from = 0f;
		
		InTween = TweenAlpha.Begin(EmoticonBG.gameObject, 0.25f, 1f);
		InTween.from = 0f;

		TweenScale InScale = TweenScale.Begin(RootEmoticon.gameObject, 0.2f, m_EmotionLocalScale * 1.5f);
		InScale.from = Vector3.zero;
		InScale.method = UITweener.Method.EaseIn;
		
		yield return new WaitForSeconds(0.2f);

		InScale = TweenScale.Begin(RootEmoticon.gameObject, 0.3f, m_EmotionLocalScale);
		InScale.method = UITweener.Method.BounceIn;

		// The settle tween runs inside this 3 s hold. After it, the emoticon fades and shrinks
		// over 0.25 s and is disabled 0.5 s later.
		yield return new WaitForSeconds(3f);
		
		InTween = TweenAlpha.Begin(Emoticon.gameObject, 0.25f, 0f);
		InTween = TweenAlpha.Begin(EmoticonArrow.gameObject, 0.25f, 0f);
		InTween = TweenAlpha.Begin(EmoticonBG.gameObject, 0.25f, 0f);

		InScale = TweenScale.Begin(RootEmoticon.gameObject, 0.25f, Vector3.zero);
		InScale.method = UITweener.Method.EaseOut;

		yield return new WaitForSeconds(0.5f);

		Emoticon.enabled = false;
		EmoticonArrow.enabled = false;
		EmoticonBG.enabled = false;
	}
	
	public bool isEnable
	{
		set
		{
			gameObject.SetActive(value);
			Name.enabled = value;
			Point.enabled = value;
			Rank.enabled = value;
			Picture.enabled = value;
			Frame.enabled = value;

			// Seperator is optional and only toggled when assigned.
			if ( Seperator )
			{
				Seperator.enabled = value;
			}
		}
	}

	public void EnableTeamUI(bool InEnable)
	{
		TeamType.gameObject.SetActive(InEnable);
		TeamResult.gameObject.SetActive(InEnable);
	}
	
	public void SetTeamUI(BMTeamColor InTeamColor, BMTeamColor InTeamWin)
	{
		// Colours other than RED and BLUE keep the current TeamType sprite.
		switch(InTeamColor)
		{
		case BMTeamColor.RED:
			TeamType.spriteName = E_SpriteBG.team_red.ToString();
			break;
			
		case BMTeamColor.BLUE:
			TeamType.spriteName = E_SpriteBG.team_blue.ToString();
			break;
		}
		
		if(InTeamColor == InTeamWin)
		{
			TeamResult.spriteName = E_SpriteBG.Team_win.ToString();
		}
		else
		{
			TeamResult.spriteName = E_SpriteBG.Team_lose.ToString();
			TeamResult.MakePixelPerfect();
		}
	}
	
	public void ShowLevelupEffect()
    {
		NGUITools.SetActive(LevelupAni, true);
	}
	/// <summary>
	/// Start runs after Awake and before the first Update, so a ShowLevelupEffect call made before
	/// Start has run is undone here.
	/// </summary>
	void Start()
	{
		NGUITools.SetActive(LevelupAni, false);
	}
}
