using UnityEngine;

/// <summary>
/// Base of the game's manager components. instance finds the T already in the scene, or makes a
/// new GameObject named after T that holds one, and runs Init once for it. A destroyed instance
/// reads as null, so the next read finds or makes a new one.
/// </summary>
public class ZpSingleton<T> : MonoBehaviour where T : ZpSingleton<T>
{
	private static T m_Instance;

	public static T instance
	{
		get
		{
			if (m_Instance == null)
			{
				T found = (T)FindObjectOfType(typeof(T));
				if (found == null)
				{
					found = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				// The new component's Awake may have read instance already and run Init.
				if (m_Instance == null)
				{
					m_Instance = found;
					m_Instance.Init();
				}
			}
			return m_Instance;
		}
	}

	public virtual void Init()
	{
	}

	public virtual void OnApplicationQuit()
	{
	}
}
