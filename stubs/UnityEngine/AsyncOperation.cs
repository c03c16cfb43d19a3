// Stand-in for UnityEngine.AsyncOperation, YieldInstruction, WaitForSeconds, Coroutine (Unity engine): real yield markers that MonoBehaviour coroutines wait on.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>
	/// Only isDone is offered; Unity's AsyncOperation also reports progress and has
	/// allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }

		internal void Complete() { isDone = true; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal System.Collections.Generic.List<IEnumerator> stack = new System.Collections.Generic.List<IEnumerator>();
		internal object waitFor;
		internal float waitUntil;
		internal int lastFrame;
		internal bool done;

		internal Coroutine() { }
	}
}
