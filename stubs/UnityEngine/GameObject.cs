// Stand-in for UnityEngine.GameObject (Unity engine): real component registry, SetActive with hierarchy semantics, tags, layers, Find/FindWithTag, AddComponent with Awake/OnEnable and [RequireComponent].
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live GameObject in creation order (scene objects and prefab templates).
		internal static readonly List<GameObject> s_all = new List<GameObject>();

		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_isTemplate;
		internal bool m_dontDestroy;
		internal bool m_beingDestroyed;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			s_all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		/// <summary>
		/// Any int is stored, while Unity accepts only layers 0 to 31 and reports an error for
		/// others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted and null becomes Untagged. Unity rejects a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
				{
					GameObject g = t.m_gameObject;
					if (!g.m_activeSelf || g.m_isTemplate || g.m_beingDestroyed || g.m_destroyed) return false;
				}
				return true;
			}
		}

		// Active as far as the object's own hierarchy goes (a prefab template's inner state).
		internal bool activeInTree
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf) return false;
				return true;
			}
		}

		internal bool IsTemplate { get { return m_transform.root.m_gameObject.m_isTemplate; } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			Lifecycle.RefreshTree(this);
		}

		public bool CompareTag(string tag) { return m_tag == tag; }

		// ---- Components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_transform;
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (needed != null && !needed.IsAbstract && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			Serialization.InitDefaults(c);
			if (c is MonoBehaviour) Lifecycle.RefreshComponent((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

		public Component[] GetComponents(Type type)
		{
			var result = new List<Component>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) result.Add(c);
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var result = new List<Component>();
			CollectInChildren(this, type, includeInactive, result);
			return result.ToArray();
		}

		static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !go.activeInTree) return;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) result.Add(c);
			foreach (Transform child in go.m_transform.m_children.ToArray())
				CollectInChildren(child.m_gameObject, type, includeInactive, result);
		}

		static T[] Cast<T>(Component[] items)
		{
			var result = new T[items.Length];
			for (int i = 0; i < items.Length; i++) result[i] = (T)(object)items[i];
			return result;
		}

		// ---- Messages ----

		// Calls methodName (any visibility, most-derived) on every MonoBehaviour here, with arg if the method takes one parameter.
		internal void SendMessageToScripts(string methodName, object arg)
		{
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed) continue;
				MethodInfo m = Messages.Find(mb.GetType(), methodName, true);
				if (m != null) Messages.Invoke(mb, m, arg);
			}
		}

		// ---- Scene queries ----

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in s_all.ToArray())
			{
				if (!go.activeInHierarchy || go.m_name != path[path.Length - 1]) continue;
				Transform t = go.m_transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--)
				{
					t = t.m_parent;
					match = (object)t != null && t.m_gameObject.m_name == path[i];
				}
				if (match && (!rooted || (object)t.m_parent == null)) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that was never defined simply finds nothing here, while Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in s_all.ToArray())
				if (go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var result = new List<GameObject>();
			foreach (GameObject go in s_all.ToArray())
				if (go.m_tag == tag && go.activeInHierarchy) result.Add(go);
			return result.ToArray();
		}

		// ---- Destruction ----

		internal void DestroyTree()
		{
			if (m_destroyed || m_beingDestroyed) return;
			m_beingDestroyed = true;
			Lifecycle.RefreshTree(this);
			var all = new List<GameObject>();
			CollectTree(this, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && mb.m_awoken && !mb.m_destroyed) Lifecycle.Send(mb, "OnDestroy");
				}
			}
			if ((object)m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
			m_transform.m_parent = null;
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_components)
				{
					c.m_destroyed = true;
					if (c is MonoBehaviour) EngineLoop.StopRoutines((MonoBehaviour)c, true);
				}
				g.m_destroyed = true;
				s_all.Remove(g);
			}
		}

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_transform.m_children.ToArray()) CollectTree(child.m_gameObject, into);
		}

		internal void RemoveComponentNow(Component c)
		{
			if (c.m_destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				mb.m_removing = true;
				Lifecycle.RefreshComponent(mb);
				if (mb.m_awoken) Lifecycle.Send(mb, "OnDestroy");
				EngineLoop.StopRoutines(mb, true);
			}
			m_components.Remove(c);
			c.m_destroyed = true;
		}
	}
}
