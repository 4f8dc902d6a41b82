/*
 * A hashtag of the game with its category.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class HashtagDefinition
	{
		public string Name;
		public string Category;
	}
}
