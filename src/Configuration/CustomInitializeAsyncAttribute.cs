/*
 * Marks a configuration method that receives the ConfigurationNodesCollection and a callback to
 * call when its setup is done; the subsystem is initialized only after every such callback.
 */
using System;

namespace Configuration
{
	[AttributeUsage(AttributeTargets.Method)]
	public class CustomInitializeAsyncAttribute : Attribute
	{
	}
}
