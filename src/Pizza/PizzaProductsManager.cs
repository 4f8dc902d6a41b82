/*
 * Keeps the list of unlocked product ids and a second list of ids that were unlocked but are not
 * usable yet. The second list is cleared whenever a day starts, so most products unlocked during a
 * day become usable the next day. Unlocking an id also unlocks its connected products and any
 * sliced variants, and turns on their scene objects. The day-start hook is attached when the
 * manager starts with its pizza service. Both lists are written into this manager's save pack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WIUtils;

namespace Pizza {
	public class PizzaProductsManager : ProductsManager, ISaveable {
		/// <summary>
		/// This is null when the base singleton is not a PizzaProductsManager.
		/// </summary>
		public static new PizzaProductsManager Me => ProductsManager.Me as PizzaProductsManager;
		public bool SaveInDefaultSave => false;
		public int SavePriority => 0;

		/// <summary>
		/// The pack holds a reference to the live lists; it does not copy them.
		/// </summary>
		public ISavePack SaveYourself() => new PizzaProductsManagerSave().Set(this);

		/// <summary>
		/// The list order is the order of unlocking, and duplicates are kept out by the Contains
		/// checks in UnlockProduct.
		/// </summary>
		List<int> unlockedProducts = new();
		List<int> unlockedButNotUsableProducts = new();

		protected override void Init() {
			base.Init();
			Game.CurrentPizzaGameService.DayFlow.DayStarted += Me_DayStarted;
			Game.SaveLoadManager.RegisterToSave(this);
		}

		protected override void OnSingletonDestroy() {
			base.OnSingletonDestroy();
			Game.Services.GetService<PizzaService>().DayFlow.DayStarted -= Me_DayStarted;
			Game.SaveLoadManager.UnregisterFromSave(this);
		}

		void Me_DayStarted() {
			unlockedButNotUsableProducts.Clear();
		}

		public override List<int> GetAvailableProductsIDs() {
			return unlockedProducts;
		}

		/// <summary>
		/// Except also removes duplicates, and the result is a new list each call.
		/// </summary>
		public List<int> GetAvailableAndUsableProductsIDs() {
			return unlockedProducts.Except(unlockedButNotUsableProducts).ToList();
		}

		public override bool IsProductUnlocked(int id) {
			return unlockedProducts.Contains(id);
		}

		public bool IsProductUnlockedAndUsable(int id) {
			return GetAvailableAndUsableProductsIDs().Contains(id);
		}

		/// <summary>
		/// Products are unlocked through this class's UnlockProduct, so at reset they start as not
		/// usable until the next day starts or a full unlock clears the list.
		/// </summary>
		public override void ResetProducts() {
			FindProductsInScene();
			if (productsInScene == null) {
				return;
			}

			foreach (ProductGroup startingProduct in additionalStartingProducts) {
				UnlockProduct(startingProduct.id);
			}

			foreach (int id in Game.Configurations.Common.Products.UnlockedAtStartProductsIDs) {
				UnlockProduct(id);
			}

			foreach (Product product in productsInScene) {
				// Scene products are switched on only when their group id is unlocked; all others
				// are switched off.
				product.gameObject.SetActive(product != null && product.group != null && IsProductUnlocked(product.group.id));
			}
		}

		public override void UnlockAllProducts() {
			base.UnlockAllProducts();

			unlockedButNotUsableProducts.Clear();
		}

		/// <summary>
		/// Clearing after the base call makes every unlocked product usable at once.
		/// </summary>
		public override void UnlockProducts(List<int> listOfAvailableProducts, bool shouldNotify = false) {
			base.UnlockProducts(listOfAvailableProducts, shouldNotify);

			unlockedButNotUsableProducts.Clear();
		}

		/// <summary>
		/// This skips the clearing, so ids added to the not-usable list stay there until the next
		/// day starts.
		/// </summary>
		public void UnlockProductsButSetNotUsable(List<int> listOfAvailableProducts, bool shouldNotify = false) {
			base.UnlockProducts(listOfAvailableProducts, shouldNotify);
		}

		/// <summary>
		/// Only ids that were not already unlocked get marked not usable; ids already unlocked keep
		/// their status. For example, unlocking 7 when its connected id 8 is already unlocked adds
		/// only 7 to both lists, yet both are switched on in the scene.
		/// </summary>
		public override void UnlockProduct(int id, bool notify = false) {
			if (!unlockedProducts.Contains(id)) {
				unlockedProducts.Add(id);
				unlockedButNotUsableProducts.Add(id);
			}

			// allProducts collects every related id, new or not, so that all of their scene
			// objects are switched on.
			List<int> allProducts = new List<int>() {id};
			foreach (int connectedId in Game.Configurations.Common.Products.GetConnectedProducts(id)) {
				if (!unlockedProducts.Contains(connectedId)) {
					unlockedProducts.Add(connectedId);
					unlockedButNotUsableProducts.Add(connectedId);
				}

				allProducts.Add(connectedId);
			}

			if(Game.Configurations.Pizza.SlicedProducts.TryFindSlicedProductDefinition(id, out var slicedProductDefinition)) {
				foreach (var slicedData in slicedProductDefinition.SlicedProductData) {
					if(slicedData.IsNull()) {
						continue;
					}
					allProducts.Add(slicedData.ProductID);
					if (!unlockedProducts.Contains(slicedData.ProductID)) {
						unlockedProducts.Add(slicedData.ProductID);
						unlockedButNotUsableProducts.Add(slicedData.ProductID);
					}
				}
			}
			
			foreach (Product product in productsInScene) {
				if (!product.IsNull() && !product.group.IsNull() && allProducts.Contains(product.group.id)) {
					product.gameObject.SetActive(true);
				}
			}
		}

		[UnityEngine.ContextMenu("Clear unlocked products")]
		public void ClearUnlockedProducts() {
			unlockedProducts.Clear();
		}

		/// <summary>
		/// The loaded lists replace the fields themselves, so later changes affect the save pack's
		/// lists as well.
		/// </summary>
		void SetFromSave(List<int> unlockedProducts, List<int> unlockedButNotUsableProducts) {
			this.unlockedProducts = unlockedProducts;
			this.unlockedButNotUsableProducts = unlockedButNotUsableProducts;
		}

		public class PizzaProductsManagerSave : ISavePack {
			public List<int> unlockedProducts = new List<int>();
			public List<int> unlockedButNotUsableProducts = new List<int>();

			public void AfterLoad() {
				if (PizzaProductsManager.Me != null) {
					PizzaProductsManager.Me.SetFromSave(unlockedProducts, unlockedButNotUsableProducts);
				}
			}

			public void BeforeSave() {
			}

			/// <summary>
			/// This pack has no binary data; it returns false with an empty id and null data.
			/// </summary>
			public bool BinaryData(out int id, out byte[] data) {
				id = Int32.MinValue;
				data = null;
				return false;
			}

			public void DeserializeBinary(Dictionary<int, byte[]> data) {
			}

			public ISavePack Set(PizzaProductsManager productsManager) {
				unlockedProducts = productsManager.unlockedProducts;
				unlockedButNotUsableProducts = productsManager.unlockedButNotUsableProducts;
				return this;
			}
		}
	}
}
