/*
 * A designer-created asset holding the pizza order templates and the icons of open product choices.
 */
using System.Collections.Generic;
using Configuration;
using UnityEngine;

namespace Pizza.Configuration
{
	public class PizzaOrdersConfigurationNode : ScriptableObjectConfigurationNode
	{
		/// <summary>
		/// The lists are handed out as they are, not copied; these names match the properties of
		/// PizzaOrdersConfiguration.
		/// </summary>
		public List<PizzaOrderTemplate> OrderTemplates => orderTemplates;
		public List<ProductCategoryNameIconPair> RandomProductCategoryNameIconPairs => randomProductCategoryNameIconPairs;

		public Sprite UniversalDoughSprite => universalDoughSprite;

		public Sprite UniversalSauceSprite => universalSauceSprite;

		/// <summary>
		/// Neither sprite has an initializer, so each stays null until it is set on the asset,
		/// unlike the two lists below, which start empty.
		/// </summary>
		[SerializeField]
		private Sprite universalDoughSprite;

		[SerializeField]
		private Sprite universalSauceSprite;

		[SerializeField]
		private List<PizzaOrderTemplate> orderTemplates = new List<PizzaOrderTemplate>();

		[SerializeField]
		private List<ProductCategoryNameIconPair> randomProductCategoryNameIconPairs = new List<ProductCategoryNameIconPair>();
	}
}
