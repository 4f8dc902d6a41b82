/*
 * Repairing the kitchen's broken stands: a repaired stand works again, its cost is paid, and the
 * repair is announced with the cost.
 */
using System;
using LanleTix;

public class RepairMode : TemporalSingleton<RepairMode>
{
    public enum IconMode
    {
        None,
        Repair,
        CantAfford,
        Fixed
    }

    public IconMode iconMode;

    /// <summary>
    /// Whether the player is repairing instead of handling objects.
    /// </summary>
    public bool IsActive { get; set; }

    public static event Action<int> OnRepair;

    public static void RepairStand(Stand stand, int cost)
    {
        Game.KitchenServices.Stands.BrokenStands.Remove(stand);
        Game.KitchenServices.Stands.WorkingStands.Add(stand);
        PlayerStats.Me.ChangeCash(-cost, PlayerStats.CashType.CREDIT);
        OnRepair?.Invoke(cost);
    }
}
