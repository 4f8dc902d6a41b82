/*
 * Cake rules. A cake is baked at the configured temperature for the form's preferred time scaled
 * by how full the form is, and needs temperature times time bake points. Its inside is baked once
 * it has them, its outside is burnt once the heat has fully got through it (penetration 1), and
 * its score is the share of the needed bake points it has, out of 100, halved when burnt.
 */
using UnityEngine;

namespace Baking
{
    public static class CakeHelpers
    {
        public static BakingParameters CalculateCakeBakingParameters(Cake cake)
        {
            var common = Game.Configurations.Baking.Common;
            float time = cake.FormDerivedPrefferedTime * cake.CentimetersHeight / cake.FormDerrivedMaxHeight;
            return new BakingParameters
            {
                PreferredCelsiusTemperature = common.BakingCelsiusTemperature,
                PreferredSecondsTime = time,
                MinimumBakePoints = common.BakingCelsiusTemperature * time,
                TemperatureVulnerability = common.TemperatureVulnerability
            };
        }

        public static CakeBakeState EvaluateBakeState(Cake cake)
        {
            return new CakeBakeState(cake.MinBakePointsReached ? InternalBakeState.Baked : InternalBakeState.Raw,
                cake.TemperaturePenetration >= 1f ? OuterBakeState.Burnt : OuterBakeState.Baked);
        }

        public static float CalculateCakeScore(Cake cake)
        {
            float minimum = cake.BakingParameters.MinimumBakePoints;
            float score = 100f * (minimum > 0f ? Mathf.Clamp01(cake.BakePoints / minimum) : 1f);
            return cake.BakeState.OuterState == OuterBakeState.Burnt ? score / 2f : score;
        }
    }
}
