/*
 * How a cake wants to be baked: at which temperature, for how long, the bake points it needs and
 * how fast its outside takes the heat.
 */
namespace Baking
{
    public class BakingParameters
    {
        public float PreferredCelsiusTemperature { get; set; }
        public float PreferredSecondsTime { get; set; }
        public float MinimumBakePoints { get; set; }
        public float TemperatureVulnerability { get; set; }
    }
}
