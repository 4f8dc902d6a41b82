/*
 * A box of things that can catch fire, through its burn part.
 */
public class BoxOfStuff : Movable
{
    public bool IsBurning { get; set; }

    public BurnPart Burnpart;
}
