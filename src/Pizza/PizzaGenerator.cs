/*
 * Creates dough and pizza objects. GenerateDough turns a dough recipe or an ingredient-to-quantity
 * map into dough stats, picks a dough prefab matching the dough type and volume level,
 * instantiates it and copies the stats and volume onto it. GenerateRawPizza takes such a dough and
 * instantiates the pizza prefab for its type and volume. It then gives the pizza the dough's
 * stats, the material for that type and volume, the dough's color and the volume. Prefab choices
 * use the configuration passed to the constructor, while the two material getters read the global
 * pizza generator configuration.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    public class PizzaGenerator
    {
        Pizza.Configuration.PizzaGeneratorConfiguration currentPizzaGenerationConfiguration;

        public PizzaGenerator(Pizza.Configuration.PizzaGeneratorConfiguration pizzaGeneratorConfiguration)
        {
            currentPizzaGenerationConfiguration = pizzaGeneratorConfiguration;
        }

        public PizzaBase GenerateRawPizza(PizzaDough basedOn)
        {
            // Picks the first asset entry whose dough-type list and volume list both contain the
            // dough's values. The material entry is then found by exact dough type, and the
            // material within it by exact volume.
            var assetDataCell = currentPizzaGenerationConfiguration.PizzaAssets.Find(x => x.DoughType.Contains(basedOn.PizzaDoughStats.DoughType) && x.Volume.Contains(basedOn.VolumeLevel));
            var pizzaBase = GameObject.Instantiate(Game.AssetBundles.LoadAsset<GameObject>(assetDataCell.AssetBundleType, assetDataCell.ID.ToString())).GetComponent<PizzaBase>();
            var pizzaDoughMaterialDataCell = currentPizzaGenerationConfiguration.PizzaMaterialData.Find(x => x.DoughType == basedOn.PizzaDoughStats.DoughType)
                .PizzaMaterials.Find(x => x.volume == basedOn.VolumeLevel);
            pizzaBase.SetupDoughStats(basedOn.PizzaDoughStats);
            pizzaBase.SetupDoughMaterial(Game.AssetBundles.LoadAsset<Material>(pizzaDoughMaterialDataCell.PizzaMaterialAssetBundleType, pizzaDoughMaterialDataCell.PizzaMaterialName), basedOn.GetDoughColor());
            pizzaBase.VolumeLevel = basedOn.VolumeLevel;
            return pizzaBase;
        }

        public PizzaDough GenerateDough(int doughRecipeID, int volumeLevel, bool includeDangerousObject = false, bool showLog = false)
        {
            // Returns null when no dough recipe has this ID. Otherwise it delegates with the
            // recipe's ingredient map.
            var recipeBase = Game.Configurations.Pizza.Recipes.GetRecipe(doughRecipeID, PizzaRecipeType.DoughRecipe);

            if (recipeBase != null)
            {
                return GenerateDough(recipeBase.GetIngredients(), volumeLevel, includeDangerousObject, showLog);
            }
            else
            {
                return null;
            }
        }

        public PizzaDough GenerateDough(Dictionary<int, float> ingredientsWithQuantity, int volumeLevel, bool includeDangerousObject = false, bool showLog = false)
        {
            // A volume level of 0 produces no dough.
            if (volumeLevel == 0)
            {
                return null;
            }

            if (currentPizzaGenerationConfiguration == null)
            {
                Debug.LogError("PizzaGenerator has no setup configuration");
                return null;
            }

            PizzaDoughStats createdPizzaDoughStats;

            string report;
            PizzaDoughState state;
            // The dough type in the created stats selects the prefab below. The report is printed
            // only when showLog is set.
            PizzaHelpers.TryCreatePizzaDoughStats(ingredientsWithQuantity, out createdPizzaDoughStats, out report, out state, includeDangerousObject, true);

            var doughAssetDataCell = currentPizzaGenerationConfiguration.PizzaDoughAssets.Find(x => x.DoughType.Contains(createdPizzaDoughStats.DoughType) && x.Volume.Contains(volumeLevel));    
            GameObject doughAsset = null;
            
            // A failed load is logged with the entry's ID and bundle and leaves doughAsset null,
            // so the method returns null instead of throwing.
            try
            {
               doughAsset = Game.AssetBundles.LoadAsset<GameObject>(doughAssetDataCell.AssetBundleType, doughAssetDataCell.ID.ToString());
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                Debug.LogError($"Missing pizza dough with ID: {doughAssetDataCell?.ID}, from asset bundle: {doughAssetDataCell?.AssetBundleType}");
            }
            
            
            if (doughAsset == null)
            {
                return null;
            }
            
            PizzaDough generatedDough = GameObject.Instantiate(doughAsset).GetComponent<PizzaDough>();
            // When the prefab has no PizzaDough component, stats and volume are not set and null
            // is returned.
            if (generatedDough != null)
            {
                generatedDough.SetPizzaDoughStats(createdPizzaDoughStats);
                generatedDough.VolumeLevel = volumeLevel;
            }

            if (showLog)
            {
                Debug.Log(report);
            }
            
            return generatedDough;
        }

        public Material GetDoughMaterial(string doughType)
        {
            var doughEntry = Game.Configurations.Pizza.PizzaGenerator.PizzaMaterialData.Find(x => x.DoughType == doughType);
            var doughMaterialDataCell = Game.Configurations.Pizza.PizzaGenerator.PizzaMaterialData.Find(x => x.DoughType == doughType);
            if (doughEntry == null && doughMaterialDataCell == null)
            {
                Debug.LogError("Dough material not found, dough type: " + doughType);
                return null;
            }
            // Returns a new copy of the bundle material, so changes made to it do not reach the
            // shared asset.
            return new Material(Game.AssetBundles.LoadAsset<Material>(doughEntry.DoughMaterialAssetBundleType, doughEntry.DoughMaterialName));
        }

        public Material GetPizzaMaterial(string doughType, int volumeLevel)
        {
            // The entry is chosen by exact dough type, then the material by exact volume level. A
            // missing material for that volume logs an error and returns null.
            var pizzaMaterialData = Game.Configurations.Pizza.PizzaGenerator.PizzaMaterialData.Find(x => x.DoughType == doughType).PizzaMaterials.Find(x => x.volume == volumeLevel);
            if (pizzaMaterialData == null)
            {
                Debug.LogError("Pizza material not found, dough type: " + doughType);
                return null;
            }
            return Game.AssetBundles.LoadAsset<Material>(pizzaMaterialData.PizzaMaterialAssetBundleType, pizzaMaterialData.PizzaMaterialName);
        }
    }
}
