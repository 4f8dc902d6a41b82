/*
 * The ways a product can be thermally processed.
 */
public enum GoodnesType
{
    ThermalFrying,
    ThermalGrilled,
    ThermalMicrowave,
    ThermalCooling
}
