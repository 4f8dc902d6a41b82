/*
 * The player in the kitchen: a body on the Player layer that carries the first-person camera,
 * walks with the move axes and turns with the look axes while the player's movement is enabled,
 * the hand that holds what the player carries, which is the main spawn point, and what the player
 * may do. UseUnscaledDeltaTime says whether it moves on unscaled time, as the kitchen's time
 * settings decide.
 */
using System.Collections.Generic;
using LanleTix;
using UnityEngine;

public class Player : TemporalSingleton<Player>
{
    public bool UseUnscaledDeltaTime { get; set; }

    public float walkSpeed = 2f;
    public float lookSpeed = 0.2f;

    public SpawnPoint MainSpawnPoint { get; private set; }
    public SpawnPoint HandSpawnPoint => MainSpawnPoint;
    public IMovable ActiveMovable => MainSpawnPoint.spawn;
    public Container ActiveContainer => ActiveMovable as Container;
    public ProductPart ActivePart => ActiveMovable as ProductPart;

    protected override void Init()
    {
        gameObject.layer = LayerMask.NameToLayer("Player");
        BoxCollider body = gameObject.AddComponent<BoxCollider>();
        body.size = new Vector3(0.5f, 1.8f, 0.5f);
        body.center = new Vector3(0f, 0.9f, 0f);
        gameObject.AddComponent<Rigidbody>().isKinematic = true;
        GameObject hand = new GameObject("Hand");
        hand.transform.SetParent(transform, false);
        MainSpawnPoint = hand.AddComponent<SpawnPoint>();
        MainSpawnPoint.spawnPoints = new List<SpawnPoint> { MainSpawnPoint };
    }

    private void Update()
    {
        if (Game.KitchenServices?.KitchenInput == null || !Game.KitchenServices.KitchenInput.PlayerMovementEnabled)
        {
            return;
        }

        float deltaTime = UseUnscaledDeltaTime ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 move = new Vector3(Game.Input.MoveHorizontal.GetAxis(), 0f, Game.Input.MoveVertical.GetAxis());
        transform.position += transform.rotation * move * (walkSpeed * deltaTime);
        float turn = Game.Input.CameraHorizontal.GetAxis() * lookSpeed;
        float pitch = Game.Input.CameraVertical.GetAxis() * lookSpeed;

        if (turn != 0f)
        {
            transform.Rotate(Vector3.up, turn);
        }

        if (pitch != 0f)
        {
            FpsCamera.Me.transform.Rotate(Vector3.right, -pitch);
        }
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
