/*
 * One racer's marker on the navigation strip. SetDistance turns a ratio into a smoothed x
 * position. Start records each child widget's local position, which SetDemaged and
 * CoroutineRemoveAI use as tween targets. Damage bounces the widgets and flashes the picture red,
 * and defence success bounces the label. Remove-AI plays the damage effect, slides the widgets and
 * destroys the object.
 */
using System.Collections;
using UnityEngine;

public class ZpNavigationItem_Other : MonoBehaviour
{
	//-------------------- Public 변수 --------------------
	public UISprite							ColorBox;
	public UITexture						Picture;
	public UISprite							Frame;
	public UILabel							Defence;
	
	const float ConstInitialOffset			= 25.0f;
	const float ConstDemageDuration			= 2.0f;
	/// <summary>
	/// A ratio of 1 maps to 225 units.
	/// </summary>
	public const float MAX_DISTANCE			= 225.0f;

	/// <summary>
	/// The last smoothed x, which is the start point for the next Lerp.
	/// </summary>
	float m_PosDistancePrev;

	public void SetColorFrame(Color color)
	{
		Frame.color = color;
	}
	
	public void SetColor(Color color)
	{
		ColorBox.color = color;
	}

	public void SetDistance(float ratio, bool IsImmediate = false)
	{
		// Rounds the target and then, unless IsImmediate, moves 10% of the way from the previous
		// x. For example, 0 toward 90 gives 9, then 17.1, so repeated per-frame calls converge.
		// The z value is kept.
		float distance				= Mathf.Round(ratio * MAX_DISTANCE);
		distance					= IsImmediate ? distance : Mathf.Lerp(m_PosDistancePrev, distance, 0.1f);
		m_PosDistancePrev			= distance;

		Vector3 vPos				= Vector3.zero;
		vPos.x						= distance;
		vPos.z						= transform.localPosition.z;

		SetPos(vPos);
	}
	
	public void SetPos(Vector3 pos)
	{
		gameObject.transform.localPosition	= pos;
	}
	
	Vector3[] m_ArrayWidgetPosition;
	void Start()
	{
		Vector3 APos				= transform.localPosition;
		// x and y are zeroed and z is kept.
		transform.localPosition		= new Vector3(0, 0, APos.z);
		
		UIWidget[] ArrayWidget		= gameObject.GetComponentsInChildren<UIWidget>();
		// Later calls fetch the child widgets again and index this array by the same i, so the set
		// and order of child widgets must not change after Start.
		m_ArrayWidgetPosition		= new Vector3[ArrayWidget.Length];

		for (int i = 0; i < ArrayWidget.Length; ++i)
		{
			m_ArrayWidgetPosition[i]= ArrayWidget[i].transform.localPosition;
		}

		m_DefenseLocalScale			= Defence.transform.localScale;
	}
	
	Vector3 m_DefenseLocalScale;
	public void SetDefneceSuccess()
	{
		StopCoroutine("CoroutineDefense");
		StartCoroutine("CoroutineDefense");
	}
	
	IEnumerator CoroutineDefense()
	{
		Defence.enabled			= true;

		// Scales from 1.5× down to the recorded scale over 1 s, and the label hides after 1.5 s.
		TweenScale ATween		= TweenScale.Begin(Defence.gameObject, 1.0f, m_DefenseLocalScale);
		ATween.from				= m_DefenseLocalScale * 1.5f;
		ATween.method			= UITweener.Method.BounceIn;

		yield return new WaitForSeconds(1.5f);

		Defence.enabled			= false;
	}

	public void SetDemaged()
	{
		UIWidget[] ArrayWidget	= gameObject.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < ArrayWidget.Length; ++i)
		{
			Vector3 APosition	= m_ArrayWidgetPosition[i];
			// Each widget bounces down from 25 units above its recorded position over 2 s.
			TweenPosition ATween	= TweenPosition.Begin(ArrayWidget[i].gameObject, ConstDemageDuration, APosition);
			ATween.from			= new Vector3(APosition.x, APosition.y + ConstInitialOffset, APosition.z);
			ATween.style		= UITweener.Style.Once;
			ATween.method		= UITweener.Method.BounceIn;
		}
		
		StopCoroutine("CoroutineDemaged");
		// Restarting avoids overlapping flash sequences.
		StartCoroutine("CoroutineDemaged", ConstDemageDuration);
	}
	
	/// <summary>
	/// Flashes red and white three times, each step taking InDuration/5 (0.4 s for 2 s), and ends
	/// white.
	/// </summary>
	IEnumerator CoroutineDemaged(float InDuration)
	{
		Picture.color		= Color.red;
		Picture.MarkAsChanged();
		yield return new WaitForSeconds(InDuration / 5.0f);
		Picture.color		= Color.white;
		Picture.MarkAsChanged();
		yield return new WaitForSeconds(InDuration / 5.0f);
		Picture.color		= Color.red;
		Picture.MarkAsChanged();
		yield return new WaitForSeconds(InDuration / 5.0f);
		Picture.color		= Color.white;
		Picture.MarkAsChanged();
		yield return new WaitForSeconds(InDuration / 5.0f);
		Picture.color		= Color.red;
		Picture.MarkAsChanged();
		yield return new WaitForSeconds(InDuration / 5.0f);
		Picture.color		= Color.white;
		Picture.MarkAsChanged();
	}

	public void SetRemoveAI()
	{
		StopCoroutine("CoroutineRemoveAI");
		StartCoroutine("CoroutineRemoveAI");
	}
	
	IEnumerator CoroutineRemoveAI()
	{
		// Plays the damage effect and waits for its full duration, then dips 10 units in 0.2 s and
		// rises 100 above the recorded position in 0.4 s.
		SetDemaged();
		yield return new WaitForSeconds(ConstDemageDuration);

		UIWidget[] ArrayWidget	= gameObject.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < ArrayWidget.Length; ++i)
		{
			Vector3 APositionTarget	= m_ArrayWidgetPosition[i];
			APositionTarget.y		-= 10;
			TweenPosition ATweenPosition	= TweenPosition.Begin(ArrayWidget[i].gameObject, 0.2f, APositionTarget);
			ATweenPosition.style	= UITweener.Style.Once;
			ATweenPosition.method	= UITweener.Method.Linear;
		}
		
		yield return new WaitForSeconds(0.2f);

		for (int i = 0; i < ArrayWidget.Length; ++i)
		{
			Vector3 APositionTarget	= m_ArrayWidgetPosition[i];
			APositionTarget.y		+= 100;
			TweenPosition ATweenPosition	= TweenPosition.Begin(ArrayWidget[i].gameObject, 0.4f, APositionTarget);
			ATweenPosition.method	= UITweener.Method.EaseOut;
		}
		
		yield return new WaitForSeconds(0.4f);
		
		// ZpNavigation has already removed this marker from its array and slot list.
		Destroy(this.gameObject);
	}
}
