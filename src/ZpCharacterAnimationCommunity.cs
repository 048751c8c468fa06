/*
 * Drives a character's legacy Animation component on a base model, choosing clip names per action
 * type from either a standing table or a vehicle-seated table. Update counts time while the model
 * stands and randomly starts Idle1 or Idle2. PlayAnimation runs those clips through the
 * CoroutineAnimation coroutine, which returns the model to Stand once the clip's length has
 * passed. The Square variants switch clips directly, without that return. Every path reads and
 * writes m_strCurrentSequenceName, so Init must run first to set the model and the current name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
    
public class ZpCharacterAnimationCommunity : MonoBehaviour 
{
	protected GameObject m_BaseModel = null;	
	protected bool m_VehicleSit = false;

	protected string m_strCurrentSequenceName = null;
	
	protected float m_ElapseIdleSwitchTime = 0.0f;
	protected float m_ElapseFaceIdleSwitchTime = 0.0f;	
	
	public static string m_AnimStand = "Stand";
	public static string m_AnimIdle1 = "Idle1";
	public static string m_AnimIdle2 = "Idle2";

	protected bool m_IsFaceAni = false;
	protected float m_FaceAniTime = 0.0f;
	protected float m_FaceAniTimeMax = 0.0f;
		
	protected List<string> m_strAnimationHasntFaceAniList = null;
	
	public float m_IdleSwitchTime = 5.0f;
	public float m_FaceIdleSwitchTime = 5.0f;	
	
	
	/// <summary>
	/// Indexed by (int)CharacterActionType; holds 16 entries. Empty entries mark actions that have
	/// no clip in standing mode.
	/// </summary>
	public static readonly string[] m_strCharacterActionTypeName_Square = 
	new string[]{
			"Stand",			"Walk1",			"Run1",			string.Empty,			string.Empty,			string.Empty,			"Talk1",			"Indifferent1",			"Surprise1",			"Applause1",			"Greeting1",			"Love1",			"Angry1",			"Sad1",			"Happy1",			"StandW",
	};
	
	/// <summary>
	/// The seated counterpart, with 15 entries. An action index past the end of the array throws.
	/// </summary>
	public static readonly string[] m_strCharacterActionTypeName_Vehicle = 
	new string[]{
			"StandW",			string.Empty,			string.Empty,			string.Empty,			string.Empty,			"Sleep1W",			"Talk1W",			"Indifferent1W",			"Surprise1W",			"Applause1W",			"Greeting1W",			"Love1W",			"Angry1W",			"Sad1W",			"Happy1W",
	};
	
	
	public void FaceAniStart(AnimationEvent in_event)
	{
		m_IsFaceAni = true;
		m_FaceAniTime = 0.0f;
		// The large maximum keeps the face animation flag on until FaceAniEnd is called by the
		// coroutine or a play method.
		m_FaceAniTimeMax = 10000.0f;
	}
	
	public void FaceAniEnd()
	{
		m_IsFaceAni = false;
		m_FaceAniTime = 0.0f;
		m_FaceAniTimeMax = 0.0f;
	}
	
	public string GetCharacterActionTypeName(CharacterActionType in_CharacterActionType)
	{
        string tpStrReturn;
        int tpIndex = (int)in_CharacterActionType;

		// m_VehicleSit chooses the table, so set it through Init or setVehicleSit before looking
		// up names.
		if( m_VehicleSit )
		{
			tpStrReturn = m_strCharacterActionTypeName_Vehicle[tpIndex];
		}
		else
		{
			tpStrReturn = m_strCharacterActionTypeName_Square[tpIndex];
		}
		
		return tpStrReturn;
	}
				
	public void Init( GameObject in_BaseModel, bool in_VehicleSit = false )
	{
		m_BaseModel = in_BaseModel;
		m_VehicleSit = in_VehicleSit;
		m_IsFaceAni = false;
		m_ElapseIdleSwitchTime = 0.0f;
		m_strCurrentSequenceName = GetCharacterActionTypeName(CharacterActionType.Stand);
        // Plays Stand at once, without a fade.
        m_BaseModel.animation.Play(m_strCurrentSequenceName);
	}
	
	
	public void Reset()
	{	
		m_ElapseIdleSwitchTime = 0.0f;
		m_strCurrentSequenceName = GetCharacterActionTypeName(CharacterActionType.StandW);
	}
	
	public void setVehicleSit( bool in_VehicleSit )
	{
		m_VehicleSit = in_VehicleSit;		
	}
	
	IEnumerator CoroutineAnimation( string InRandomAnim )
	{
        if (m_BaseModel.animation[InRandomAnim].Equals("Toto") == true)
        {
			if( InRandomAnim == "Idle1" || InRandomAnim == "Idle2" )
			{
				yield return null;
				yield break;
			}
        }
		
		// Waits for the clip's length. When started from PlayAnimation, the current name already
		// equals InRandomAnim, so the crossfade targets that clip.
		float tpCurrentIdleSwitchTime = m_BaseModel.animation[InRandomAnim].length;

		m_BaseModel.animation.CrossFade(m_strCurrentSequenceName, 0.2f);
		yield return new WaitForSeconds(tpCurrentIdleSwitchTime);
		
		FaceAniEnd();
		
		// After the clip, falls back to Stand, which lets Update start counting toward the next
		// idle again.
		m_strCurrentSequenceName = GetCharacterActionTypeName(CharacterActionType.Stand);
		m_BaseModel.animation.CrossFade(m_strCurrentSequenceName, 0.2f);
	}
	
	
	public void PlayAnimation( string in_strAni )
	{
		if (false == ZpUtility.GetActive(m_BaseModel) )
			return;
		
		if( m_strCurrentSequenceName.Equals(in_strAni) )
		{
			return;
		}
		
		
		// While Idle1 or Idle2 plays, Stand requests are ignored so the idle clip can finish
		// through the coroutine.
		if( m_strCurrentSequenceName.Equals(m_AnimIdle1) || m_strCurrentSequenceName.Equals(m_AnimIdle2) )
		{
			if( in_strAni.Equals(m_AnimStand) )
			{
				return;
			}
		}
			
		m_strCurrentSequenceName = in_strAni;
		// Stopped and started by name because Unity's StopCoroutine(string) only stops coroutines
		// started with the string overload. This keeps one coroutine running at a time.
		StopCoroutine("CoroutineAnimation");
		StartCoroutine("CoroutineAnimation", m_strCurrentSequenceName);
	}
	
	public void SquarePlayAnimation( string in_strAni )
	{		
		if (false == ZpUtility.GetActive(m_BaseModel) )
			return;
		
		if( m_strCurrentSequenceName.Equals(in_strAni) )
		{
			return;
		}

		if( m_strCurrentSequenceName.Equals(m_AnimIdle1) || m_strCurrentSequenceName.Equals(m_AnimIdle2) )
		{
			if( in_strAni.Equals(m_AnimStand) )
			{
				return;
			}
		}

		FaceAniEnd();

		m_strCurrentSequenceName = in_strAni;
		// Stops any pending return to Stand, so this clip keeps playing until the next call.
		StopCoroutine("CoroutineAnimation");
		
		m_BaseModel.animation.CrossFade(m_strCurrentSequenceName, 0.2f);
	}
	
	public void SquarePlayAnimationNoBlend( string in_strAni )
	{		
		if (false == ZpUtility.GetActive(m_BaseModel) )
			return;
		
		if( m_strCurrentSequenceName.Equals(in_strAni) )
		{
			return;
		}

		FaceAniEnd();

		m_strCurrentSequenceName = in_strAni;
		StopCoroutine("CoroutineAnimation");
		
		
		// Stop then Play cuts over with no blend. Unlike the other play methods, this one has no
		// idle guard.
		m_BaseModel.animation.Stop();
		m_BaseModel.animation.Play(m_strCurrentSequenceName);
	}
	
	
	public void Update()
	{
		
		if( !m_BaseModel )
		{
			return;
		}
		
		
		if( m_IsFaceAni )
		{
			m_FaceAniTime += Time.deltaTime;
			if( m_FaceAniTime > m_FaceAniTimeMax )
			{
				FaceAniEnd();
			}
		}
		
		
		// Only Stand accumulates time; any other clip resets the timer. So an idle starts only
		// after m_IdleSwitchTime seconds of unbroken standing.
		if( m_strCurrentSequenceName.Equals(m_AnimStand) )
		{
			m_ElapseIdleSwitchTime += Time.deltaTime;
			if( m_ElapseIdleSwitchTime > m_IdleSwitchTime )
			{						
				m_ElapseIdleSwitchTime = 0.0f;
				
				// Range with int arguments excludes the upper bound, giving 1 to 100. Values 1–19
				// play Idle1 (19%), 20–49 play Idle2 (30%), and the rest keep standing and wait
				// another interval.
				int tpRandom = UnityEngine.Random.Range(1, 101);
				
				if( tpRandom < 20 )
				{
					PlayAnimation(m_AnimIdle1);
				}
				else if( tpRandom < 50 )
				{
					PlayAnimation(m_AnimIdle2);
				}
			}	
		}
		else
		{
			m_ElapseIdleSwitchTime = 0.0f;
		}
	}
	
	
}
