/*
 * A dummy movable broken into pieces.
 */
public class FracturedDummyMovable : DummyMovable
{
}
