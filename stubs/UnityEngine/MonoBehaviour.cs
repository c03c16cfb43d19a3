// Stand-in for UnityEngine.MonoBehaviour (Unity engine): real coroutines (by IEnumerator or by name), Invoke/InvokeRepeating on scaled time; lifecycle messages are sent by EngineLoop.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_enabledState;
		internal bool m_started;
		internal bool m_removing;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if ((object)m_gameObject == null || !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, true);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if ((object)m_gameObject == null || !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			IEnumerator routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
			return EngineLoop.StartRoutine(this, routine, methodName);
		}

		public void StopAllCoroutines() { EngineLoop.StopRoutines(this, false); }
		/// <summary>
		/// Only the Coroutine overload exists in this stub; Unity can also stop a coroutine by its
		/// IEnumerator or by the method name it was started with.
		/// </summary>
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		/// <summary>
		/// Unity also offers a CancelInvoke with no argument, which cancels every pending Invoke of
		/// the script; this stub lacks it.
		/// </summary>
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
	}
}
