/*
 * Marks a configuration method that receives the whole ConfigurationNodesCollection after the
 * members have been filled.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Method)]
	public class CustomInitializeAttribute : Attribute
	{
	}
}
