/*
 * Marks a member of a ConfigurationsSubsystemBase subclass as a configuration that Initialize fills
 * and sets up.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class ConfigurationAttribute : Attribute
	{
	}
}
