/*
 * Marks a configuration member that is filled from the configuration nodes: by default from the
 * node member of the same name, on nodes of the class's default source type, through the by-name
 * copy of PropertyInitializer.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class PropertyInitializeAttribute : Attribute
	{
		public string CustomPropertyName { get; set; }
		public Type InitializerType { get; set; } = typeof(PropertyInitializer);
		public Type SourceObjectType { get; set; }
	}
}
