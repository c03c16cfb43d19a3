using System;
using System.Reflection;
using UnityEngine;

// What the editor does for a scene: objects, children, components and their serialized fields.
public static class SceneKit
{
	/// <summary>A new GameObject, under parent if given, at a local position.</summary>
	public static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Sets a field (private [SerializeField] too) on the object, as the inspector would.</summary>
	public static T Set<T>(this T target, string field, object value) where T : class
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(f.IsStatic ? null : target, value);
				return target;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>Reads a field (private too).</summary>
	public static object Get(this object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(f.IsStatic ? null : target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>A clickable sprite: SpriteRenderer with a blank sprite and a box collider of that size.</summary>
	public static GameObject Sprite(string name, Transform parent = null, float x = 0f, float y = 0f, float w = 1f, float h = 1f)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = Blank(w, h);
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		return go;
	}

	/// <summary>Blank art of a fixed size.</summary>
	public static Sprite Blank(float w = 1f, float h = 1f)
	{
		return UnityEngine.Sprite.Create(w, h);
	}

	/// <summary>An inactive template object, cloned by the game with Instantiate, as a prefab would be.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(go);
		return go;
	}
}
