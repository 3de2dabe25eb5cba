// The host's part of Unity's inspector: it adds a script to an object and fills the script's empty references
// to engine objects with child objects named after the fields, as a scene file would hold them.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Builder
{
	/// A new scene object (a UI object when parent is a UI object) under parent.
	public static GameObject Object(string name, Transform parent = null)
	{
		GameObject go = parent != null && parent is RectTransform ? GameObject.CreateUI(name, parent) : new GameObject(name);
		if (parent != null && !(parent is RectTransform)) go.transform.SetParent(parent, false);
		return go;
	}

	/// The object at a slash-separated path under root, made where missing.
	public static GameObject Path(Transform root, string path)
	{
		Transform t = root;
		foreach (string part in path.Split('/'))
		{
			Transform child = t.Find(part);
			t = child != null ? child : Object(part, t).transform;
		}
		return t.gameObject;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		Wire(c);
		return c;
	}

	/// A new object holding the script, wired.
	public static T Add<T>(string name, Transform parent = null) where T : Component { return Add<T>(Object(name, parent)); }

	/// A UI widget: an object with the component (a button also gets its image and a text child).
	public static T Widget<T>(string name, Transform parent) where T : Component
	{
		GameObject go = GameObject.CreateUI(name, parent);
		T c = go.AddComponent<T>();
		if (c is Button) { go.AddComponent<Image>(); GameObject.CreateUI("Text", go.transform).AddComponent<Text>(); }
		return c;
	}

	/// Fills every empty serialized field of the script that holds an engine object, an asset or a collection.
	public static void Wire(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Namespace == null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0)) continue;
				object v = f.GetValue(c);
				if (v is UnityEngine.Object ? (UnityEngine.Object)v : v != null) continue;
				object made = Make(f.FieldType, f.Name, c.transform);
				if (made != null) f.SetValue(c, made);
			}
	}

	static readonly Type[] SelfTypes = { typeof(Animator), typeof(Animation), typeof(NavMeshAgent), typeof(Rigidbody), typeof(CharacterController) };

	static object Make(Type type, string name, Transform parent)
	{
		if (type == typeof(string)) return "";
		if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
		if (typeof(IList).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
		// The inspector makes the game's own serializable classes with their defaults.
		if (type.Namespace == null && type.IsClass && type.IsSerializable && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
		if (type.Namespace == null || !type.Namespace.StartsWith("UnityEngine") || type.IsAbstract) return null;
		if (type == typeof(GameObject))
		{
			GameObject go = Object(name, parent);
			if (name.Contains("Button") || name.Contains("Btn") || name.Contains("Bth")) { go.AddComponent<Button>(); go.AddComponent<Image>(); }
			else if (name.EndsWith("Text")) go.AddComponent<Text>();
			return go;
		}
		if (type == typeof(Transform)) return Object(name, parent).transform;
		if (type == typeof(RectTransform)) return GameObject.CreateUI(name, parent).transform;
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component own = parent.GetComponent(type);
			if (own != null && !typeof(Graphic).IsAssignableFrom(type) && !typeof(Selectable).IsAssignableFrom(type) && type != typeof(AudioSource)) return own;
			if (SelfTypes.Contains(type)) return parent.gameObject.AddComponent(type);
			GameObject go = typeof(Graphic).IsAssignableFrom(type) || typeof(Selectable).IsAssignableFrom(type) ? GameObject.CreateUI(name, parent) : Object(name, parent);
			Component comp = go.AddComponent(type);
			if (comp is Button) go.AddComponent<Image>();
			return comp;
		}
		if (typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		if (type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
		return null;
	}
}
