/*
 * The service of the classic kitchen modes: career, sandbox, cooking school and the event modes.
 */
public class ClassicGameService : GameService
{
    private readonly DayFlowManager dayFlow = new DayFlowManager();

    public StandardTimeManager StandardTime { get; } = new StandardTimeManager();

    public override DayFlowManager DayFlow => dayFlow;

    public override TimeManager Time => StandardTime;
}
