/*
 * An attachment of the pastry syringe.
 */
public interface ISyringeAttachement
{
}
