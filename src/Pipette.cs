/*
 * A pipette: a container that takes up fluids and gives them out.
 */
public class Pipette : Container
{
}
