// Stand-in for NGUI's EventDelegate: a target's method named by string, called by reflection with its parameters.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public class Parameter
	{
		public object value;
		public Parameter(object value) { this.value = value; }
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	MethodInfo mMethod;
	public bool oneShot;

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; Uncache(); } }
	public string methodName { get { return mMethodName; } set { mMethodName = value; Uncache(); } }
	public bool isValid { get { return mTarget != null && !string.IsNullOrEmpty(mMethodName); } }

	// One slot per parameter of the named method, as NGUI sizes them once target and method are known.
	public Parameter[] parameters
	{
		get
		{
			MethodInfo m = Method;
			int n = m != null ? m.GetParameters().Length : 0;
			if (mParameters == null || (m != null && mParameters.Length != n)) System.Array.Resize(ref mParameters, n);
			return mParameters;
		}
	}

	public void Clear() { mTarget = null; mMethodName = null; Uncache(); }

	void Uncache() { mMethod = null; mParameters = null; }

	MethodInfo Method
	{
		get
		{
			if (mMethod != null || !isValid) return mMethod;
			for (System.Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == mMethodName) { mMethod = m; break; }
			return mMethod;
		}
	}

	public bool Execute()
	{
		MethodInfo m = isValid ? Method : null;
		if (m == null) return false;
		ParameterInfo[] infos = m.GetParameters();
		Parameter[] ps = parameters;
		object[] args = new object[infos.Length];
		for (int i = 0; i < args.Length; i++)
		{
			if (i < ps.Length && ps[i] != null) args[i] = ps[i].value;
			else if (infos[i].ParameterType.IsValueType) args[i] = System.Activator.CreateInstance(infos[i].ParameterType);
		}
		m.Invoke(mTarget, args);
		return true;
	}

	// NGUI compares delegates by target and method name.
	public override bool Equals(object obj)
	{
		EventDelegate del = obj as EventDelegate;
		return del != null && mTarget == del.mTarget && mMethodName == del.mMethodName;
	}

	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

	// Runs the list in order as NGUI does: a delegate that changed the list stops or shifts the walk; one-shot ones leave after running; a failing one is logged.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); } catch (System.Exception ex) { Debug.LogError((ex.InnerException ?? ex).ToString()); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}
}
