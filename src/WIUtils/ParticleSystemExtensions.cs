/*
 * Particle system helpers.
 */
using UnityEngine;

namespace WIUtils
{
    public static class ParticleSystemExtensions
    {
        /// <summary>
        /// Turns emission on or off, with withChildren on the systems under it too.
        /// </summary>
        public static void EnableEmission(this ParticleSystem particleSystem, bool enable, bool withChildren)
        {
            foreach (ParticleSystem system in withChildren ? particleSystem.GetComponentsInChildren<ParticleSystem>() : new[] { particleSystem })
            {
                ParticleSystem.EmissionModule emission = system.emission;
                emission.enabled = enable;
            }
        }
    }
}
