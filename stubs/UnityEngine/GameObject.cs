/*
 * Stand-in for the engine's GameObject: a named node with components, a transform, tag, layer and
 * active state. Objects built while asset data is read are assets: they stay out of the scene and
 * get no lifecycle calls until they are instantiated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		internal readonly bool isAsset;
		private bool activeSelfValue = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = EngineLoop.loadingAssets > 0;
			transform = new Transform();
			AttachComponent(transform);
			if (!isAsset)
				EngineLoop.SceneObjects.Add(this);
			foreach (Type type in components)
				AddComponent(type);
		}

		public bool activeSelf => activeSelfValue;

		public bool activeInHierarchy => !isDestroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public bool CompareTag(string otherTag) => tag == otherTag;

		public void SetActive(bool value)
		{
			if (value == activeSelfValue)
				return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			Lifecycle.ActiveChanged(this, wasActive);
		}

		internal void AttachComponent(Component component)
		{
			component.attachedGameObject = this;
			component.name = name;
			components.Add(component);
		}

		/// <summary>
		/// Puts a Transform subclass (a RectTransform) in the place of the transform, keeping its
		/// place in the hierarchy and its local values.
		/// </summary>
		internal void ReplaceTransform(Transform replacement)
		{
			components[components.IndexOf(transform)] = replacement;
			replacement.attachedGameObject = this;
			transform.TransferTo(replacement);
			transform = replacement;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			// Like the engine's serializer, a new behaviour's serialized lists and arrays start empty.
			foreach (System.Reflection.FieldInfo field in JsonUtility.SerializedFields(componentType))
			{
				if (field.GetValue(component) == null && (field.FieldType.IsArray || field.FieldType.IsGenericType))
					field.SetValue(component, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
			}
			AttachComponent(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
				Lifecycle.Activate(behaviour);
			return component;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.isDestroyed && type.IsInstanceOfType(c));

		public bool TryGetComponent<T>(out T component)
		{
			component = GetComponent<T>();
			return component != null;
		}

		public T[] GetComponents<T>() => components.Where(c => !c.isDestroyed).OfType<T>().ToArray();

		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in transform.SelfAndDescendants())
			{
				if (includeInactive || go.activeInHierarchy || (isAsset && go.activeSelf))
					found.AddRange(go.GetComponents<T>());
			}
			return found.ToArray();
		}

		/// <summary>
		/// This walks up through inactive objects as well; the engine's GetComponentInParent skips
		/// inactive objects unless asked to include them.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default;
		}

		public static GameObject Find(string name)
		{
			return EngineLoop.SceneObjects.FirstOrDefault(go => go.activeInHierarchy && (go.name == name || go.transform.GetPath() == name.TrimStart('/')));
		}

		public static GameObject FindWithTag(string tag) => EngineLoop.SceneObjects.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.SceneObjects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();

		internal override void DestroyNow()
		{
			if (isDestroyed)
				return;
			if (activeInHierarchy)
				Lifecycle.Deactivate(this);
			foreach (GameObject go in transform.SelfAndDescendants().Reverse().ToList())
			{
				foreach (Component component in go.components.ToList())
					component.DestroyComponent();
				go.isDestroyed = true;
				EngineLoop.SceneObjects.Remove(go);
			}
			transform.DetachFromParent();
		}
	}
}
