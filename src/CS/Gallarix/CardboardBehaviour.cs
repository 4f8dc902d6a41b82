/*
 * Drives one cardboard enemy. Once Initialize gives it its owner and timings, a coroutine throws a
 * random product from AvailableProducts toward the player's hand, first after one delay and then
 * at a fixed interval. Each thrown product part gets a GallarixCardboardThrownMovable that carries
 * the hit penalty. A moving object that bumps into the cardboard makes the owner destroy it and is
 * itself broken or cracked. StartDissolve tweens a shader value to fade the cardboard, and
 * checkout events stop all its coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using WIUtils;

namespace CS.Gallarix
{
    public class CardboardBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Shader float property. Awake sets it to 1, and StartDissolve treats an end value of 1 as
        /// dissolving away.
        /// </summary>
        private const string DissolveKey = "_Disolve";
        
        public List<int> AvailableProducts { get; set; }
        [SerializeField] private Renderer renderer;
        [SerializeField] private SpawnPoint throwFromSpawnpoint;
        [SerializeField] private string cardobardSpawnSoundName;
        [SerializeField] private float spawnDelayAfterSound;
    
        private CardboardsSpawner owner;
        private bool duringDissolve;
        /// <summary>
        /// Set from the moment a product is requested until its part has been spawned and thrown,
        /// so the product appearing at the spawn point does not count as a hit on this cardboard.
        /// </summary>
        private bool disableCollisionOnCreation;
        private Coroutine throwingCoroutine;
        private Coroutine dissolvingCoroutine;
        private float firstThrowDelay;
        private float nextThrowDelay;
        private float penaltyOnPlayerHit;
        private float throwForce;

        /// <summary>
        /// Stores the timings and immediately starts the throw loop; each call starts another loop.
        /// </summary>
        public void Initialize(CardboardsSpawner newOwner, float firstThrowDelay, float nextThrowDelay, float penaltyOnPlayerHit, float throwForce)
        {
            owner = newOwner;
            this.firstThrowDelay = firstThrowDelay;
            this.nextThrowDelay = nextThrowDelay;
            this.penaltyOnPlayerHit = penaltyOnPlayerHit;
            this.throwForce = throwForce;
            StartThrowingAfterTime();
        }

        private void Awake()
        {
            // renderer.material gives this object its own material instance, so the value set here
            // does not change other cardboards; OnDestroy destroys that instance.
            renderer.material.SetFloat(DissolveKey, 1f);
            // These static events are unsubscribed in OnDestroy; without that, they would keep
            // calling into a destroyed object.
            CheckoutStand.OnBringOutOrder += HandleOnBringOutOrder;
            CheckoutStand.OnEmptyPlate += HandleOnEmptyPlate;
        }

        public void StartThrowingAfterTime()
        {
            throwingCoroutine = StartCoroutine(ThrowingCoroutine(firstThrowDelay, nextThrowDelay));
        }

        private void HandleOnEmptyPlate()
        {
            // StopAllCoroutines also ends a dissolve that is still in its delay, so its tween and
            // onComplete never run. A tween that has already started keeps going.
            StopAllCoroutines();
        }

        private void HandleOnBringOutOrder(Recipes.RecipeScoreData obj)
        {
            StopAllCoroutines();
        }
        
        private void OnCollisionEnter(Collision collision)
        {
            // Collisions are ignored while a thrown product is spawning or during a dissolve, so
            // neither its own projectile nor a hit during the fade-out destroys it twice.
            if (disableCollisionOnCreation || duringDissolve)
                return;
            
            var movable = collision.gameObject.GetComponent<IMovable>();
            if (movable == null)
            {
                // The IMovable may sit on a parent of the object that collided, so the parents are
                // searched too.
                movable = collision.gameObject.GetComponentInParent<IMovable>();
            }
            
            if (movable != null)
            {
                if (movable.PhysicsController.MoveRigidbody.velocity.magnitude > 0.01f //so that dandelions do not break when you are standing next to them
                    && movable.gameObject.GetComponent<GallarixCardboardThrownMovable>() == null) //to prevent card destroying itself with flying card
                {
                    if (duringDissolve == false)
                        owner.DestroyCardboard(this);
                    
                    if (movable.PhysicsController.CanBreak)
                    {
                        // Breakable movers are broken. The others crack only if they carry a
                        // ProductPartCrackController, and the ?. skips them otherwise.
                        movable.PhysicsController.Break(null, 3f);
                    }
                    else
                    {
                        movable.gameObject.GetComponent<ProductPartCrackController>()?.TryCrack();
                    }
                }
            }
        }

        /// <summary>
        /// Runs until it is stopped by a checkout event, OnDestroy or StopAllCoroutines. Delays are
        /// in scaled time; for example, delays of 5 and 7 give throws at 5, 12 and 19 seconds.
        /// </summary>
        private IEnumerator ThrowingCoroutine(float firstThrowDelay, float nextThrowDelay)
        {
            yield return new WaitForSeconds(firstThrowDelay);
            while (true)
            {
                Throw();
                yield return new WaitForSeconds(nextThrowDelay);
            }
        }

        [ContextMenu("Throw")]
        public void Throw()
        {
            // A throw during checkout is skipped, but the loop keeps running and tries again at
            // the next interval.
            if (CheckoutStand.Me != null && CheckoutStand.Me.DuringCheckout)
                return;
            
            var product = ProductsManager.Me.CreateProduct(AvailableProducts.RandomElement(), throwFromSpawnpoint, false);
            if (product != null)
            {
                disableCollisionOnCreation = true;
                // The throw happens only when the product reports a spawned part. The direction is
                // taken at that moment, from the spawn point to the player's hand spawn point.
                product.ProductPartSpawned += pp =>
                {
                    pp.gameObject.AddComponent<GallarixCardboardThrownMovable>().Initialize(penaltyOnPlayerHit);
                    var throwDirection = Player.Me.HandSpawnPoint.transform.position - throwFromSpawnpoint.transform.position;
                    ActionsManager.Me.Throw(pp, throwDirection, true, throwForce, false);
                    disableCollisionOnCreation = false;
                };
            }
        }

        private void OnDestroy()
        {
            if (throwingCoroutine != null)
            {
                StopCoroutine(throwingCoroutine);
            }

            CheckoutStand.OnBringOutOrder -= HandleOnBringOutOrder;
            CheckoutStand.OnEmptyPlate -= HandleOnEmptyPlate;
            Destroy(renderer.material);
        }

        private IEnumerator DissolvingCoroutine(float delay, float endValue, float dissolveDuration, System.Action onComplete)
        {
            yield return new WaitForSeconds(delay);
            var mat = renderer.material;
            // The tween reads the current value as its start, so a new dissolve continues from
            // wherever the value is now.
            DOTween.To(() => mat.GetFloat(DissolveKey), value => mat.SetFloat(DissolveKey, value), endValue, dissolveDuration).OnComplete(() => onComplete?.Invoke());
            dissolvingCoroutine = null;
        }

        /// <summary>
        /// An endValue of 1 marks the cardboard as dissolving away, and it ignores collisions from
        /// then on; other values leave that flag as it is. A dissolve still waiting in its delay is
        /// cancelled first. With playSound, the tween starts spawnDelayAfterSound after the spawn
        /// sound; otherwise it starts with no delay.
        /// </summary>
        public void StartDissolve(float endValue, float dissolveDuration, System.Action onComplete, bool playSound = false)
        {
            if (endValue == 1)
            {
                duringDissolve = true;
            }

            if (dissolvingCoroutine != null)
            {
                StopCoroutine(dissolvingCoroutine);
            }

            if (playSound)
            {
                MasterAudio.PlaySound3DAtTransformAndForget(cardobardSpawnSoundName, transform);
            }
            
            dissolvingCoroutine = StartCoroutine(DissolvingCoroutine(playSound ? spawnDelayAfterSound : 0, endValue, dissolveDuration, onComplete));
        }
    }
}
