/*
 * Stand-in for the engine's UnityEvent and UnityAction: events that hold listeners and invoke them.
 * A UnityEvent also invokes its persistent calls, written in a view as {"m_Target": {"$ref": ...},
 * "m_MethodName": ..., "m_StringArgument": ...}: the target's method of that name, given the string
 * when it takes one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class PersistentCall
	{
		public Object m_Target;
		public string m_MethodName;
		public string m_StringArgument;

		internal void Invoke()
		{
			if (m_Target == null)
				return;
			MethodInfo method = m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.First(m => m.Name == m_MethodName && m.GetParameters().Length <= 1);
			method.Invoke(m_Target, method.GetParameters().Length == 0 ? null : new object[] { m_StringArgument });
		}
	}

	[Serializable]
	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();
		[SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		public void RemoveAllListeners() => listeners.Clear();

		public void Invoke()
		{
			foreach (PersistentCall call in m_PersistentCalls)
				call.Invoke();
			foreach (UnityAction listener in listeners.ToArray())
				listener();
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
		public void RemoveAllListeners() => listeners.Clear();

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> listener in listeners.ToArray())
				listener(arg0);
		}
	}
}
