/*
 * The kneading machine's whisk.
 */
public class Whisk : KneadingMachineTool
{
}
