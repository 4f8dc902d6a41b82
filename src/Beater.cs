/*
 * The kneading machine's beater.
 */
public class Beater : KneadingMachineTool
{
}
