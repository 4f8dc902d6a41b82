/*
 * Marks a parameterless configuration method that runs once its members have been filled.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Method)]
	public class AfterPropertyAutoInitializeAttribute : Attribute
	{
	}
}
