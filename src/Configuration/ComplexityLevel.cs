/*
 * A cake complexity hashtag, given from this many decoration interaction points on.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class ComplexityLevel
	{
		public string Name;
		public float MinInteractionPoints;
	}
}
