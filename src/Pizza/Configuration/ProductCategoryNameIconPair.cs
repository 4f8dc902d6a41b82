/*
 * The icon of a product category, by the category's name.
 */
using System;
using UnityEngine;

namespace Pizza.Configuration
{
	[Serializable]
	public class ProductCategoryNameIconPair
	{
		public string CategoryName;
		public Sprite CategoryIcon;
	}
}
