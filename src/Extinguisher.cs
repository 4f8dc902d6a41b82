/*
 * The fire extinguisher; Active while it sprays.
 */
public class Extinguisher : Movable
{
    public bool Active { get; set; }
}
