/*
 * Flies a mutant along a spline made from randomly chosen destination points and back to its start
 * spawn point, and handles its death fall and ragdoll. CalculateMovementRoute picks each point
 * through CalculateNextDestPoint, writes the points into the spline computer and restarts the
 * follower. UpdateMovementState then switches following on or off from canMove and IsAlive. Death
 * runs in a fixed order: Shot, then Fall, then a ragdoll collision that calls HitGround. The
 * isFalling and hitGround flags gate each step so it runs only once, and a delayed coroutine
 * finally freezes every body.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dreamteck.Splines;
using UnityEngine;
using WIUtils;

namespace Shelter.Mutants
{
    public class FlyingMutant : Mutant
    {
        [SerializeField] 
        private float hitHeight = 2;
        [SerializeField] 
        private float setKinematicDelay = 1;
        [SerializeField]
        private SplineFollower splineFollower;
        [SerializeField] 
        private Transform bottomPivot;
        [SerializeField] 
        private GameObject ragdollHierarchy;
        [SerializeField] 
        private GameObject normalHierarchy;

        private Vector3 nextPos;
        private bool isFalling;
        private bool hitGround;
        private bool shouldCalculateBackRoute;
        private bool deathSequenceCompleted;

        /// <summary>
        /// The route ends where it began, so the end spawn point is always the start spawn point.
        /// </summary>
        public override MutantSpawnPoint EndSpawnPoint => StartSpawnPoint;

        protected override void Start()
        {
            // Calm speed is the default; SetFrightened replaces it with the frightened speed.
            splineFollower.followSpeed = calmMoveSpeed;
            base.Start();
            // Movement comes from the spline follower, so nav is switched off after the base
            // setup.
            nav.enabled = false;
        }

        private void Update()
        {
            // The start spawn point is freed on the first frame the mutant is farther from it than
            // the limit, and the flag stops repeat calls. A mutant without one has nothing to free.
            if (!releasedSpawnPoint && !StartSpawnPoint.IsNull() && Vector3.Distance(transform.position, StartSpawnPoint.Position) > releaseSpawnPointDistanceLimit)
            {
                releasedSpawnPoint = true;
                StartSpawnPoint?.SetFree(this);
            }
        }

        protected override MutantDestPoint CalculateNextDestPoint(MutantDestPoint previousDestPoint, MutantDestPoint presentDestPoint)
        {
            MutantDestPoint nextDestPoint = null;
            // Candidates exclude the last two points visited, so the route never returns at once
            // to the point it just left or stays where it is.
            var available = TemporalSingleton<ShelterMutantsManager>.Me.GetDestPoints(true).Where(destPoint =>
                destPoint != previousDestPoint && destPoint != presentDestPoint).ToList();
            
            if (!shouldCalculateBackRoute)
            {
                // Outbound half: any unoccupied candidate is taken at random.
                nextDestPoint = available.Where(destPoint =>
                    !destPoint.IsOccupied).ToList().RandomElement();
            }
            else
            {
                // Return half tries each tolerance in angleToleration in order and stops at the
                // first one that yields a point. For example, tolerances 30, 60 and 90 first try a
                // 30-degree cone towards the end point and widen it only when that cone is empty.
                var directionToEndPoint = (EndSpawnPoint.Position - presentDestPoint.Position).normalized;
                
                for (int i = 0; i < angleToleration.Length; i++) 
                {
                    var possibleDestPoints = available.Where(destPoint =>
                        Vector3.Angle(directionToEndPoint, (destPoint.Position - presentDestPoint.Position).normalized) <=
                        angleToleration[i] && !destPoint.IsOccupied).ToList();

                    if (possibleDestPoints.Any())
                    {
                        nextDestPoint = possibleDestPoints.RandomElement();
                    }

                    if (nextDestPoint.IsNull())
                    {
                        continue;
                    }
                    
                    break;
                }
            }
            
            
            // When no candidate qualifies, the route heads straight to the end spawn point.
            if (nextDestPoint.IsNull())
            {
                nextDestPoint = EndSpawnPoint;
            }

            return nextDestPoint;
        }

        public override void CalculateMovementRoute(MutantDestPoint startDestPoint, bool directRouteToEnd = false)
        {
            // Dead mutants and mutants without an end spawn point get no new route.
            if (!IsAlive || EndSpawnPoint.IsNull())
            {
                Debug.LogWarning("Start or end flying spawn points hasn't been set");
                return;
            }

            System.Random rng = new System.Random();

            // The route is marked uninitialized and old reservations are released before the queue
            // and the spline are rebuilt.
            isRouteInitialized = false;
            ReleaseReservedPoints();

            List<SplinePoint> frame = new();
            destPoints = new Queue<MutantDestPoint>();

            if (!directRouteToEnd)
            {
                var previousDestPoint = startDestPoint;
                var presentDestPoint = startDestPoint;

                frame.Add(new SplinePoint(StartSpawnPoint.Position));
                // The count is doubled so the first half wanders and the second half steers home.
                // For example, a roll of 3 gives 6 points, and the return rule applies from index
                // 3 on. Next's upper bound is exclusive, hence the +1.
                var destinationPointsCount = rng.Next(minDestPointsBeforeReturn, maxDestPointsBeforeReturn + 1) * 2;
                var backMovementCounterThreshold = destinationPointsCount / 2;
                shouldCalculateBackRoute = false;

                for (int i = 0; i < destinationPointsCount; i++)
                {
                    if (i >= backMovementCounterThreshold)
                    {
                        shouldCalculateBackRoute = true;
                    }

                    var nextDestPoint = CalculateNextDestPoint(previousDestPoint, presentDestPoint);
                    // A null result adds nothing, so the queue and the spline stay in step.
                    if (!nextDestPoint.IsNull())
                    {
                        destPoints.Enqueue(nextDestPoint);
                        frame.Add(new SplinePoint(nextDestPoint.Position));
                        previousDestPoint = presentDestPoint;
                        presentDestPoint = nextDestPoint;
                    }
                }

                // The spawn point is queued last so the queue ends where the spline's final point,
                // added below, ends.
                destPoints.Enqueue(EndSpawnPoint);
            }
            else
            {
                // Direct route: the spline starts at the mutant's current position, read through a
                // temporary dest point that is destroyed straight after.
                var tempStartDestPoint = new GameObject("Temp dest point").AddComponent<MutantDestPoint>();
                tempStartDestPoint.transform.position = this.transform.position;
                frame.Add(new SplinePoint(tempStartDestPoint.Position));
                Destroy(tempStartDestPoint.gameObject);
            }

            frame.Add(new SplinePoint(EndSpawnPoint.Position));

            // Points are set in world space, and both the computer and the follower are rebuilt
            // before Restart, so the follower runs the new path from its start.
            splineComputer.SetPoints(frame.ToArray(), SplineComputer.Space.World);
            splineComputer.RebuildImmediate();
            splineFollower.RebuildImmediate();
            splineFollower.Restart();

            // Movement is enabled only in outdoor scenes; elsewhere canMove keeps its earlier
            // value.
            if (Game.CurrentShelterGameService.EnvironmentSceneService.CurrentEnvironmentSceneData.SceneType ==
                EnvironmentScene.EnvironmentSceneType.Outdoor)
            {
                canMove = true;
                UpdateMovementState();
            }

            isRouteInitialized = true;
        }

        public override void UpdateMovementState()
        {
            if (splineFollower != null && splineFollower.enabled)
            {
                // A dead mutant never follows, whatever canMove holds.
                if (IsAlive)
                {
                    splineFollower.follow = canMove;
                }
                else
                {
                    splineFollower.follow = false;
                }
            }
        }

        public override void SetFrightened()
        {
            if (!IsAlive)
            {
                return;
            }

            if (!releasedSpawnPoint)
            {
                ReleaseStartSpawnPoint();
            }

            splineFollower.followSpeed = frightenedMoveSpeed;
            isFrightened = true;
            // A frightened mutant drops its current route for a direct path home at frightened
            // speed.
            CalculateMovementRoute(null, true);
        }

        public void Shot()
        {
            
            // Runs once after death: the body is freed to fall under gravity with rotation and Z
            // position locked, and isFalling blocks repeats.
            if (!IsAlive && !isFalling)
            {
                rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                rb.isKinematic = false;
                rb.useGravity = true;
                isFalling = true;
            }
        }

        public void Fall()
        {
            // Needs an earlier Shot and runs once. hitGround marks the ragdoll switch as done, not
            // an actual landing.
            if (IsAlive || !isFalling || hitGround)
            {
                return;
            }
            
            rb.constraints = RigidbodyConstraints.None;
            mutantAnimator.enabled = false;

            // Transforms are matched by index, inactive ones included, so both hierarchies must
            // share the same bone order and the ragdoll must have at least as many transforms.
            var normalHierarchyTransforms = normalHierarchy.GetComponentsInChildren<Transform>(true);
            var ragdollHierarchyTransforms = ragdollHierarchy.GetComponentsInChildren<Transform>(true);
            var ragdollRigidbodies = ragdollHierarchy.GetComponentsInChildren<Rigidbody>(true);
            var ragdollColliders = ragdollHierarchy.GetComponentsInChildren<Collider>(true);

            InitializeRagdollTransforms(normalHierarchyTransforms, ragdollHierarchyTransforms);
            // Ragdoll parts ignore each other, so only outside contacts reach the collision
            // callback.
            IgnoreCollisionsBetweenColliders(ragdollColliders);
            InitializeRagdollRigidbodies(ragdollRigidbodies);

            // The hierarchies are swapped only after the ragdoll has copied the pose.
            normalHierarchy.SetActive(false);
            ragdollHierarchy.SetActive(true);
            hitGround = true;
        }

        private void InitializeRagdollTransforms(Transform[] normalTransforms, Transform[] ragdollTransforms)
        {
            for (int i = 0; i < normalTransforms.Length; i++)
            {
                ragdollTransforms[i].position = normalTransforms[i].position;
                ragdollTransforms[i].localRotation = normalTransforms[i].localRotation;
            }
        }
        
        private void IgnoreCollisionsBetweenColliders(Collider[] colliders)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = 0; j < colliders.Length; j++)
                {
                    if (i != j)
                    {
                        Physics.IgnoreCollision(colliders[i], colliders[j]);
                    }
                }
            }
        }

        private void InitializeRagdollRigidbodies(Rigidbody[] rigidbodies)
        {
            foreach (var rigidbody in rigidbodies)
            {
                // Each ragdoll body gets a forwarder that reports its collisions. It also takes on
                // the root body's velocity so the fall carries on without a jolt.
                rigidbody.gameObject.AddComponent<CollisionEventsForwarder>()
                    .Initialize(RagdollRigidbodyOnCollisionEnter);

                rigidbody.velocity = rb.velocity;
            }
        }

        private void RagdollRigidbodyOnCollisionEnter(Collision collision)
        {
            HitGround();
        }
        
        private void HitGround()
        {
            // Only the first contact after Fall acts, because clearing isFalling makes later
            // ragdoll collisions do nothing.
            if (!IsAlive && isFalling && hitGround)
            {
                // The root body stops at once; the ragdoll bodies keep moving until the delayed
                // freeze.
                rb.useGravity = false;
                rb.isKinematic = true;
                SpawnDeathParticles();
                deathSequenceCompleted = true;
                isFalling = false;
                StartCoroutine(DelayedSetKinematic(setKinematicDelay));
            }
        }

        protected override void SpawnDeathParticles()
        {
            // Particles appear only once the ragdoll is active, whoever calls this.
            if(!hitGround)
                return;
            base.SpawnDeathParticles();
        }

        private IEnumerator DelayedSetKinematic(float time)
        {
            yield return new WaitForSeconds(time);
            
            // Without the inactive flag, only active ragdoll bodies are frozen after the delay.
            var rigidbodies = ragdollHierarchy.GetComponentsInChildren<Rigidbody>();
            
            rb.isKinematic = true;
            rb.useGravity = false;

            foreach (var rigidbody in rigidbodies)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
            }
        }
    }
}
