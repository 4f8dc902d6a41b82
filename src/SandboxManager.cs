/*
 * Sets a kitchen up as a sandbox. Its save pack carries no data.
 */
using LanleTix;

public class SandboxManager : TemporalSingleton<SandboxManager>
{
    public bool IsInitialized { get; private set; }

    public void Initialize()
    {
        IsInitialized = true;
    }

    public void InitializeBakingSandbox()
    {
        Initialize();
    }

    public class SandboxManagerSave : ISavePack
    {
    }
}
