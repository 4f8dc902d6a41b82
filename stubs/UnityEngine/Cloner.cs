/*
 * Stand-in engine internals behind Object.Instantiate: a deep copy of a GameObject tree with its
 * components' serialized fields, where references into the copied tree point at the copies. The
 * copies get Awake and OnEnable once the whole tree is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)original).gameObject;
				Dictionary<object, object> map = new Dictionary<object, object>();
				GameObject copy;
				EngineLoop.suspendLifecycle++;
				try
				{
					copy = CopyTree(source, parent, map);
					foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToList())
						CopyFields(pair.Key, pair.Value, map);
				}
				finally
				{
					EngineLoop.suspendLifecycle--;
				}
				copy.name = source.name + "(Clone)";
				Lifecycle.Activate(copy);
				return (Object)map[original];
			}
			// Objects that are neither game objects nor components get a shallow copy here, so a
			// list or array they hold is shared with the original; the engine instead gives the
			// clone its own copy of the serialized data.
			Object clone = (Object)memberwiseClone.Invoke(original, null);
			clone.name = original.name + "(Clone)";
			return clone;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			map[source] = copy;
			if (source.transform.GetType() != typeof(Transform))
				copy.ReplaceTransform((Transform)Activator.CreateInstance(source.transform.GetType(), true));
			map[source.transform] = copy.transform;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				Component copied = copy.AddComponent(component.GetType());
				if (component is Behaviour behaviour)
					((Behaviour)copied).enabled = behaviour.enabled;
				map[component] = copied;
			}
			if (parent != null)
				copy.transform.SetParent(parent, false);
			foreach (Transform child in source.transform.children.ToList())
				CopyTree(child.gameObject, copy.transform, map);
			copy.SetActive(source.activeSelf);
			return copy;
		}

		private static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo field in JsonUtility.SerializedFields(source.GetType()))
				field.SetValue(target, CopyValue(field.GetValue(source), map));
			if (target is ISerializationCallbackReceiver receiver)
				receiver.OnAfterDeserialize();
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object obj:
					return map.TryGetValue(obj, out object mapped) ? mapped : obj;
				case string _:
					return value;
				case Array array:
					Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
						arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
					return arrayCopy;
				case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList listCopy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
						listCopy.Add(CopyValue(item, map));
					return listCopy;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum)
				return value;
			object copy = JsonUtility.CreateInstance(type);
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
