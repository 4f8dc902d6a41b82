/*
 * Fills one configuration member from one node member. This default initializer copies the value
 * by name and takes a single source node; subclasses change how the value is taken over.
 */
using System.Reflection;

namespace Configuration
{
	public class PropertyInitializer
	{
		public virtual bool AllowProcessingFromMultipleSourceObjects => false;

		public virtual void ProcessProperty(IConfigurationNode sourceObject, MemberInfo sourceMember, object targetObject, MemberInfo targetMember)
		{
			ReflectionHelpers.SetMemberValue(targetMember, targetObject, ReflectionHelpers.GetMemberValue(sourceMember, sourceObject));
		}
	}
}
