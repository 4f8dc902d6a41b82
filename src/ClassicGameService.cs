/*
 * The service of the classic kitchen modes: career, sandbox, cooking school and the event modes,
 * with their daily quests. Its clock is saved while it is initialized.
 */
public class ClassicGameService : GameService
{
    private readonly DayFlowManager dayFlow;

    public ClassicGameService()
    {
        dayFlow = new ClassicDayFlowManager(DailyQuests);
    }

    public DailyQuestsManager DailyQuests { get; } = new DailyQuestsManager();

    public StandardTimeManager StandardTime { get; } = new StandardTimeManager();

    public override DayFlowManager DayFlow => dayFlow;

    public override TimeManager Time => StandardTime;

    protected override void OnInitialize()
    {
        Game.SaveLoadManager.RegisterToSave(StandardTime);
    }

    protected override void OnDeinitialize()
    {
        Game.SaveLoadManager.UnregisterFromSave(StandardTime);
    }
}
