/*
 * The base of the shelter's mutants: their speeds, route settings and parts, the spawn point they
 * start from, the queue of destination points they head for, and whether they are alive, may move,
 * are frightened and have a route. Start plans the first route from the start spawn point; Kill,
 * when the player shoots the mutant, ends its life, stops its movement and plays its death.
 */
using System.Collections.Generic;
using Dreamteck.Splines;
using UnityEngine;
using UnityEngine.AI;

namespace Shelter.Mutants
{
    public class Mutant : MonoBehaviour
    {
        [SerializeField] protected float calmMoveSpeed = 1f;
        [SerializeField] protected float frightenedMoveSpeed = 2f;
        [SerializeField] protected int minDestPointsBeforeReturn = 1;
        [SerializeField] protected int maxDestPointsBeforeReturn = 3;
        [SerializeField] protected float[] angleToleration = { 30f, 60f, 90f };
        [SerializeField] protected float releaseSpawnPointDistanceLimit = 1f;
        [SerializeField] protected Rigidbody rb;
        [SerializeField] protected NavMeshAgent nav;
        [SerializeField] protected Animator mutantAnimator;
        [SerializeField] protected SplineComputer splineComputer;
        [SerializeField] private ParticleSystem deathParticles;
        [SerializeField] private MutantSpawnPoint startSpawnPoint;

        protected Queue<MutantDestPoint> destPoints = new Queue<MutantDestPoint>();
        protected bool canMove;
        protected bool isFrightened;
        protected bool isRouteInitialized;
        protected bool releasedSpawnPoint;

        public bool IsAlive { get; private set; } = true;

        public MutantSpawnPoint StartSpawnPoint => startSpawnPoint;

        public virtual MutantSpawnPoint EndSpawnPoint { get; set; }

        protected virtual void Start()
        {
            startSpawnPoint?.Occupy(this);
            CalculateMovementRoute(startSpawnPoint);
        }

        public virtual void CalculateMovementRoute(MutantDestPoint startDestPoint, bool directRouteToEnd = false)
        {
        }

        protected virtual MutantDestPoint CalculateNextDestPoint(MutantDestPoint previousDestPoint, MutantDestPoint presentDestPoint)
        {
            return null;
        }

        public virtual void UpdateMovementState()
        {
        }

        public virtual void SetFrightened()
        {
            isFrightened = true;
        }

        public void Kill()
        {
            if (!IsAlive)
            {
                return;
            }

            IsAlive = false;
            ReleaseReservedPoints();
            UpdateMovementState();
            mutantAnimator.SetTrigger("Death");
        }

        protected virtual void SpawnDeathParticles()
        {
            deathParticles?.Play();
        }

        protected void ReleaseReservedPoints()
        {
            foreach (MutantDestPoint destPoint in destPoints)
            {
                destPoint.SetFree(this);
            }
        }

        protected void ReleaseStartSpawnPoint()
        {
            releasedSpawnPoint = true;
            startSpawnPoint?.SetFree(this);
        }
    }
}
