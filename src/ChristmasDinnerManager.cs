/*
 * Runs the Christmas dinner mode with the data chosen when it was started.
 */
using LanleTix;

public class ChristmasDinnerManager : TemporalSingleton<ChristmasDinnerManager>
{
    public static ChristmasDinnerData ChristmasDinnerData;

    public ChristmasDinnerData Data { get; private set; }

    public void SetDefaultData()
    {
        Data = ChristmasDinnerData;
    }
}
