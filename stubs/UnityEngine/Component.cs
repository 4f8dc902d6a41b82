/*
 * Stand-in for the engine's Component, Behaviour and MonoBehaviour: access to the owning object and
 * its components, the enabled flag, coroutines and Invoke. The lifecycle messages are sent by
 * Lifecycle and EngineLoop.
 */
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject attachedGameObject;

		public GameObject gameObject => attachedGameObject;
		public Transform transform => attachedGameObject?.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public override string name { get => attachedGameObject?.name ?? base.name; set { if (attachedGameObject != null) attachedGameObject.name = value; else base.name = value; } }

		public bool CompareTag(string otherTag) => gameObject.tag == otherTag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

		internal override void DestroyNow()
		{
			// Destroying a Transform here takes down its whole object; the engine refuses to
			// destroy a Transform and reports an error instead.
			if (this is Transform)
				attachedGameObject.DestroyNow();
			else
				DestroyComponent();
		}

		internal virtual void DestroyComponent()
		{
			if (isDestroyed)
				return;
			isDestroyed = true;
			attachedGameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		private bool enabledValue = true;

		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (this is MonoBehaviour behaviour && gameObject != null && gameObject.activeInHierarchy)
				{
					if (value)
						Lifecycle.Activate(behaviour);
					else
						Lifecycle.Disable(behaviour);
				}
			}
		}

		public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine) => routine?.Stop();

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in EngineLoop.coroutines.Where(c => c.owner == this && c.routine == routine).ToList())
				c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineLoop.coroutines.Where(c => c.owner == this).ToList())
				c.Stop();
		}

		/// <summary>
		/// Invoke runs as a coroutine here, so StopAllCoroutines also cancels a pending call; in
		/// the engine Invoke is separate from coroutines and only CancelInvoke stops it.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			StartCoroutine(InvokeAfter(methodName, time));
		}

		private IEnumerator InvokeAfter(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Lifecycle.Send(this, methodName);
		}

		internal override void DestroyComponent()
		{
			if (isDestroyed)
				return;
			if (onEnableCalled)
				Lifecycle.Disable(this);
			if (awoken)
				Lifecycle.Send(this, "OnDestroy");
			base.DestroyComponent();
		}

		public static void print(object message) => Debug.Log(message);
	}
}
