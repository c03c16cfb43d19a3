using System;
using System.Collections.Generic;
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

	/// <summary>A text box (CCText) showing text.</summary>
	public static CCText Text(string name, Transform parent = null, float x = 0f, float y = 0f, string text = "")
	{
		CCText box = Make(name, parent, x, y).AddComponent<CCText>();
		box.Text = text;
		return box;
	}

	/// <summary>A silent sound of that length.</summary>
	public static AudioClip Clip(string name, float seconds = 0.2f)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	/// <summary>A box collider of that size and offset; a trigger if asked.</summary>
	public static BoxCollider2D Box(GameObject go, float w, float h, float ox = 0f, float oy = 0f, bool trigger = false)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.offset = new Vector2(ox, oy);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>Blank art on the object: a SpriteRenderer with a blank sprite of that size.</summary>
	public static SpriteRenderer Art(GameObject go, float w = 1f, float h = 1f)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = Blank(w, h);
		return renderer;
	}

	/// <summary>A new object with blank art of that size, under parent if given, at a local position.</summary>
	public static GameObject Art(string name, float w, float h, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = Make(name, parent, x, y);
		Art(go, w, h);
		return go;
	}

	/// <summary>A new inactive object under parent.</summary>
	public static GameObject Inactive(string name, Transform parent)
	{
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>n blank sprites, for a serialized Sprite[] (flags, variants, states).</summary>
	public static Sprite[] Blanks(int n, float w = 1f, float h = 1f)
	{
		Sprite[] sprites = new Sprite[n];
		for (int i = 0; i < n; i++) sprites[i] = Blank(w, h);
		return sprites;
	}

	/// <summary>The object and all its children on that layer.</summary>
	public static GameObject Layer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) Layer(child.gameObject, layer);
		return go;
	}

	static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

	/// <summary>A prefab template, built once and kept across scene loads (built again after EngineLoop.Reset). An inactive root gives inactive copies.</summary>
	public static GameObject Template(string key, Func<GameObject> build)
	{
		GameObject template;
		if (templates.TryGetValue(key, out template) && template != null) return template;
		template = EngineLoop.MakePrefab(build());
		templates[key] = template;
		return template;
	}
}
