/*
 * A product and the colour that baking shows it in instead of its own.
 */
using System;
using UnityEngine;

namespace Configuration
{
	[Serializable]
	public class ProductGroupWithCustomColour
	{
		public int ProductGroupID;
		public Color CustomColour;
	}
}
