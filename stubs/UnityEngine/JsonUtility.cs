/*
 * Stand-in for the engine's JsonUtility, and the reader of the JSON assets: a ScriptableObject is
 * {"$type": "Full.TypeName", field: value, ...}; a prefab is {"name", "active", "tag", "layer",
 * "components": [{"$type", fields...}], "children": [...]}. A field refers to an object of the same
 * prefab as {"$ref": "Child/Path:TypeName"} and to another asset as {"$asset": "bundle/name"}.
 * Fields follow the engine's rules: public or [SerializeField], not static, readonly or
 * [NonSerialized]. A value written with "$type" is read into that subclass of the field's type.
 * As in the engine, a list, array or [Serializable] class field left null by the data is read as
 * empty (classes up to ten levels deep).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		private static readonly Dictionary<Type, List<FieldInfo>> fieldsCache = new Dictionary<Type, List<FieldInfo>>();
		private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		private static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			new Reader(null).Populate(objectToOverwrite, JsonDocument.Parse(json).RootElement);
		}

		internal static List<FieldInfo> SerializedFields(Type type)
		{
			if (fieldsCache.TryGetValue(type, out List<FieldInfo> fields))
				return fields;
			fields = new List<FieldInfo>();
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && !engineBases.Contains(t) && t.Assembly != typeof(object).Assembly; t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField))) || !IsSerializable(field.FieldType))
						continue;
					fields.Add(field);
				}
			}
			fieldsCache[type] = fields;
			return fields;
		}

		private static bool IsSerializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			// An array of any rank and a list both pass whenever their element type does, so a
			// list of lists, an array of arrays or a multidimensional array counts as serializable
			// here, while the engine's serializer skips all three.
			if (type.IsArray)
				return IsSerializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(type.GetGenericArguments()[0]);
			// An abstract class marked [Serializable] passes this check, so a field of that type
			// is kept here, while the engine does not serialize fields of abstract class type
			// unless they carry [SerializeReference].
			return type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly;
		}

		/// <summary>
		/// Like the engine, a class without a parameterless constructor is created without
		/// running any constructor.
		/// </summary>
		internal static object CreateInstance(Type type)
		{
			return type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		}

		internal static Type FindType(string name)
		{
			if (typeCache.TryGetValue(name, out Type found))
				return found;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				found = assembly.GetType(name);
				for (int i = name.LastIndexOf('.'); found == null && i > 0; i = name.LastIndexOf('.', i - 1))
				{
					string nested = name.Substring(0, i) + "+" + name.Substring(i + 1).Replace('.', '+');
					found = assembly.GetType(nested);
				}
				if (found != null)
					break;
			}
			if (found == null)
				throw new ArgumentException($"Unknown type {name} in asset data");
			typeCache[name] = found;
			return found;
		}

		internal static Object ReadAsset(JsonElement root, string name, Type requested)
		{
			EngineLoop.loadingAssets++;
			try
			{
				if (root.TryGetProperty("components", out _) || root.TryGetProperty("children", out _))
				{
					Reader reader = new Reader(null);
					GameObject prefab = reader.ReadPrefab(root, null);
					prefab.name = name;
					reader.Finish(prefab);
					return requested == typeof(GameObject) || requested == typeof(Object) ? prefab : prefab.GetComponent(requested);
				}
				Type type = FindType(root.GetProperty("$type").GetString());
				Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				new Reader(null).Populate(asset, root);
				return requested.IsInstanceOfType(asset) ? asset : null;
			}
			finally
			{
				EngineLoop.loadingAssets--;
			}
		}

		private sealed class Reader
		{
			private static readonly JsonElement emptyObject = JsonDocument.Parse("{}").RootElement;
			private static readonly JsonElement emptyArray = JsonDocument.Parse("[]").RootElement;
			private GameObject root;
			private int depth;
			private readonly List<(object target, JsonElement data)> pending = new List<(object, JsonElement)>();

			public Reader(GameObject root) { this.root = root; }

			public GameObject ReadPrefab(JsonElement data, Transform parent)
			{
				GameObject go = new GameObject(data.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject");
				if (data.TryGetProperty("tag", out JsonElement tag))
					go.tag = tag.GetString();
				if (data.TryGetProperty("layer", out JsonElement layer))
					go.layer = layer.GetInt32();
				if (parent != null)
					go.transform.SetParent(parent, false);
				if (data.TryGetProperty("components", out JsonElement components))
				{
					foreach (JsonElement componentData in components.EnumerateArray())
					{
						Type type = FindType(componentData.GetProperty("$type").GetString());
						if (typeof(Transform).IsAssignableFrom(type))
						{
							if (type != go.transform.GetType())
								go.ReplaceTransform((Transform)Activator.CreateInstance(type, true));
							pending.Add((go.transform, componentData));
						}
						else
						{
							pending.Add((go.AddComponent(type), componentData));
						}
					}
				}
				if (data.TryGetProperty("children", out JsonElement children))
				{
					foreach (JsonElement child in children.EnumerateArray())
						ReadPrefab(child, go.transform);
				}
				if (data.TryGetProperty("active", out JsonElement active) && !active.GetBoolean())
					go.SetActive(false);
				return go;
			}

			public void Finish(GameObject prefabRoot)
			{
				root = prefabRoot;
				foreach ((object target, JsonElement data) in pending)
					Populate(target, data);
			}

			public void Populate(object target, JsonElement data)
			{
				List<FieldInfo> fields = SerializedFields(target.GetType());
				foreach (JsonProperty property in data.EnumerateObject())
				{
					FieldInfo field = fields.FirstOrDefault(f => f.Name == property.Name);
					if (field != null)
						field.SetValue(target, ReadValue(property.Value, field.FieldType));
				}
				foreach (FieldInfo field in fields)
				{
					Type type = field.FieldType;
					bool collection = type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
					if (field.GetValue(target) == null && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && (collection || !type.IsAbstract && depth < 10))
						field.SetValue(target, ReadValue(collection ? emptyArray : emptyObject, type));
				}
				if (target is ISerializationCallbackReceiver receiver)
					receiver.OnAfterDeserialize();
			}

			private object ReadValue(JsonElement data, Type type)
			{
				if (data.ValueKind == JsonValueKind.Null)
					return type.IsValueType ? Activator.CreateInstance(type) : null;
				if (type == typeof(string))
					return data.ValueKind == JsonValueKind.String ? data.GetString() : data.ToString();
				if (type.IsEnum)
					return data.ValueKind == JsonValueKind.String ? Enum.Parse(type, data.GetString()) : Enum.ToObject(type, data.GetInt64());
				if (type == typeof(bool))
					return data.ValueKind == JsonValueKind.Number ? data.GetInt32() != 0 : data.GetBoolean();
				if (type.IsPrimitive)
					return Convert.ChangeType(data.GetDouble(), type);
				if (type == typeof(LayerMask) && data.ValueKind == JsonValueKind.Number)
					return (LayerMask)data.GetInt32();
				if (typeof(Object).IsAssignableFrom(type))
					return ReadReference(data, type);
				if (type.IsArray)
				{
					Type elementType = type.GetElementType();
					object[] items = data.EnumerateArray().Select(e => ReadValue(e, elementType)).ToArray();
					Array array = Array.CreateInstance(elementType, items.Length);
					for (int i = 0; i < items.Length; i++)
						array.SetValue(items[i], i);
					return array;
				}
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					IList list = (IList)Activator.CreateInstance(type);
					foreach (JsonElement item in data.EnumerateArray())
						list.Add(ReadValue(item, type.GetGenericArguments()[0]));
					return list;
				}
				if (data.ValueKind == JsonValueKind.Object && data.TryGetProperty("$type", out JsonElement concreteType))
					type = FindType(concreteType.GetString());
				object instance = CreateInstance(type);
				depth++;
				Populate(instance, data);
				depth--;
				return instance;
			}

			private Object ReadReference(JsonElement data, Type type)
			{
				if (data.TryGetProperty("$asset", out JsonElement asset))
					return AssetStore.LoadReference(asset.GetString(), type);
				if (!data.TryGetProperty("$ref", out JsonElement reference) || root == null)
					return null;
				string[] parts = reference.GetString().Split(':');
				Transform target = parts[0].Length == 0 || parts[0] == "." ? root.transform : root.transform.Find(parts[0]);
				if (target == null)
					return null;
				if (parts.Length > 1 && parts[1] != nameof(GameObject))
					return target.gameObject.components.FirstOrDefault(c => c.GetType().Name == parts[1] || c.GetType().FullName == parts[1]);
				if (type == typeof(GameObject) || type == typeof(Object))
					return target.gameObject;
				return target.gameObject.GetComponent(type);
			}
		}
	}
}
