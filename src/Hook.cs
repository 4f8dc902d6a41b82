/*
 * The kneading machine's dough hook.
 */
public class Hook : KneadingMachineTool
{
}
