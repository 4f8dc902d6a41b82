/*
 * Sets a kitchen up as a sandbox. Its save pack carries no data.
 */
using System.Collections.Generic;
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
        public void AfterLoad()
        {
        }

        public void BeforeSave()
        {
        }

        public bool BinaryData(out int id, out byte[] data)
        {
            id = int.MinValue;
            data = null;
            return false;
        }

        public void DeserializeBinary(Dictionary<int, byte[]> data)
        {
        }
    }
}
