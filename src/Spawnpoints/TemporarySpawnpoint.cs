/*
 * One-shot destination. The first item registered on it is forwarded to the parent spawn point.
 * The point then removes itself from the parent's list, fires the registered event and destroys
 * itself. Once InitLifetime has started the timer, it also destroys itself after Lifetime seconds
 * if nothing arrives.
 */
using System.Collections;
using UnityEngine;

namespace Spawnpoints
{
    public class TemporarySpawnpoint : SpawnPoint
    {
        public float Lifetime = 10;
        Coroutine destroyCoroutine;

        public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
        {
            if (parentSpawnPoint != null)
            {
                parentSpawnPoint.RegisterMovable(toRegister, copy, pay, playSound, fromSave);

                if (parentSpawnPoint.spawnPoints.Contains(this))
                {
                    parentSpawnPoint.spawnPoints.Remove(this);
                }
            }
            InvokeOnMovableRegistered(toRegister);
            Destroy(gameObject);
        }

        /// <summary>
        /// Passing -1 keeps the current Lifetime. A later call does not restart the timer, and a
        /// new value does not affect a wait that is already running.
        /// </summary>
        public void InitLifetime(float lifetime = -1)
        {
            if (lifetime != -1)
            {
                Lifetime = lifetime;
            }
            if (destroyCoroutine == null)
            {
                destroyCoroutine = StartCoroutine(DestroyAfterTime());
            }
        }

        public IEnumerator DestroyAfterTime()
        {
            yield return new WaitForSeconds(Lifetime);
            Destroy(gameObject);
        }

        /// <summary>
        /// Unregisters from the tools service, leaves the parent's list and stops the timer however the
        /// object was destroyed.
        /// </summary>
        private void OnDestroy()
        {
            Game.KitchenServices.Tools?.UnRegisterNonZeroTool(this);
            if (parentSpawnPoint != null)
            {
                parentSpawnPoint.spawnPoints?.Remove(this);
            }
            if (destroyCoroutine != null)
            {
                StopCoroutine(destroyCoroutine);
            }
        }
    }

}
