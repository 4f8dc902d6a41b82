/*
 * A kitchen stand where tools are worked with.
 */
public class WorkStand : Stand
{
}
