/*
 * Receives Unity animation events through parameterless methods named per slot. Twelve slots each
 * pair an effect object with an optional clip name. PlayEffectN fires a one-shot emission on the
 * effect's children through ZpUtility.EmitOneShotChildren and then plays its animation.
 * EmitEffectStartN switches continuous child emission on through ZpUtility.EmitChildren and plays
 * the animation, and EmitEffectStopN switches emission off again. Start and stop calls for a slot
 * are expected in pairs on the timeline, because nothing else turns emission off.
 */
using UnityEngine;

// Animation Event 에서 함수등을 처리하기 위함 
// Animation Event에서 원하는 이펙트 파티클의 emit 을 true/false 시키기 위함   

public class ZpAniFunction : MonoBehaviour
{
	/// <summary>
	/// Effect slots are set in the Inspector; a null or destroyed slot makes every method for that
	/// number do nothing.
	/// </summary>
	public	GameObject			m_Effect1 = null;
	public	GameObject			m_Effect2 = null;
	public	GameObject			m_Effect3 = null;
	public	GameObject			m_Effect4 = null;
	public	GameObject			m_Effect5 = null;
	public	GameObject			m_Effect6 = null;
	public	GameObject			m_Effect7 = null;
	public	GameObject			m_Effect8 = null;
	public	GameObject			m_Effect9 = null;
	public	GameObject			m_Effect10 = null;
	public	GameObject			m_Effect11 = null;
	public	GameObject			m_Effect12 = null;

	public	GameObject[]		m_ArrayEffect;

	/// <summary>
	/// Clip names pair with effects by number: an empty name plays the default clip, and any other
	/// name cross-fades to that clip. Names must not be null, because Length is read directly.
	/// </summary>
	public	string				m_AnimationName1 = string.Empty;
	public	string				m_AnimationName2 = string.Empty;
	public	string				m_AnimationName3 = string.Empty;
	public	string				m_AnimationName4 = string.Empty;
	public	string				m_AnimationName5 = string.Empty;
	public	string				m_AnimationName6 = string.Empty;
	public	string				m_AnimationName7 = string.Empty;
	public	string				m_AnimationName8 = string.Empty;
	public	string				m_AnimationName9 = string.Empty;
	public	string				m_AnimationName10 = string.Empty;
	public	string				m_AnimationName11 = string.Empty;
	public	string				m_AnimationName12 = string.Empty;

	void	PlayEffect( GameObject InEffect, string InAnimationName )
	{
		// Unity's implicit bool conversion is false for both null and destroyed objects.
		if( InEffect )
		{
			// Particles are triggered before the animation starts, so both begin in the same
			// frame.
			ZpUtility.EmitOneShotChildren( InEffect );
			
			// This reads the legacy Animation component; without one, only the particles fire.
			if( InEffect.animation )
			{
				if( InAnimationName.Length == 0 )
				{
					InEffect.animation.Play();
				}
				else
				{		
					InEffect.animation.CrossFade( InAnimationName );
				}
			}
		}
	}

	/// <summary>
	/// Animation events call methods by name with no arguments, so each slot gets its own wrapper
	/// that passes its matching effect and name fields.
	/// </summary>
	void PlayEffect1()
	{
		PlayEffect( m_Effect1, m_AnimationName1 );
	}

	void PlayEffect2()
	{
		PlayEffect( m_Effect2, m_AnimationName2 );
	}
	
	void PlayEffect3()
	{
		PlayEffect( m_Effect3, m_AnimationName3 );
	}

	void PlayEffect4()
	{
		PlayEffect( m_Effect4, m_AnimationName4 );
	}

	void PlayEffect5()
	{
		PlayEffect( m_Effect5, m_AnimationName5 );
	}

	void PlayEffect6()
	{
		PlayEffect( m_Effect6, m_AnimationName6 );
	}

	void PlayEffect7()
	{
		PlayEffect( m_Effect7, m_AnimationName7 );
	}

	void PlayEffect8()
	{
		PlayEffect( m_Effect8, m_AnimationName8 );
	}

	void PlayEffect9()
	{
		PlayEffect( m_Effect9, m_AnimationName9 );
	}

	void PlayEffect10()
	{
		PlayEffect( m_Effect10, m_AnimationName10 );
	}

	void PlayEffect11()
	{
		PlayEffect( m_Effect11, m_AnimationName11 );
	}

	void PlayEffect12()
	{
		PlayEffect( m_Effect12, m_AnimationName12 );
	}

	/// <summary>
	/// Works like PlayEffect but leaves emission on until the matching EmitEffectStop call.
	/// </summary>
	void	EmitEffectStart( GameObject InEffect, string InAnimationName )
	{
		if( InEffect )
		{
			ZpUtility.EmitChildren( InEffect, true );
			
			if( InEffect.animation )
			{
				if( InAnimationName.Length == 0 )
				{
					InEffect.animation.Play();
				}
				else
				{		
					InEffect.animation.CrossFade( InAnimationName );
				}
			}
		}
	}

	void EmitEffectStart1()
	{
		EmitEffectStart( m_Effect1, m_AnimationName1 );
	}

	/// <summary>
	/// Only emission is switched off; an animation already playing on the effect keeps running.
	/// </summary>
	void EmitEffectStop1()
	{
		if( m_Effect1 )
		{
			ZpUtility.EmitChildren( m_Effect1, false );
		}
	}
	/// <summary>
	/// Slots 2 to 12 repeat the slot 1 start and stop pattern with their own fields.
	/// </summary>
	void EmitEffectStart2()
	{
		EmitEffectStart( m_Effect2, m_AnimationName2 );
	}

	void EmitEffectStop2()
	{
		if( m_Effect2 )
		{
			ZpUtility.EmitChildren( m_Effect2, false );
		}
	}

	void EmitEffectStart3()
	{
		EmitEffectStart( m_Effect3, m_AnimationName3 );
	}

	void EmitEffectStop3()
	{
		if( m_Effect3 )
		{
			ZpUtility.EmitChildren( m_Effect3, false );
		}
	}

	void EmitEffectStart4()
	{
		EmitEffectStart( m_Effect4, m_AnimationName4 );
	}

	void EmitEffectStop4()
	{
		if( m_Effect4 )
		{
			ZpUtility.EmitChildren( m_Effect4, false );
		}
	}

	void EmitEffectStart5()
	{
		EmitEffectStart( m_Effect5, m_AnimationName5 );
	}

	void EmitEffectStop5()
	{
		if( m_Effect5 )
		{
			ZpUtility.EmitChildren( m_Effect5, false );
		}
	}

	void EmitEffectStart6()
	{
		EmitEffectStart( m_Effect6, m_AnimationName6 );
	}

	void EmitEffectStop6()
	{
		if( m_Effect6 )
		{
			ZpUtility.EmitChildren( m_Effect6, false );
		}
	}

	void EmitEffectStart7()
	{
		EmitEffectStart( m_Effect7, m_AnimationName7 );
	}

	void EmitEffectStop7()
	{
		if( m_Effect7 )
		{
			ZpUtility.EmitChildren( m_Effect7, false );
		}
	}

	void EmitEffectStart8()
	{
		EmitEffectStart( m_Effect8, m_AnimationName8 );
	}

	void EmitEffectStop8()
	{
		if( m_Effect8 )
		{
			ZpUtility.EmitChildren( m_Effect8, false );
		}
	}

	void EmitEffectStart9()
	{
		EmitEffectStart( m_Effect9, m_AnimationName9 );
	}

	void EmitEffectStop9()
	{
		if( m_Effect9 )
		{
			ZpUtility.EmitChildren( m_Effect9, false );
		}
	}

	void EmitEffectStart10()
	{
		EmitEffectStart( m_Effect10, m_AnimationName10 );
	}

	void EmitEffectStop10()
	{
		if( m_Effect10 )
		{
			ZpUtility.EmitChildren( m_Effect10, false );
		}
	}
	void EmitEffectStart11()
	{
		EmitEffectStart( m_Effect11, m_AnimationName11 );
	}

	void EmitEffectStop11()
	{
		if( m_Effect11 )
		{
			ZpUtility.EmitChildren( m_Effect11, false );
		}
	}

	void EmitEffectStart12()
	{
		EmitEffectStart( m_Effect12, m_AnimationName12 );
	}

	void EmitEffectStop12()
	{
		if( m_Effect12 )
		{
			ZpUtility.EmitChildren( m_Effect12, false );
		}
	}
}
