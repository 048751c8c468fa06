using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes screen pieces from their prefabs. A prefab is loaded once through the asset manager and
/// kept until ClearCache; each copy is put under the parent given, keeping the prefab's local
/// position, rotation and scale, or left at the root when there is no parent.
/// </summary>
public class zpPrefabLoadUtil
{
	public const string kPathPrefabs		= "Prefabs/";
	public const string kPathPopPrefabs		= "Prefabs/PopUp/";
	public const string kPathGridContents	= "Prefabs/GridContents/";
	public const string kPathMessageBox		= "Prefabs/MessageBox/";
	public const string kPathTutorial		= "Prefabs/Tutorial/";
	public const string kPathEffect			= "Prefabs/Effect/";

	private static Dictionary<string, GameObject> m_Cache = new Dictionary<string, GameObject>();

	public static GameObject PrefabLoad(GameObject parent, string path)
	{
		GameObject prefab;
		if (!m_Cache.TryGetValue(path, out prefab) || prefab == null)
		{
			prefab = ZpGlobals.AssetM.LoadUIPrefab(path);
		}
		return InstantiatePrefab(parent, path, prefab);
	}

	public static GameObject InstantiatePrefab(GameObject parent, string path, GameObject prefab)
	{
		m_Cache[path] = prefab;

		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = prefab.transform.localPosition;
			t.localRotation = prefab.transform.localRotation;
			t.localScale = prefab.transform.localScale;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void ClearCache()
	{
		m_Cache.Clear();
	}
}
