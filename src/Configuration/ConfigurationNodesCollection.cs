/*
 * An asset listing every configuration node asset of the game; the configuration subsystem looks
 * nodes up in it by type, a subclass's nodes counting as nodes of their base type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Configuration
{
	public class ConfigurationNodesCollection : ScriptableObject
	{
		[SerializeField]
		private List<ScriptableObjectConfigurationNode> nodes = new List<ScriptableObjectConfigurationNode>();

		public List<IConfigurationNode> GetNodes(Type nodeType)
		{
			return nodes.Where(node => node != null && nodeType != null && nodeType.IsInstanceOfType(node)).Cast<IConfigurationNode>().ToList();
		}

		public List<T> GetNodes<T>() where T : IConfigurationNode
		{
			return nodes.OfType<T>().ToList();
		}
	}
}
