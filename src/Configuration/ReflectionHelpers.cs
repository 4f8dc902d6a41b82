/*
 * Reflection lookups for the configuration subsystem: the properties and fields, public or not,
 * that carry an attribute, the methods that carry one, a member by name, and member values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Configuration
{
	public static class ReflectionHelpers
	{
		private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static Dictionary<MemberInfo, T> GetAllMembersWithAttribute<T>(Type type) where T : Attribute
		{
			Dictionary<MemberInfo, T> result = new Dictionary<MemberInfo, T>();

			foreach (MemberInfo member in type.GetProperties(InstanceMembers).Cast<MemberInfo>().Concat(type.GetFields(InstanceMembers)))
			{
				T attribute = member.GetCustomAttribute<T>(true);

				if (attribute != null)
				{
					result.Add(member, attribute);
				}
			}

			return result;
		}

		public static Dictionary<MethodInfo, T> GetAllMethodsWithAttribute<T>(Type type) where T : Attribute
		{
			Dictionary<MethodInfo, T> result = new Dictionary<MethodInfo, T>();

			foreach (MethodInfo method in type.GetMethods(InstanceMembers))
			{
				T attribute = method.GetCustomAttribute<T>(true);

				if (attribute != null)
				{
					result.Add(method, attribute);
				}
			}

			return result;
		}

		/// <summary>
		/// A property wins over a field of the same name; null when neither exists.
		/// </summary>
		public static MemberInfo GetMemberByName(string name, Type type)
		{
			return (MemberInfo)type.GetProperty(name, InstanceMembers) ?? type.GetField(name, InstanceMembers);
		}

		public static T GetTypeAttribute<T>(Type type) where T : Attribute
		{
			return type.GetCustomAttribute<T>(true);
		}

		public static object GetMemberValue(MemberInfo member, object instance)
		{
			switch (member)
			{
				case PropertyInfo property:
					return property.GetValue(instance);
				case FieldInfo field:
					return field.GetValue(instance);
				default:
					return null;
			}
		}

		public static void SetMemberValue(MemberInfo member, object instance, object value)
		{
			switch (member)
			{
				case PropertyInfo property:
					property.SetValue(instance, value);
					break;
				case FieldInfo field:
					field.SetValue(instance, value);
					break;
			}
		}

		public static Type GetMemberType(MemberInfo member)
		{
			return (member as PropertyInfo)?.PropertyType ?? (member as FieldInfo)?.FieldType;
		}
	}
}
