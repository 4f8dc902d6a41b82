/*
 * Marks a member of a ConfigurationsSubsystemBase subclass whose instance the subsystem's
 * constructor creates; with no custom type, the member's declared type is created.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class CreateInstanceAttribute : Attribute
	{
		public Type CustomInstanceType { get; set; }
	}
}
