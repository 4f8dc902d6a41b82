/*
 * Stand-in engine internals: sends the MonoBehaviour messages (found by name, whatever their access
 * modifier) when objects and behaviours are activated, enabled, disabled and destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string message)
		{
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, message)] = method;
			}
			return method;
		}

		internal static object Send(object target, string message)
		{
			MethodInfo method = Find(target.GetType(), message);
			return method == null ? null : Invoke(target, method, null);
		}

		/// <summary>
		/// Sends a message that takes one argument, such as OnTriggerEnter(Collider).
		/// </summary>
		internal static void Send(object target, string message, object argument)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				// Only a method with exactly one parameter that accepts the argument is called,
				// while the engine also calls collision messages such as OnCollisionEnter when
				// they are declared with no parameter, which this stub never calls.
				MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(argument));
				if (method != null)
				{
					Invoke(target, method, new[] { argument });
					return;
				}
			}
		}

		private static object Invoke(object target, MethodInfo method, object[] arguments)
		{
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Activate(MonoBehaviour behaviour)
		{
			if (EngineLoop.suspendLifecycle > 0 || behaviour.isDestroyed || behaviour.gameObject.isAsset)
				return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.onEnableCalled && !behaviour.isDestroyed && behaviour.gameObject.activeInHierarchy)
			{
				behaviour.onEnableCalled = true;
				Send(behaviour, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour behaviour)
		{
			if (!behaviour.onEnableCalled)
				return;
			behaviour.onEnableCalled = false;
			Send(behaviour, "OnDisable");
		}

		internal static void Activate(GameObject root)
		{
			foreach (GameObject go in root.transform.SelfAndDescendants().ToList())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
					Activate(behaviour);
			}
		}

		internal static void Deactivate(GameObject root)
		{
			foreach (GameObject go in root.transform.SelfAndDescendants().ToList())
			{
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
				{
					Disable(behaviour);
					foreach (Coroutine c in EngineLoop.coroutines.Where(c => c.owner == behaviour).ToList())
						c.Stop();
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool isActive = go.activeInHierarchy;
			if (isActive && !wasActive)
				Activate(go);
			else if (!isActive && wasActive)
				Deactivate(go);
		}
	}
}
