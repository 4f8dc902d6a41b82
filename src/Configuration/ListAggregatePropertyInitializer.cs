/*
 * Fills a list member from every matching node: each node's list is appended to the member's list,
 * which is created when it is still null.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Configuration
{
	public class ListAggregatePropertyInitializer : PropertyInitializer
	{
		public override bool AllowProcessingFromMultipleSourceObjects => true;

		public override void ProcessProperty(IConfigurationNode sourceObject, MemberInfo sourceMember, object targetObject, MemberInfo targetMember)
		{
			IList target = ReflectionHelpers.GetMemberValue(targetMember, targetObject) as IList;

			if (target == null)
			{
				target = (IList)Activator.CreateInstance(ReflectionHelpers.GetMemberType(targetMember));
				ReflectionHelpers.SetMemberValue(targetMember, targetObject, target);
			}

			if (ReflectionHelpers.GetMemberValue(sourceMember, sourceObject) is IEnumerable source)
			{
				foreach (object item in source)
				{
					target.Add(item);
				}
			}
		}
	}
}
