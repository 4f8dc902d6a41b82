/*
 * The stars of the food network mode: MaxStars is the session's target; the controller spawns the
 * standard star the player has selected. Its save pack holds the session's timer.
 */
using LanleTix;

public class StarsController : TemporalSingleton<StarsController>
{
    public static int MaxStars;

    public bool SpawnGenerated { get; private set; }
    public int StarsCreated { get; private set; }

    public void GenerateSpawn()
    {
        SpawnGenerated = true;
    }

    public void CreateSelectedStandardStar()
    {
        StarsCreated++;
    }

    public class StarsControllerSave : ISavePack
    {
        public float StartingTime;
        public float TimeLeft;
    }
}
