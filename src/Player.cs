/*
 * The player in the kitchen: the hand that holds what the player carries, which is the main spawn
 * point, and what the player may do. UseUnscaledDeltaTime says whether it moves on unscaled time,
 * as the kitchen's time settings decide.
 */
using System.Collections.Generic;
using LanleTix;
using UnityEngine;

public class Player : TemporalSingleton<Player>
{
    public bool UseUnscaledDeltaTime { get; set; }

    public SpawnPoint MainSpawnPoint { get; private set; }
    public SpawnPoint HandSpawnPoint => MainSpawnPoint;
    public IMovable ActiveMovable => MainSpawnPoint.spawn;
    public Container ActiveContainer => ActiveMovable as Container;
    public ProductPart ActivePart => ActiveMovable as ProductPart;

    protected override void Init()
    {
        GameObject hand = new GameObject("Hand");
        hand.transform.SetParent(transform, false);
        MainSpawnPoint = hand.AddComponent<SpawnPoint>();
        MainSpawnPoint.spawnPoints = new List<SpawnPoint> { MainSpawnPoint };
    }

    /// <summary>
    /// The cooking school's lessons grant the actions one by one, so none is allowed there before
    /// its lesson; elsewhere all are allowed.
    /// </summary>
    public bool HasAbilityForSchool(PlayerActionAbility ability)
    {
        return GameManager.Me.GameState != GameState.CookingSchool;
    }
}
