// Stand-in for UnityEngine.Object (Unity engine): real identity (destroyed objects == null), Instantiate (see ObjectClone.cs), Destroy deferred to end of frame, DontDestroyOnLoad, FindObject(s)OfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		static int s_nextId;
		static readonly List<WeakReference<Object>> s_allObjects = new List<WeakReference<Object>>();
		static int s_pruneAt = 4096;

		internal int m_id;
		internal string m_name = "";
		internal bool m_destroyed;

		public Object()
		{
			Register();
		}

		void Register()
		{
			m_id = --s_nextId;
			s_allObjects.Add(new WeakReference<Object>(this));
			if (s_allObjects.Count >= s_pruneAt)
			{
				s_allObjects.RemoveAll(w => { Object o; return !w.TryGetTarget(out o) || o.m_destroyed; });
				s_pruneAt = Math.Max(4096, s_allObjects.Count * 2);
			}
		}

		/// <summary>
		/// Reading or setting the name of a destroyed object still works in this stub, whereas
		/// Unity throws MissingReferenceException for it.
		/// </summary>
		public string name
		{
			get { GameObject go = OwnerGameObject; return (object)go != null ? go.m_name : m_name; }
			set { GameObject go = OwnerGameObject; if ((object)go != null) go.m_name = value; else m_name = value; }
		}

		GameObject OwnerGameObject
		{
			get { Component c = this as Component; return (object)c != null ? c.m_gameObject : null; }
		}

		public int GetInstanceID() { return m_id; }

		public override int GetHashCode() { return m_id; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null) return false;
			return this == o;
		}

		/// <summary>
		/// A destroyed object still prints its name and type here, whereas Unity's ToString gives
		/// "null" for it.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null && (object)y == null) return true;
			if ((object)y == null) return x.m_destroyed;
			if ((object)x == null) return y.m_destroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return (object)exists != null && !exists.m_destroyed; }

		// ---- Destroy ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			EngineLoop.ScheduleDestroy(obj, Time.time + Math.Max(0f, t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if ((object)go != null) go.DestroyTree();
			else if ((object)c != null)
			{
				if (c is Transform) Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
				else if ((object)c.m_gameObject != null) c.m_gameObject.RemoveComponentNow(c);
				else c.m_destroyed = true;
			}
			else obj.m_destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).m_gameObject;
			if ((object)go == null || go.m_destroyed) return;
			go.m_transform.root.m_gameObject.m_dontDestroy = true;
		}

		// ---- Queries ----

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			List<Object> all = FindScene(type, 1);
			return all.Count > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindScene(typeof(T), int.MaxValue).ConvertAll(o => (T)o).ToArray(); }

		// Objects of the loaded scenes on active GameObjects (disabled components included, as Unity does).
		static List<Object> FindScene(Type type, int max)
		{
			var result = new List<Object>();
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { result.Add(go); if (result.Count >= max) break; continue; }
				foreach (Component c in go.m_components)
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c)) { result.Add(c); if (result.Count >= max) return result; }
				}
			}
			return result;
		}

		// Live scene objects (not destroyed, not prefab templates); without includeInactive only active ones and enabled Behaviours.
		internal static List<T> FindAllLive<T>(bool includeInactive) where T : Object
		{
			var result = new List<T>();
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (go.m_destroyed || go.IsTemplate) continue;
				if (!includeInactive && !go.activeInHierarchy) continue;
				T asT = go as T;
				if ((object)asT != null) { result.Add(asT); continue; }
				foreach (Component c in go.m_components)
				{
					T t = c as T;
					if ((object)t == null || c.m_destroyed) continue;
					if (!includeInactive && c is Behaviour && !((Behaviour)c).m_enabled) continue;
					result.Add(t);
				}
			}
			return result;
		}

		// Every live object of that type, assets and inactive ones included (Resources.FindObjectsOfTypeAll).
		internal static List<Object> AllObjects(Type type)
		{
			var result = new List<Object>();
			s_allObjects.RemoveAll(w => { Object o; return !w.TryGetTarget(out o) || o.m_destroyed; });
			foreach (var w in s_allObjects)
			{
				Object o;
				if (w.TryGetTarget(out o) && type.IsInstanceOfType(o)) result.Add(o);
			}
			return result;
		}
	}
}
