/*
 * An event told over the kitchen's intercom: its name, who speaks, in which attitude, and the lines.
 */
using CS.GUI;

public class IntercomEvent
{
    public string Name;
    public Intercom.Speaker Speaker;
    public Intercom.Attitude Attitude;
    public string[] Lines;
}
