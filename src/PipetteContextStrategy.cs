/*
 * The context strategy of a held pipette.
 */
public class PipetteContextStrategy : ContextStrategy
{
}
