using UnityEngine;

/// <summary>
/// State machine whose states are coroutines: the state X runs as the coroutine named "XState" of
/// the derived class. SetState only records the state; NextState starts the coroutine of the state
/// recorded, and StopState stops it.
/// </summary>
public class ZpFSMCoroutine<TState> : MonoBehaviour
{
	protected TState m_State;

	public TState State
	{
		get { return m_State; }
	}

	public void SetState(TState state)
	{
		m_State = state;
	}

	public void NextState()
	{
		StartCoroutine(m_State.ToString() + "State");
	}

	public void StopState()
	{
		StopCoroutine(m_State.ToString() + "State");
	}
}
