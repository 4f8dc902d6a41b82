/*
 * The temperature ranges of a product part.
 */
public enum TemperatureRange
{
    Cold,
    Warm,
    Hot
}
