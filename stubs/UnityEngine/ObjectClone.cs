// Stand-in for UnityEngine.Object.Instantiate (Unity engine): real deep clone of a GameObject tree and its components, references inside the tree pointed at the clone; Awake/OnEnable on the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if ((object)srcGo == null && original is Component) srcGo = ((Component)original).m_gameObject;
			if ((object)srcGo == null)
			{
				// The copy is a shallow MemberwiseClone, so arrays, lists and other reference
				// fields stay shared with the original and non-serialized fields keep their
				// values; Unity copies such an object through its serializer instead.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_destroyed = false;
				copy.Register();
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(srcGo, map, pairs);
			clone.m_name = srcGo.m_name + "(Clone)";
			clone.m_transform.m_localPosition = place ? position : srcGo.m_transform.position;
			clone.m_transform.m_localRotation = place ? rotation : srcGo.m_transform.rotation;
			foreach (var p in pairs) CopyComponent(p.Key, p.Value, map);
			Lifecycle.RefreshTree(clone);
			object result;
			return map.TryGetValue(original, out result) ? (Object)result : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.m_name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_activeSelf = src.m_activeSelf;
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			Transform st = src.m_transform, ct = go.m_transform;
			ct.m_localPosition = st.m_localPosition;
			ct.m_localRotation = st.m_localRotation;
			ct.m_localScale = st.m_localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in st.m_children)
			{
				GameObject cc = CloneTree(child.m_gameObject, map, pairs);
				cc.m_transform.AttachLocal(ct);
			}
			return go;
		}

		// Engine-side components keep all their fields (arrays and lists copied); scripts keep the fields Unity serializes (the rest come from their constructor).
		static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
		{
			Behaviour sb = src as Behaviour;
			if ((object)sb != null) ((Behaviour)dst).m_enabled = sb.m_enabled;
			foreach (FieldInfo f in Serialization.Fields(src.GetType()))
			{
				if (f.IsStatic || f.IsLiteral) continue;
				object v = f.GetValue(src);
				if (Serialization.IsEngineType(f.DeclaringType))
				{
					Object o = v as Object;
					if ((object)o != null) f.SetValue(dst, map.ContainsKey(o) ? map[o] : v);
					else f.SetValue(dst, v is Array || (v != null && Serialization.IsList(v.GetType())) ? CopyValue(v, map, 0) : v);
				}
				else if (Serialization.IsSerialized(f))
				{
					f.SetValue(dst, CopyValue(v, map, 0));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null field stays null in the clone; Unity's serializer gives a serialized string,
			// array, list or [Serializable] class field an empty value instead.
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { object m; return map.TryGetValue(o, out m) ? m : v; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (Serialization.IsList(t))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (Serialization.IsCustomSerializable(t) && depth < 8)
			{
				// The copy takes the runtime type of the value, so a derived object held in a
				// field of base type stays derived; Unity's serializer, without
				// SerializeReference, does not keep it.
				object copy = t.IsValueType ? v : Serialization.NewInstance(t);
				foreach (FieldInfo f in Serialization.Fields(t))
				{
					if (!f.IsStatic && Serialization.IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				}
				return copy;
			}
			return v;
		}
	}
}
