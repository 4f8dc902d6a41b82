/*
 * Marks a collection member whose values are meant to be unique.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class RequireUniqueValuesAttribute : Attribute
	{
	}
}
