/*
 * Plays the star-rank reveal. CoroutineShowStageRank starts one star every 0.3 seconds. Each star
 * drops in from five times its scale and 100 units higher, then plays its clip, a crash sound and
 * a particle burst.
 */
using UnityEngine;
using System.Collections;

public class ZpRankAnimation : MonoBehaviour
{
	const string m_strRankAniName = "Career_StarRank";
	const string m_strRankSound = "crash";

	public	Animation[] m_AnimRank;
	public	ParticleEmitter[] m_RankParticles;

	void Awake()
	{
		// -1 is below every index, so all stars start hidden.
		SetRankAniActive(-1);
		for (int i = 0; i < m_RankParticles.Length; i++)
		{
			m_RankParticles[i].emit = false;
		}
	}

	public void SetRankAniActive(int _nRank = -1)
	{
		for (int i = 0; i < m_AnimRank.Length; i++)
		{
			// Stars with an index below _nRank are shown, so rank 2 of 3 shows stars 0 and 1.
			NGUITools.SetActiveSelf(m_AnimRank[i].gameObject, (i < _nRank) ? true : false);
		}
	}

	public IEnumerator CoroutineShowStageRank(int _nRank)
	{
		int nCount = 0;
		while (nCount < _nRank)
		{
			// m_RankParticles must be at least as long as m_AnimRank. Ranks beyond the star count
			// are skipped without waiting.
			if (nCount < m_AnimRank.Length)
			{
				StartCoroutine(CoroutinePlayRankAni(m_AnimRank[nCount], m_RankParticles[nCount]));
				yield return new WaitForSeconds(0.3f);
			}
			nCount++;
		}

	}

	IEnumerator CoroutinePlayRankAni(Animation _Ani, ParticleEmitter _Particle)
	{
		NGUITools.SetActiveSelf(_Ani.gameObject, true);

		float fDuration = 0.2f;

		Vector3 vOriScale = _Ani.transform.localScale;
		TweenScale scale = TweenScale.Begin(_Ani.gameObject, fDuration, vOriScale);
		scale.from = vOriScale * 5;

		Vector3 vOriPos = _Ani.transform.localPosition;
		// z is moved by -10 for the 0.2-second tween and restored afterwards.
		vOriPos.z -= 10;
		TweenPosition position = TweenPosition.Begin(_Ani.gameObject, fDuration, vOriPos);
		position.from = new Vector3(vOriPos.x, vOriPos.y + 100, vOriPos.z);

		yield return new WaitForSeconds(fDuration);

		vOriPos.z += 10;
		_Ani.transform.localPosition = vOriPos;
		if (_Ani.GetClipCount() > 0)
		{
			_Ani.Play(m_strRankAniName);
		}
		if (ZpGameGlobals.m_ScriptSC != null)
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.CRASH);
		}
		else
		{
			ZpSoundControlManager.PlayEffectSound(m_strRankSound, false);
		}
		_Particle.emit = true;

		// Emission lasts for the emitter's maxEnergy, in seconds.
		yield return new WaitForSeconds(_Particle.maxEnergy);

		_Particle.emit = false;
	}
}
