/*
 * Builds and fills the configuration objects that a subclass declares as members. The constructor
 * creates members marked for instance creation. Initialize then visits every member marked as a
 * configuration: it copies values into it from matching nodes through a PropertyInitializer, runs
 * its after-fill and custom setup methods, and starts its async setup methods. Each async method
 * removes one pending entry when it calls back. A coroutine waits until no entries remain, then
 * sets Initialized and calls the callback given to Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Configuration
{
	/// <summary>
	/// Meant to be subclassed: every reflection lookup below uses GetType(), so it finds the
	/// members of the runtime subclass.
	/// </summary>
	public class ConfigurationsSubsystemBase : Initialization.IInitializable
	{
		/// <summary>
		/// Becomes true only after every async setup step has reported back; Deinitialize sets it
		/// false again.
		/// </summary>
		public bool Initialized { get; private set; }

		/// <summary>
		/// Holds the nodes only during the synchronous pass of Initialize, which sets it to null at
		/// its end.
		/// </summary>
		private ConfigurationNodesCollection CurrentNodesCollection { get; set; } = null;
		/// <summary>
		/// A configuration is added once per async method it has, so one with two such methods
		/// needs both callbacks before it leaves the list; List.Remove takes out one occurrence per
		/// call.
		/// </summary>
		private List<object> AsyncInitializingConfigurations { get; set; } = new List<object>();
		private Action InitializedCallbackToInvoke { get; set; } = null;

		/// <summary>
		/// Members are created here, before Initialize runs, because Initialize logs an error for
		/// any configuration member that is still null.
		/// </summary>
		public ConfigurationsSubsystemBase(ConfigurationNodesCollection configurationNodesCollection)
		{
			CurrentNodesCollection = configurationNodesCollection;

			// Create property instances here
			CreatePropertiesInstances();
		}

		/// <summary>
		/// Every configuration is filled and set up synchronously, in the order the reflection
		/// helper returns the members; then the waiting coroutine starts, and then the collection
		/// is dropped.
		/// </summary>
		public virtual void Initialize(Action initialized)
		{
			InitializedCallbackToInvoke = initialized;

			foreach (KeyValuePair<MemberInfo, ConfigurationAttribute> pair in ReflectionHelpers.GetAllMembersWithAttribute<ConfigurationAttribute>(GetType()))
			{
				object configurationInstance = ReflectionHelpers.GetMemberValue(pair.Key, this);
				
				if (configurationInstance == null)
				{
					LogConfigurationNotCreatedBeforeInitialize(pair.Key);
				}
				else
				{
					ProcessSingleConfiguration(configurationInstance);
				}
			}
			
			// Started even when nothing is pending, so setting Initialized and invoking the
			// callback always go through the same routine.
			Game.Coroutines.StartCoroutine(InvokeInitializeAfterAsyncCompleteRoutine());

			// Async methods have already received the collection as an argument, so they do not
			// need this field after this point.
			CurrentNodesCollection = null;
		}

		/// <summary>
		/// Only clears the flag; the configuration instances keep their filled data.
		/// </summary>
		public void Deinitialize()
		{
			Initialized = false;
		}

		/// <summary>
		/// When the attribute names no custom type, the member's declared type is created with its
		/// parameterless constructor and assigned on this instance, for properties and fields
		/// alike.
		/// </summary>
		private void CreatePropertiesInstances()
		{
			foreach (KeyValuePair<MemberInfo, CreateInstanceAttribute> pair in ReflectionHelpers.GetAllMembersWithAttribute<CreateInstanceAttribute>(GetType()))
			{
				Type instanceType = pair.Value.CustomInstanceType;

				if (pair.Key is PropertyInfo propertyInfo)
				{
					instanceType = instanceType ?? propertyInfo.PropertyType;
					propertyInfo.SetValue(this, Activator.CreateInstance(instanceType));
				}
				else if (pair.Key is FieldInfo fieldInfo)
				{
					instanceType = instanceType ?? fieldInfo.FieldType;
					fieldInfo.SetValue(this, Activator.CreateInstance(instanceType));
				}
			}
		}

		/// <summary>
		/// Values are copied first, so the after-fill, custom and async methods all see the filled
		/// members.
		/// </summary>
		private void ProcessSingleConfiguration(object configuration)
		{
			ProcessConfigPropertiesInitialize(configuration);
			ProcessConfigInitializeMethods(configuration);
			ProcessConfigInitializeAsyncMethods(configuration);
		}

		private void ProcessConfigPropertiesInitialize(object configuration)
		{
			// A type-level attribute names the node type to read for every member that names none
			// of its own; it is null when the class has no such attribute.
			PropertyInitializeDefaultTypeAttribute attributeWithDefaultSourceType = ReflectionHelpers.GetTypeAttribute<PropertyInitializeDefaultTypeAttribute>(configuration.GetType());

			foreach (KeyValuePair<MemberInfo, PropertyInitializeAttribute> pair in ReflectionHelpers.GetAllMembersWithAttribute<PropertyInitializeAttribute>(configuration.GetType()))
			{
				InitializeSingleMember(configuration, pair.Key, pair.Value, attributeWithDefaultSourceType?.SourceObjectType);
			}
		}

		private void InitializeSingleMember(object configuration, MemberInfo member, PropertyInitializeAttribute initializeAttribute, Type defaultSourceType)
		{
			// With no custom name, the member's own name is looked up on the node; for example,
			// the MinigameSettings property reads the node's MinigameSettings.
			string propertyNameInSourceObject = string.IsNullOrEmpty(initializeAttribute.CustomPropertyName) ? member.Name : initializeAttribute.CustomPropertyName;
			// The 'as' cast yields null when the named type is not a PropertyInitializer; that
			// case is logged and the member is skipped.
			PropertyInitializer propertyInitializer = Activator.CreateInstance(initializeAttribute.InitializerType) as PropertyInitializer;

			if (propertyInitializer == null)
			{
				LogFailedToCreatePropertyInitializer(initializeAttribute.InitializerType);
				return;
			}

			// SourceObjectType is more important than DefaultSourceType
			Type sourceObjectType = initializeAttribute.SourceObjectType ?? defaultSourceType;
			// Every node of that type in the collection is a candidate; if none is found, the
			// member is left unset.
			List<IConfigurationNode> sourceObjects = CurrentNodesCollection.GetNodes(sourceObjectType);
			
			if (sourceObjects.Count == 0)
			{
				LogFailedToFindPropertyInitializeSourceObjects(member, sourceObjectType);
			}
			else
			{
				// Example: three matching nodes and an initializer that does not accept several of
				// them; an error is logged and only the first node is used.
				if (!propertyInitializer.AllowProcessingFromMultipleSourceObjects && sourceObjects.Count > 1)
				{
					LogPropertyInitializerNotAbleToProcessMultipleSourceObjects(member, initializeAttribute.InitializerType);

					// Use first object for initialization
					sourceObjects = sourceObjects.GetRange(0, 1);
				}

				foreach (IConfigurationNode sourceObject in sourceObjects)
				{
					// The name is resolved on each node's runtime type, so a subclass of the
					// source node type can supply the member.
					MemberInfo memberForPropertyName = ReflectionHelpers.GetMemberByName(propertyNameInSourceObject, sourceObject.GetType());

					if (memberForPropertyName == null)
					{
						LogFailedToFindPropertyInSourceObject(propertyNameInSourceObject, sourceObject.GetType());

					}
					else
					{
						propertyInitializer.ProcessProperty(sourceObject, memberForPropertyName, configuration, member);
					}
				}
			}
		}

		private void ProcessConfigInitializeMethods(object configuration)
		{
			// These methods take no arguments; a failure is logged and the remaining methods still
			// run.
			foreach (KeyValuePair<MethodInfo, AfterPropertyAutoInitializeAttribute> pair in ReflectionHelpers.GetAllMethodsWithAttribute<AfterPropertyAutoInitializeAttribute>(configuration.GetType()))
			{
				try
				{
					pair.Key.Invoke(configuration, new object[] {});
				}
				catch (Exception e)
				{
					Debug.LogError($"Fatal error! Failed to call method defined by {typeof(AfterPropertyAutoInitializeAttribute).Name} attribute.");
					Debug.LogError($"{e.Message}\n{e.StackTrace}");
				}
			}

			// Custom methods receive the whole node collection, for setup that a copy by name
			// cannot express.
			foreach (KeyValuePair<MethodInfo, CustomInitializeAttribute> pair in ReflectionHelpers.GetAllMethodsWithAttribute<CustomInitializeAttribute>(configuration.GetType()))
			{
				try
				{
					pair.Key.Invoke(configuration, new object[] { CurrentNodesCollection });
				}
				catch (Exception e)
				{
					Debug.LogError($"Fatal error! Failed to call method defined by {typeof(CustomInitializeAttribute).Name} attribute.");
					Debug.LogError($"{e.Message}\n{e.StackTrace}");
				}
			}
		}

		private void ProcessConfigInitializeAsyncMethods(object configuration)
		{
			foreach (KeyValuePair<MethodInfo, CustomInitializeAsyncAttribute> pair in ReflectionHelpers.GetAllMethodsWithAttribute<CustomInitializeAsyncAttribute>(configuration.GetType()))
			{
				// The entry is added before the call, so a method that completes synchronously
				// finds its entry to remove.
				AsyncInitializingConfigurations.Add(configuration);

				try
				{
					Action completeCallback = () => 
					{
						AsyncInitializingConfigurations.Remove(configuration);
					};

					pair.Key.Invoke(configuration, new object[] { CurrentNodesCollection, completeCallback });
				}
				catch (Exception e)
				{
					// A method that throws is treated as finished: its entry is dropped here so
					// that the wait can still end.
					AsyncInitializingConfigurations.Remove(configuration);

					Debug.LogError($"Fatal error! Failed to call method defined by {typeof(CustomInitializeAsyncAttribute).Name} attribute.");
					Debug.LogError($"{e.Message}\n{e.StackTrace}");
				}
			}
		}

		private IEnumerator InvokeInitializeAfterAsyncCompleteRoutine()
		{
			// Checks once per frame.
			while (AsyncInitializingConfigurations.Count > 0)
			{
				yield return null;
			}

			Initialized = true;
			InitializedCallbackToInvoke?.Invoke();
		}

		private void LogConfigurationNotCreatedBeforeInitialize(MemberInfo configurationProperty)
		{
			Debug.LogError($"Fatal error! Property instance [{configurationProperty.Name}] in {GetType().Name} not set before initializing.");
		}

		private void LogFailedToCreatePropertyInitializer(Type propertyInitializerType)
		{
			Debug.LogError($"Fatal error! Specified property initializer of type {propertyInitializerType?.Name} doesn't derive from {typeof(PropertyInitializer).Name}!");
		}

		private void LogFailedToFindPropertyInitializeSourceObjects(MemberInfo memberToInitialize, Type sourceObjectType)
		{
			Debug.LogError($"Fatal error! Failed to find matching source type [{sourceObjectType?.Name}] for [{memberToInitialize?.Name}]");
		}

		private void LogPropertyInitializerNotAbleToProcessMultipleSourceObjects(MemberInfo member, Type propertyInitializer)
		{
			Debug.LogError($"Error! Found more than one source object for property {member?.Name} but initializer of type {propertyInitializer?.Name} doesn't support this situation! Using first encountered source object.");
		}

		private void LogFailedToFindPropertyInSourceObject(string sourceObjectPropertyName, Type sourceObjectType)
		{
			Debug.LogError($"Fatal error! Failed to find property [{sourceObjectPropertyName}] in type [{sourceObjectType?.Name}]");
		}
	}
}
