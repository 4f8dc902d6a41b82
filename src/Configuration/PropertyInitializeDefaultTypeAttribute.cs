/*
 * Names, for a configuration class, the node type that its members are filled from when they name
 * none of their own.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class PropertyInitializeDefaultTypeAttribute : Attribute
	{
		public Type SourceObjectType { get; }

		public PropertyInitializeDefaultTypeAttribute(Type sourceObjectType)
		{
			SourceObjectType = sourceObjectType;
		}
	}
}
