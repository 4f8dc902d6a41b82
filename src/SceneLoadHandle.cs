/*
 * Tells whether the scene load that SceneLoader started has completed.
 */
public class SceneLoadHandle
{
    public bool Completed { get; internal set; }
}
