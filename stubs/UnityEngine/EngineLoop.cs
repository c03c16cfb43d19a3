// Stand-in for the Unity player loop (Unity engine): real frames of 1/30 s (Start, FixedUpdate, 2D physics, mouse picking, Update, coroutines, Invoke, LateUpdate, Destroy), scene loading from host-registered set-ups, prefab templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		sealed class Scene { public int index; public string name; public Action build; }
		sealed class LoadRequest { public Scene scene; public List<AsyncOperation> ops = new List<AsyncOperation>(); }
		sealed class Invocation { public MonoBehaviour owner; public string method; public float due; public float rate; public bool cancelled; }
		sealed class PendingDestroy { public Object target; public float due; }

		static readonly List<Scene> s_scenes = new List<Scene>();
		static LoadRequest s_pendingLoad;
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<Invocation> s_invokes = new List<Invocation>();
		static List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		static Collider2D s_mouseTarget;

		public static Func<string, Action> SceneResolver;
		public static event Action<int, string> SceneLoaded;

		public static int frameCount { get { return Time.frameCount; } }

		static float s_fixedSteps;

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			s_scenes.RemoveAll(s => s.index == buildIndex || s.name == name);
			s_scenes.Add(new Scene { index = buildIndex, name = name, build = build });
		}

		public static void LoadFirstScene()
		{
			Application.LoadLevel(0);
			ProcessLoad();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.FrameLength - 0.001);
			for (int i = 0; i < frames; i++) Step();
		}

		// Makes root a prefab template: kept out of the scene (no messages, queries, picking or scene unloads); Instantiate gives live copies.
		public static GameObject MakePrefab(GameObject root)
		{
			Transform t = root.transform;
			if ((object)t.parent != null) t.parent = null;
			root.m_isTemplate = true;
			Lifecycle.RefreshTree(root);
			return root;
		}

		public static void Step()
		{
			ProcessLoad();
			RunStarts();
			// FixedUpdate follows scaled time: one call for each fixed step that scaled time has covered
			s_fixedSteps += Time.timeScale;
			// With timeScale 0.5, FixedUpdate runs on every other frame. With timeScale 2, it runs
			// twice a frame. Unity instead measures elapsed time against fixedDeltaTime, so one of
			// its frames can hold several fixed steps or none.
			for (; s_fixedSteps >= 1f; s_fixedSteps -= 1f) SendToAll("FixedUpdate");
			// 2D physics advances once per frame by fixedDeltaTime, whatever count of FixedUpdate
			// calls ran above and even at timeScale 0. Unity simulates once after each
			// FixedUpdate.
			Physics2D.Simulate(Time.fixedDeltaTime);
			MousePicking();
			SendToAll("Update");
			RunCoroutines();
			RunInvokes();
			SendToAll("LateUpdate");
			RunDestroys();
			Time.Advance();
			Input.EndFrame();
		}

		public static void Reset()
		{
			s_fixedSteps = 0f;
			s_pendingLoad = null;
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_mouseTarget = null;
			Lifecycle.s_deferDepth = 0;
			for (int pass = 0; pass < 4 && GameObject.s_all.Count > 0; pass++)
			{
				foreach (GameObject go in GameObject.s_all.ToArray())
					if (!go.m_destroyed && (object)go.m_transform.m_parent == null) go.DestroyTree();
			}
			foreach (GameObject go in GameObject.s_all) go.m_destroyed = true;
			GameObject.s_all.Clear();
			s_pendingLoad = null;
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			Input.ResetAll();
			Time.ResetClock();
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
		}

		// ---- Scenes ----

		internal static void RequestLoad(int index, string name, AsyncOperation op)
		{
			Scene scene = name == null ? s_scenes.Find(s => s.index == index) : s_scenes.Find(s => s.name == name);
			if (scene == null && name != null && SceneResolver != null)
			{
				Action build = SceneResolver(name);
				if (build != null)
				{
					int next = 0;
					foreach (Scene s in s_scenes) next = Math.Max(next, s.index + 1);
					scene = new Scene { index = next, name = name, build = build };
					s_scenes.Add(scene);
				}
			}
			if (scene == null)
			{
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			var request = new LoadRequest { scene = scene };
			if (s_pendingLoad != null) request.ops.AddRange(s_pendingLoad.ops);
			if (op != null) request.ops.Add(op);
			s_pendingLoad = request;
		}

		static void ProcessLoad()
		{
			LoadRequest request = s_pendingLoad;
			if (request == null) return;
			s_pendingLoad = null;
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (go.m_destroyed || (object)go.m_transform.m_parent != null || go.m_dontDestroy || go.m_isTemplate) continue;
				go.DestroyTree();
			}
			s_mouseTarget = null;
			Application.loadedLevel = request.scene.index;
			Application.loadedLevelName = request.scene.name;
			Time.levelLoadTime = Time.time;
			Lifecycle.s_deferDepth++;
			try { if (request.scene.build != null) request.scene.build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Lifecycle.s_deferDepth--; }
			if (Lifecycle.s_deferDepth == 0) Lifecycle.RefreshAll();
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_destroyed) continue;
					MethodInfo m = Messages.Find(mb.GetType(), "OnLevelWasLoaded", true);
					if (m != null && (m.GetParameters().Length == 0 || m.GetParameters()[0].ParameterType == typeof(int)))
						Messages.Invoke(mb, m, request.scene.index);
				}
			}
			foreach (AsyncOperation op in request.ops) op.Complete();
			Action<int, string> loaded = SceneLoaded;
			if (loaded != null) loaded(request.scene.index, request.scene.name);
		}

		// ---- Per-frame messages ----

		static List<MonoBehaviour> ActiveScripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 16; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in ActiveScripts())
				{
					if (mb.m_started || !mb.m_enabledState || mb.m_destroyed) continue;
					mb.m_started = true;
					any = true;
					MethodInfo m = Messages.Find(mb.GetType(), "Start", false);
					if (m == null) continue;
					IEnumerator routine = Messages.Invoke(mb, m, null) as IEnumerator;
					if (routine != null && mb.m_gameObject.activeInHierarchy) StartRoutine(mb, routine, "Start");
				}
				if (!any) break;
			}
		}

		static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in ActiveScripts())
			{
				if (!mb.m_started || !mb.m_enabledState || mb.m_destroyed) continue;
				MethodInfo m = Messages.Find(mb.GetType(), message, false);
				if (m != null) Messages.Invoke(mb, m, null);
			}
		}

		// ---- Mouse picking ----

		static void MousePicking()
		{
			Vector3 mouse = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				s_mouseTarget = PickCollider(mouse);
				if (s_mouseTarget) s_mouseTarget.gameObject.SendMessageToScripts("OnMouseDown", null);
			}
			else if (Input.GetMouseButton(0) && s_mouseTarget)
			{
				s_mouseTarget.gameObject.SendMessageToScripts("OnMouseDrag", null);
			}
			if (Input.GetMouseButtonUp(0) && (object)s_mouseTarget != null)
			{
				Collider2D target = s_mouseTarget;
				s_mouseTarget = null;
				if (!target) return;
				target.gameObject.SendMessageToScripts("OnMouseUp", null);
				if (target && PickCollider(mouse) == target) target.gameObject.SendMessageToScripts("OnMouseUpAsButton", null);
			}
		}

		// The front collider under a screen point: cameras by depth, front first; the nearest hit along the camera's ray.
		internal static Collider2D PickCollider(Vector3 screenPoint)
		{
			Camera[] cameras = Camera.allCameras;
			Array.Reverse(cameras);
			var planes = new List<float>();
			// Only 2D colliders take part, and each is tested on the plane at its own z. Unity's
			// mouse events also reach 3D colliders.
			foreach (Collider2D c in Object.FindAllLive<Collider2D>(false))
			{
				float z = c.transform.position.z;
				if (!planes.Contains(z)) planes.Add(z);
			}
			foreach (Camera cam in cameras)
			{
				Ray ray = cam.ScreenPointToRay(screenPoint);
				Collider2D best = null;
				float bestDistance = float.MaxValue;
				foreach (float z in planes)
				{
					if (Math.Abs(ray.direction.z) < 1E-06f) continue;
					float distance = (z - ray.origin.z) / ray.direction.z;
					if (distance < 0f) continue;
					Vector3 point = ray.GetPoint(distance);
					foreach (Collider2D c in Physics2D.OverlapPointAll(point))
					{
						if (c.transform.position.z != z || (cam.cullingMask & (1 << c.gameObject.layer)) == 0) continue;
						if (distance < bestDistance) { best = c; bestDistance = distance; }
					}
				}
				if ((object)best != null) return best;
			}
			return null;
		}

		// ---- Coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			co.stack.Add(routine);
			Advance(co);
			if (!co.done) s_coroutines.Add(co);
			return co;
		}

		internal static void StopRoutines(MonoBehaviour owner, bool alsoInvokes)
		{
			foreach (Coroutine co in s_coroutines)
				if ((object)co.owner == owner) co.done = true;
			if (alsoInvokes) CancelInvoke(owner, null);
		}

		// Runs the routine (and routines it yields) up to its next wait.
		static void Advance(Coroutine co)
		{
			co.waitFor = null;
			co.lastFrame = Time.frameCount;
			while (co.stack.Count > 0 && !co.done)
			{
				IEnumerator top = co.stack[co.stack.Count - 1];
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.RemoveAt(co.stack.Count - 1); continue; }
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.stack.Add(nested); continue; }
				co.waitFor = y;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null) co.waitUntil = Time.time + wait.m_Seconds;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			object y = co.waitFor;
			if (y == null) return true;
			if (y is WaitForSeconds) return Time.time >= co.waitUntil;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			PropertyInfo isDone = y.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
			if (isDone != null && isDone.PropertyType == typeof(bool)) return (bool)isDone.GetValue(y);
			// Any other yielded value resumes in the next frame's coroutine pass. Unity resumes
			// WaitForEndOfFrame at the end of the frame and WaitForFixedUpdate after the fixed
			// step.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner || !co.owner.m_gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.lastFrame == Time.frameCount || !Ready(co)) continue;
				Advance(co);
			}
			s_coroutines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
		{
			s_invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + Math.Max(0f, time), rate = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (Invocation inv in s_invokes)
				if ((object)inv.owner == owner && (method == null || inv.method == method)) inv.cancelled = true;
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (inv.cancelled) continue;
				if (!inv.owner) { inv.cancelled = true; continue; }
				if (Time.time < inv.due) continue;
				if (inv.rate > 0f) inv.due += inv.rate; else inv.cancelled = true;
				MethodInfo m = Messages.Find(inv.owner.GetType(), inv.method, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else Messages.Invoke(inv.owner, m, null);
			}
			s_invokes.RemoveAll(inv => inv.cancelled);
		}

		// ---- Destroy ----

		internal static void ScheduleDestroy(Object target, float due)
		{
			s_destroys.Add(new PendingDestroy { target = target, due = due });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in s_destroys.ToArray())
			{
				if (d.due > Time.time) continue;
				s_destroys.Remove(d);
				if (d.target) Object.DestroyNow(d.target);
			}
		}
	}
}
