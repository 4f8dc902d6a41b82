/*
 * The pizza orders' data of PizzaOrdersConfigurationNode: the order templates, and the icons shown
 * for an open choice of a product category, by category name, and for a choice of any dough or sauce;
 * the templates offered up to a tier.
 */
using System.Collections.Generic;
using Configuration;

namespace Pizza.Configuration
{
	[PropertyInitializeDefaultType(typeof(PizzaOrdersConfigurationNode))]
	public class PizzaOrdersConfiguration
	{
		[PropertyInitialize]
		public List<PizzaOrderTemplate> OrderTemplates { get; private set; }

		[PropertyInitialize]
		public List<ProductCategoryNameIconPair> RandomProductCategoryNameIconPairs { get; private set; }

		[PropertyInitialize]
		public UnityEngine.Sprite UniversalDoughSprite { get; private set; }

		[PropertyInitialize]
		public UnityEngine.Sprite UniversalSauceSprite { get; private set; }

		public List<PizzaOrderTemplate> GetAllOrdersForTier(int tier)
		{
			return OrderTemplates.FindAll(template => template.Tier <= tier);
		}

		/// <summary>
		/// Null for an unknown order ID.
		/// </summary>
		public PizzaOrderTemplate GetTemplate(int orderID)
		{
			return OrderTemplates.Find(template => template.OrderID == orderID);
		}
	}
}
