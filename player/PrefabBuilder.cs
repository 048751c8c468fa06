// The start's prefab builder: makes a prefab's objects as the engine's prefab file would hold
// them, art blank. How to use it (in Scenes.cs or a file beside it in player/):
//
//   Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabX", () =>
//   {
//       ZpX x = PrefabBuilder.New<ZpX>("prefabX");      // the root with its script
//       x.m_arrayRows = new UILabel[3];                 // an array length the code indexes
//       PrefabBuilder.Fill(x);                          // every other declared reference
//       PrefabBuilder.Button(x.m_objOk, x.gameObject, "PressButton_OK");
//       return x.gameObject;
//   });
//   Prefab(path, () => PrefabBuilder.Build<ZpY>("prefabY"));   // a script that needs no more
//
// - Fill(component, leave...) sets each declared reference field of the script that is still null
//   (public or [SerializeField]; not [HideInInspector], which the code sets itself): a GameObject,
//   Transform or component field gets a blank child named after the field, holding a component of
//   the field's type, and a game script made so is filled the same way in turn. A game script field
//   whose type the prefab already held before Fill (e.g. a script added by hand), or the type of a
//   script the fill came through, reuses that component; widgets are one child a field. Abstract types (MonoBehaviour ...) and the field
//   names in `leave` (at any depth) stay null, and so does ZpMoveMenuUI.m_objMove (null: a panel
//   moves itself).
// - Arrays: assign `new T[n]` before Fill, and Fill makes each element a child named field + index.
// - A label that Fill makes gets the blank Font(), which a label whose lineWidth is set needs to
//   measure its text; give labels made otherwise Font() by hand.
// - Button(go, target, function): the collider, UIButton and UIButtonMessage that send a tap on go
//   to target's function; the stdin line "<go's name> OnClick" taps it.
// - Pop-ups: Fill makes ZpPopupDialogBase.m_TweenScale the child whose tween opens and closes the
//   pop-up, as its prefab file has it, so Close() removes it once its tween ends.
// - Row prefabs that an inspector string names: register a builder for each under the path that
//   the code loads (Scenes.Prefab(path, build)) and set the string to that name.
// - Anchor(menu): the UIAnchor that ZpMainMenuScene.SetMenuCamera points at its camera, and by
//   which it keeps a menu prefab hidden until the menu is shown.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class PrefabBuilder
{
	private static readonly string[] s_neverFilled = { "m_objMove" };

	public static T New<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	// A prefab that is a script with all its declared references filled.
	public static GameObject Build<T>(string name) where T : Component
	{
		return Fill(New<T>(name)).gameObject;
	}

	public static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static T Fill<T>(T script, params string[] leave) where T : Component
	{
		Transform root = script.transform;
		while (root.parent != null)
		{
			root = root.parent;
		}
		List<Component> held = new List<Component>(root.gameObject.GetComponentsInChildren<Component>(true));
		Fill(script, leave, held, new List<Component>());
		return script;
	}

	private static void Fill(Component script, string[] leave, List<Component> held, List<Component> chain)
	{
		chain.Add(script);
		for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsDefined(typeof(HideInInspector), true) && !field.IsNotSerialized
					&& Array.IndexOf(leave, field.Name) < 0 && Array.IndexOf(s_neverFilled, field.Name) < 0)
				{
					Array array = field.GetValue(script) as Array;
					for (int i = 0; array != null && array.Rank == 1 && i < array.Length; i++)
					{
						if (array.GetValue(i) == null)
						{
							array.SetValue(Make(field.FieldType.GetElementType(), field.Name + i, script, leave, held, chain), i);
						}
					}
					if (array == null && field.GetValue(script) == null)
					{
						field.SetValue(script, Make(field.FieldType, field.Name, script, leave, held, chain));
					}
				}
			}
		}
		chain.Remove(script);
	}

	private static object Make(Type type, string name, Component owner, string[] leave, List<Component> held, List<Component> chain)
	{
		if (type == typeof(GameObject) || type == typeof(Transform))
		{
			GameObject go = Child(name, owner.gameObject);
			return type == typeof(GameObject) ? (object)go : go.transform;
		}
		if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(MonoBehaviour) || type.ContainsGenericParameters)
		{
			return null;
		}
		bool script = type.Assembly == typeof(ZpGlobals).Assembly;
		Component found = script ? chain.Find(c => type.IsInstanceOfType(c)) ?? held.Find(c => type.IsInstanceOfType(c)) : null;
		if (found != null)
		{
			return found;
		}
		Component made = Child(name, owner.gameObject).AddComponent(type);
		if (made is UILabel)
		{
			((UILabel)made).font = Font();
		}
		if (script)
		{
			Fill(made, leave, held, chain);
		}
		return made;
	}

	// A blank font: the stand-in measures a text by its characters.
	public static UIFont Font()
	{
		return (UIFont)Resources.Load("Fonts/Blank", typeof(UIFont));
	}

	public static GameObject Button(GameObject go, GameObject target, string function)
	{
		if (go.GetComponent<Collider>() == null)
		{
			go.AddComponent<BoxCollider>();
		}
		go.AddComponent<UIButton>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}

	public static UIAnchor Anchor(GameObject menu)
	{
		return Child("Anchor", menu).AddComponent<UIAnchor>();
	}
}
