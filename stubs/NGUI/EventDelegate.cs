// Stand-in for EventDelegate (NGUI): a callback, given as a delegate or as a target script and method name, that can be executed; list helpers as NGUI's.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] Callback mCachedCallback;

	public bool oneShot = false;

	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public bool isValid { get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

	public void Set(Callback call)
	{
		mCachedCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mCachedCallback = null;
	}

	public bool Execute()
	{
		if (mCachedCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			for (Type t = mTarget.GetType(); t != null && mCachedCallback == null; t = t.BaseType)
			{
				// Only a method with no parameters and a void return is bound here; NGUI's
				// EventDelegate can also bind methods that take parameters.
				MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null && m.ReturnType == typeof(void)) mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
			}
		}
		if (mCachedCallback == null) return false;
		mCachedCallback();
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		Callback call = obj as Callback;
		if (call != null) return Equals(new EventDelegate(call));
		EventDelegate del = obj as EventDelegate;
		if (del == null) return false;
		if (mCachedCallback != null && del.mCachedCallback != null) return mCachedCallback.Equals(del.mCachedCallback);
		return ReferenceEquals(mTarget, del.mTarget) && string.Equals(mMethodName, del.mMethodName);
	}

	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

	public override string ToString() { return mTarget != null ? mTarget.GetType().Name + "." + mMethodName : mMethodName; }

	// Runs every delegate in the list; one may remove itself or others while the list runs.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); }
				catch (Exception ex) { Debug.LogException(ex); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate existing in list) if (existing != null && existing.Equals(callback)) return existing;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null) return;
		foreach (EventDelegate existing in list) if (existing != null && existing.Equals(ev)) return;
		EventDelegate copy = new EventDelegate(ev.mTarget, ev.mMethodName);
		copy.mCachedCallback = ev.mCachedCallback;
		copy.oneShot = oneShot;
		list.Add(copy);
	}
}
