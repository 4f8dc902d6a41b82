/*
 * Mirrors the oven's fuel level in fire objects, a warm-air particle, light intensities, an
 * emissive material colour and the fire sound. Start subscribes to the oven's fuel change event
 * and applies the current level at once, and every later change reruns all the updates. Emission
 * is smoothed by tweening a private copy of the fuel value, which Update turns into a colour each
 * frame. When a flow manager exists, its incineration event plays a separate particle.
 */
namespace Pizza
{
    using System.Collections.Generic;
    using DG.Tweening;
    using DarkTonic.MasterAudio;
    using UnityEngine;

    public class PizzaOvenVisualsAndSounds : MonoBehaviour
    {
        [SerializeField]
        private PizzaOven owner = null;

        [SerializeField]
        private Switch valve;
        [SerializeField]
        public bool playSound;

        [SerializeField]
        private string fireSound = null;

        [SerializeField]
        private List<OvenFireVisuals> ovenFireVisuals;

        [SerializeField]
        private ParticleSystem warmAirParticle;

        [SerializeField]
        private ParticleSystem incinerationParticle;

        [SerializeField]
        private List<OvenLightVisuals> lights;

        [SerializeField]
        private Renderer ovenInvisible = null;

        [SerializeField]
        private Renderer ovenVisible = null;

        [SerializeField]
        private OvenLightVisuals ovenEmmisiveParams = null;

        [SerializeField]
        private float fuelCountWhichMaxSoundVolume = 200f;

        private float tweenedFuel;

        private PizzaOvenFlowManager pizzaOvenFlowManager;

        private Tween emissionTween;

        private void Start()
        {
            this.owner.FuelChanged += this.OnFuelChange;
            // Applying the current level immediately keeps the visuals right before the first
            // change event arrives.
            OnFuelChange(this.owner.CurrentFuel);

            tweenedFuel = this.owner.CurrentFuel;

            // Every link in this lookup tolerates null, so without a stand or flow manager the
            // incineration particle is never triggered.
            pizzaOvenFlowManager = Game.KitchenServices?.ObjectContainer?.GetObject<PizzaOvenStand>()?.PizzaOvenFlowManager;
            if (pizzaOvenFlowManager != null)
            {
                pizzaOvenFlowManager.IncinerationComponent.Incinerated += IncinerationComponent_Incinerated;
            }
        }

        private void OnDestroy()
        {
            if (LanleTix.Extensions.IsNotNull(this.owner))
            {
                this.owner.FuelChanged -= this.OnFuelChange;
            }
            if (pizzaOvenFlowManager != null)
            {
                pizzaOvenFlowManager.IncinerationComponent.Incinerated -= IncinerationComponent_Incinerated;
            }
        }

        private void IncinerationComponent_Incinerated()
        {
            incinerationParticle.Play();
        }

        private void OnFuelChange(float value)
        {
            if (playSound)
            {
                ProcessOvenSound(value);
            }

            foreach (OvenFireVisuals ovenVisuals in ovenFireVisuals)
            {
                // A fire object shows once fuel reaches its threshold, so a threshold of 0 stays
                // visible even with no fuel.
                ovenVisuals.gameObject.SetActive(ovenVisuals.fuelTreshold <= value);
            }
            if (value > 0)
            {
                warmAirParticle.Play();
            }
            else
            {
                warmAirParticle.Stop();
            }

            foreach (OvenLightVisuals visuals in lights)
            {
                // Killing the running tween first stops an older intensity tween from fighting the
                // new target.
                visuals.light.DOKill();
                visuals.light.DOIntensity(visuals.GetIntensityForFuel(value), visuals.tweenSeconds);
            }

            emissionTween?.Kill();
            emissionTween = DOTween.To(() => tweenedFuel, x => tweenedFuel = x, value, ovenEmmisiveParams.tweenSeconds);
        }

        private void Update()
        {
             // The visible renderer's emission is the hidden renderer's emission colour scaled by
             // the intensity for the tweened fuel; for example, an intensity of 0.5 halves it.
             ovenVisible.material.SetColor("_EmissionColor", ovenInvisible.material.GetColor("_EmissionColor")* ovenEmmisiveParams.GetIntensityForFuel(tweenedFuel));
        }

        private void ProcessOvenSound(float value)
        {
            if (value != 0)
            {
                MasterAudio.PlaySound3DAtTransform(fireSound, transform);
            }
            // Volume is fuel divided by fuelCountWhichMaxSoundVolume, for example 100 / 200 = 0.5,
            // and it is not clamped here. At zero fuel the volume is set to 0 and no sound is
            // played.
            MasterAudio.SetGroupVolume(fireSound, value / fuelCountWhichMaxSoundVolume);
        }
        #region Classes

        [System.Serializable]
        public class OvenFireVisuals
        {
            public int fuelTreshold;
            public GameObject gameObject;
        }

        [System.Serializable]
        public class OvenLightVisuals
        {
            public float maxIntensityForMaxFuel;
            public float maxFuel;
            public float tweenSeconds;
            public Light light;

            public float GetIntensityForFuel(float fuel)
            {
                if (fuel > maxFuel)
                {
                    fuel = maxFuel;
                }
                // Fuel is capped at maxFuel, and InverseLerp clamps to 0..1. With a maximum
                // intensity of 4 and maxFuel of 100, fuel 25 gives 1 and fuel 150 gives 4; a
                // maxFuel of 0 gives 0.
                return maxIntensityForMaxFuel * Mathf.InverseLerp(0f, maxFuel, fuel);
            }
        }

        #endregion
    }
}
