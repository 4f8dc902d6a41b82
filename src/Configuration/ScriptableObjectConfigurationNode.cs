/*
 * The base of the configuration nodes that are designer-made assets.
 */
using UnityEngine;

namespace Configuration
{
	public class ScriptableObjectConfigurationNode : ScriptableObject, IConfigurationNode
	{
	}
}
