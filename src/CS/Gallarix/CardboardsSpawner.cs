/*
 * Brings the cardboard enemies of the gallarix mode in. Initialize reads the tuning data and the
 * cardboard prefab from the gallarix bundle, takes the products that the recipe's steps use as
 * what the cardboards throw, and spawns cardboards around the player: the first three after their
 * own delays, the next after a delay between the minimum and maximum, while fewer than the maximum
 * stand. Each cardboard fades in as it appears and dissolves away when destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WIUtils;

namespace CS.Gallarix
{
    public class CardboardsSpawner : TemporalSingleton<CardboardsSpawner>
    {
        private const float DistanceFromPlayer = 3f;

        private readonly List<CardboardBehaviour> cardboards = new List<CardboardBehaviour>();
        private CardboardsData data;
        private GameObject cardboardPrefab;
        private List<int> availableProducts;

        public void Initialize(Recipe recipe)
        {
            data = Game.AssetBundles.LoadAsset<CardboardsData>("gallarix", "GallarixCardboardsData");
            cardboardPrefab = Game.AssetBundles.LoadAsset<GameObject>("gallarix", "Cardboard");
            availableProducts = recipe.components.SelectMany(component => component.actions).SelectMany(action => action.InputProducts).Select(product => product.productID).Distinct().ToList();
            StartCoroutine(SpawningCoroutine());
        }

        private IEnumerator SpawningCoroutine()
        {
            float[] delays = { data.firstEnemyTimeDelay, data.secondEnemyTimeDelay, data.thirdEnemyTimeDelay };
            for (int spawned = 0; ; spawned++)
            {
                yield return new WaitForSeconds(spawned < delays.Length ? delays[spawned] : Random.Range(data.enemyMinSpawnDelay, data.enemyMaxSpawnDelay));
                if (cardboards.Count < data.maxEnemiesSpawned)
                {
                    Spawn(Quaternion.Euler(0f, 360f * spawned / data.maxEnemiesSpawned, 0f) * Vector3.forward * DistanceFromPlayer);
                }
            }
        }

        private void Spawn(Vector3 offsetFromPlayer)
        {
            CardboardBehaviour cardboard = Instantiate(cardboardPrefab, Player.Me.transform.position + offsetFromPlayer, Quaternion.identity).GetComponent<CardboardBehaviour>();
            cardboard.AvailableProducts = availableProducts;
            cardboard.Initialize(this, data.enemyStartAttackAfterTime, data.enemyAttackInterval, data.enemyPlayerHitTimePenalty, data.cardboardThrowForce);
            cardboard.StartDissolve(0f, data.enemyDissolveTime, null, true);
            cardboards.Add(cardboard);
        }

        /// <summary>
        /// Dissolves the cardboard away and then destroys it.
        /// </summary>
        public void DestroyCardboard(CardboardBehaviour cardboard)
        {
            cardboards.Remove(cardboard);
            cardboard.StartDissolve(1f, data.enemyDissolveTime, () => Destroy(cardboard.gameObject));
        }
    }
}
