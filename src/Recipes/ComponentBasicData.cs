/*
 * A dish component's final taste, technical, temperature and thermal scores, each from 0 to 1,
 * with the weight each has in the component's final score.
 */
namespace Recipes
{
    public class ComponentBasicData
    {
        public float tasteScoreWeight;
        public float finalTasteScore;
        public float technicalScoreWeight;
        public float finalTechnicalScore;
        public float temperatureScoreWeight;
        public float finalTemperatureScore;
        public float thermalScoreWeight;
        public float finalThermalScore;
        public float finalScore;
    }
}
