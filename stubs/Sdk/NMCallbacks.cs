// Part of the sign-in platform SDK stand-in: calls the SDK's callbacks back on the engine's frame loop, where their callers wait for them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A callback posted now runs in the next Update of a hidden object that survives scene loads, so
/// the caller's coroutine is already waiting for it. A callback posted by a callback waits a frame.
/// </summary>
internal class NMCallbacks : MonoBehaviour
{
	static NMCallbacks s_Runner;

	readonly Queue<Action> m_Queue = new Queue<Action>();

	public static void Post(Action callback)
	{
		if (s_Runner == null)
		{
			GameObject runner = new GameObject("NMCallbacks");
			UnityEngine.Object.DontDestroyOnLoad(runner);
			s_Runner = runner.AddComponent<NMCallbacks>();
		}
		s_Runner.m_Queue.Enqueue(callback);
	}

	void Update()
	{
		for (int count = m_Queue.Count; count > 0; --count)
		{
			m_Queue.Dequeue()();
		}
	}
}
