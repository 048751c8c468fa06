using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The game's event bus. A component registers for an event name; Broadcast then calls the
/// component's method of that name, private ones included, whose parameters take the broadcast
/// arguments, or else the one that takes none. Listeners are called in the order they registered;
/// destroyed ones are dropped.
/// </summary>
public class ZpEventListener
{
	private static Dictionary<string, List<MonoBehaviour>> m_Listeners = new Dictionary<string, List<MonoBehaviour>>();

	public static void AddListener(string evt, MonoBehaviour listener)
	{
		List<MonoBehaviour> list;
		if (!m_Listeners.TryGetValue(evt, out list))
		{
			list = new List<MonoBehaviour>();
			m_Listeners.Add(evt, list);
		}
		if (!list.Contains(listener))
		{
			list.Add(listener);
		}
	}

	public static void RemoveListener(string evt, MonoBehaviour listener)
	{
		List<MonoBehaviour> list;
		if (m_Listeners.TryGetValue(evt, out list))
		{
			list.Remove(listener);
		}
	}

	/// <summary>
	/// Removes the listener from every event.
	/// </summary>
	public static void RemoveListener(MonoBehaviour listener)
	{
		foreach (List<MonoBehaviour> list in m_Listeners.Values)
		{
			list.Remove(listener);
		}
	}

	public static void Broadcast(string evt, params object[] args)
	{
		List<MonoBehaviour> list;
		if (evt == null || !m_Listeners.TryGetValue(evt, out list))
		{
			return;
		}
		if (args == null)
		{
			args = new object[] { null };
		}

		// A handler may add or remove listeners, so the call goes over a copy.
		foreach (MonoBehaviour listener in list.ToArray())
		{
			if (listener == null)
			{
				list.Remove(listener);
				continue;
			}
			MethodInfo method = FindMethod(listener.GetType(), evt, args);
			object[] called = args;
			// As SendMessage does, a method that takes no parameter is called without the arguments.
			if (method == null)
			{
				called = new object[0];
				method = FindMethod(listener.GetType(), evt, called);
			}
			if (method == null)
			{
				Debug.LogWarning("ZpEventListener : " + listener.GetType().Name + " has no " + evt + " for " + args.Length + " argument(s)");
				continue;
			}
			method.Invoke(listener, called);
		}
	}

	private static MethodInfo FindMethod(Type type, string name, object[] args)
	{
		// Private methods of a base class are found only on that class, so the search walks up.
		for (; type != null; type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.Name == name && Accepts(method.GetParameters(), args))
				{
					return method;
				}
			}
		}
		return null;
	}

	private static bool Accepts(ParameterInfo[] parameters, object[] args)
	{
		if (parameters.Length != args.Length)
		{
			return false;
		}
		for (int i = 0; i < args.Length; i++)
		{
			Type type = parameters[i].ParameterType;
			if (args[i] == null ? (type.IsValueType && Nullable.GetUnderlyingType(type) == null) : !type.IsInstanceOfType(args[i]))
			{
				return false;
			}
		}
		return true;
	}
}
