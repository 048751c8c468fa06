/*
 * Shows race-result trophies and team win or lose banners. Set methods only turn objects on, so
 * InitTropyUI is what clears an earlier result.
 */
using UnityEngine;

public class ZpGUITropy : MonoBehaviour
{
	/// <summary>
	/// Member names double as sprite names through ToString, so they must match the sprites in the
	/// atlas exactly.
	/// </summary>
	private enum E_SpriteBG
	{
		Red_Win,
		Blue_Win,
		Red_Lose,
		Blue_Lose
	}

	public GameObject[]		_ArrayTropy;
	public GameObject		_TeamWin;
	public GameObject		_TeamLose;
	public UISprite			_TeamWinSprite;
	public UISprite			_TeamLoseSprite;
	
	public void InitTropyUI()
	{
		foreach(GameObject AGameObject in _ArrayTropy)
		{
			AGameObject.SetActive(false);
		}

		_TeamWin.SetActive(false);
		_TeamLose.SetActive(false);
	}
	
	public void SetTropyUI(int InRank)
	{
		// A rank at or past the array length logs an error and falls back to the first trophy. For
		// example, rank 5 with four trophies shows trophy 0.
		if(_ArrayTropy.Length <= InRank)
		{
			Debug.LogError("ZpGUITropy SetTropyUI Error InRank!!!");
			_ArrayTropy[0].SetActive(true);
			return;
		}
		
		_ArrayTropy[InRank].SetActive (true);
	}
	
	public void SetTropyTeamUI(bool InTeamWin, BMTeamColor InTeamColor)
	{
		if(true == InTeamWin)
			_TeamWin.SetActive(true);
		else
			_TeamLose.SetActive(true);

		switch (InTeamColor)
		{
		case BMTeamColor.RED:
		{
			if(true == InTeamWin)
			{
				// With RED and a win, the sprite name becomes "Red_Win". MakePixelPerfect then
				// resizes the sprite to the new image.
				_TeamWinSprite.spriteName		= E_SpriteBG.Red_Win.ToString();
				_TeamWinSprite.MakePixelPerfect();
			}
			else
			{
				_TeamLoseSprite.spriteName		= E_SpriteBG.Red_Lose.ToString();
				_TeamLoseSprite.MakePixelPerfect();
			}
		}
			break;
			
		case BMTeamColor.BLUE:
		{
			if(true == InTeamWin)
			{
				_TeamWinSprite.spriteName		= E_SpriteBG.Blue_Win.ToString();
				_TeamWinSprite.MakePixelPerfect();
			}
			else
			{
				_TeamLoseSprite.spriteName		= E_SpriteBG.Blue_Lose.ToString();
				_TeamLoseSprite.MakePixelPerfect();
			}
		}
			// Any other team color shows the banner with its sprite left unchanged.
			break;
		}
	}
	};
