/*
 * An audio change that takes time, such as a fade; Completed turns true when it is over.
 */
public interface IAudioOperationHandle
{
    bool Completed { get; }
}
