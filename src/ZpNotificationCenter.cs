using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Notifications by name within the race: an observer registers a function for a name, and
/// PostNotification calls every function registered for that name with the data posted.
/// Functions of destroyed observers are dropped.
/// </summary>
public class ZpNotificationCenter : ZpSingleton<ZpNotificationCenter>
{
	public delegate void NTCFunction(object data);

	private class Observer
	{
		public MonoBehaviour	m_Target;
		public NTCFunction		m_Function;
	}

	private Dictionary<string, List<Observer>> m_Observers = new Dictionary<string, List<Observer>>();

	public void AddObserver(MonoBehaviour target, NTCFunction function, string name)
	{
		List<Observer> list;
		if (!m_Observers.TryGetValue(name, out list))
		{
			list = new List<Observer>();
			m_Observers.Add(name, list);
		}
		Observer observer = new Observer();
		observer.m_Target = target;
		observer.m_Function = function;
		list.Add(observer);
	}

	public void RemoveObserver(MonoBehaviour target, string name)
	{
		List<Observer> list;
		if (m_Observers.TryGetValue(name, out list))
		{
			list.RemoveAll(observer => observer.m_Target == target);
		}
	}

	public void PostNotification(string name, object data = null)
	{
		List<Observer> list;
		if (!m_Observers.TryGetValue(name, out list))
		{
			return;
		}
		list.RemoveAll(observer => observer.m_Target == null);
		// An observer may add or remove observers, so the calls go over a copy.
		foreach (Observer observer in list.ToArray())
		{
			observer.m_Function(data);
		}
	}
}
