// Stand-in for Unity's script messaging and serialization rules (Unity engine): real reflection dispatch of lifecycle messages (Awake, OnEnable, OnDisable, ...) and Unity's serialized-field rules used by AddComponent and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_cache = new Dictionary<(Type, string, bool), MethodInfo>();

		// Most-derived method of that name on the script type (any visibility), taking no parameter (or one, if allowed).
		internal static MethodInfo Find(Type type, string name, bool allowOneParameter)
		{
			var key = (type, name, allowOneParameter);
			MethodInfo found;
			if (s_cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				MethodInfo one = null;
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract) continue;
					int n = m.GetParameters().Length;
					if (n == 0) { found = m; break; }
					if (n == 1 && allowOneParameter && one == null) one = m;
				}
				if (found == null) found = one;
				if (found != null) break;
			}
			s_cache[key] = found;
			return found;
		}

		// Calls the method; an exception is logged and the caller goes on.
		internal static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
		{
			try
			{
				object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}
	}

	internal static class Lifecycle
	{
		// Scene set-up in progress: Awake/OnEnable wait until the whole scene exists.
		internal static int s_deferDepth;

		internal static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo m = Messages.Find(mb.GetType(), message, false);
			if (m != null) Messages.Invoke(mb, m, null);
		}

		internal static void RefreshTree(GameObject root)
		{
			if (s_deferDepth > 0) return;
			foreach (Component c in root.m_components.ToArray())
			{
				if (c is MonoBehaviour) RefreshComponent((MonoBehaviour)c);
			}
			if (!root.activeInHierarchy)
			{
				foreach (Component c in root.m_components.ToArray())
					if (c is MonoBehaviour) EngineLoop.StopRoutines((MonoBehaviour)c, false);
			}
			foreach (Transform child in root.m_transform.m_children.ToArray()) RefreshTree(child.m_gameObject);
		}

		// Brings one script to its due state: Awake once its GameObject is active, then OnEnable/OnDisable as enabled and active say.
		internal static void RefreshComponent(MonoBehaviour mb)
		{
			if (s_deferDepth > 0 || mb.m_destroyed) return;
			GameObject go = mb.m_gameObject;
			if (!mb.m_awoken && !mb.m_removing && go.activeInHierarchy)
			{
				mb.m_awoken = true;
				Send(mb, "Awake");
				if (mb.m_destroyed) return;
			}
			bool should = mb.m_awoken && mb.m_enabled && !mb.m_removing && go.activeInHierarchy;
			if (should && !mb.m_enabledState)
			{
				mb.m_enabledState = true;
				Send(mb, "OnEnable");
			}
			else if (!should && mb.m_enabledState)
			{
				mb.m_enabledState = false;
				Send(mb, "OnDisable");
			}
		}

		// After a scene set-up: every object gets its due Awake/OnEnable, in creation order.
		internal static void RefreshAll()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (go.m_destroyed) continue;
				foreach (Component c in go.m_components.ToArray())
					if (c is MonoBehaviour) RefreshComponent((MonoBehaviour)c);
			}
		}
	}

	// Unity's serialization rules: which fields the editor keeps, and the empty values it gives them.
	internal static class Serialization
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly EngineAssembly = typeof(Object).Assembly;

		internal static bool IsEngineType(Type t) { return t.Assembly == EngineAssembly; }

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return IsSerializableType(f.FieldType, 0);
		}

		internal static bool IsSerializableType(Type t, int depth)
		{
			if (depth > 7) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !IsListOrArray(t.GetElementType()) && IsSerializableType(t.GetElementType(), depth + 1);
			if (IsList(t)) return !IsListOrArray(t.GetGenericArguments()[0]) && IsSerializableType(t.GetGenericArguments()[0], depth + 1);
			if (IsEngineType(t)) return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
			return IsCustomSerializable(t);
		}

		internal static bool IsCustomSerializable(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive && !t.IsEnum
				&& !typeof(Delegate).IsAssignableFrom(t) && !IsEngineType(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsListOrArray(Type t) { return t.IsArray || IsList(t); }

		// Fields of t and its bases down to the engine's script base classes.
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared)) yield return f;
		}

		// As Unity does for a new script: serialized strings, arrays, lists and [Serializable] objects are never null.
		internal static void InitDefaults(Component c)
		{
			if (c is MonoBehaviour && !IsEngineType(c.GetType())) InitObject(c, 0);
		}

		static void InitObject(object target, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (IsEngineType(f.DeclaringType) || !IsSerialized(f)) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (IsList(ft)) v = Activator.CreateInstance(ft);
					else if (IsCustomSerializable(ft) && !ft.IsValueType && depth < 7) v = NewInstance(ft);
					if (v != null) f.SetValue(target, v);
				}
				if (v != null && IsCustomSerializable(ft) && !ft.IsValueType) InitObject(v, depth + 1);
			}
		}

		internal static object NewInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}
	}
}
