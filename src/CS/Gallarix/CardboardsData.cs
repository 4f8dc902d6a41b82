/*
 * Tuning values for the cardboard enemies, created from the
 * ScriptableObjects/Gallarix/CardboardsData menu and edited in the inspector. The defaults written
 * here apply only to newly created assets, because Unity keeps the serialized values of existing
 * ones.
 */
using UnityEngine;

namespace CS.Gallarix
{
    [CreateAssetMenu(fileName = "GallarixCardboardsData", menuName = "ScriptableObjects/Gallarix/CardboardsData")]
    public class CardboardsData : ScriptableObject
    {
        public float firstEnemyTimeDelay;
        public int maxEnemiesSpawned = 4;
        public float enemyDissolveTime = 0.7f;
        
        public float secondEnemyTimeDelay = 15f;
  
        public float thirdEnemyTimeDelay = 15f;

        public float enemyMinSpawnDelay = 5f;

        public float enemyMaxSpawnDelay = 5f;
    
        public float enemyMinDisappearTime = 10f;

        public float enemyMaxDisappearTime = 10f;
        
        public float enemyStartAttackAfterTime = 5f;
   
        public float enemyAttackInterval = 7f;
        
        public float enemyDisappearingCooldownTime = 90f;
        
        public float enemyPlayerHitTimePenalty = 10f;
        
        public int enemyDisappearingMinEnemiesCondition = 2;
        
        public float cardboardThrowForce = 0.3f;
    }
}
