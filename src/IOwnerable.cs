/*
 * Something that belongs to a kitchen stand.
 */
public interface IOwnerable
{
    Stand Owner { get; set; }
}
