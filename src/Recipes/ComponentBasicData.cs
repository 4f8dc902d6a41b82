/*
 * A dish component's final taste, technical and temperature scores, each from 0 to 1, with the
 * weight each has in the component's score.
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
    }
}
