/*
 * Marks a product part thrown by a cardboard enemy and carries the time penalty that a hit on the
 * player costs: the first time the flying part reaches the player's hand, the penalty is added to
 * the session's time.
 */
using UnityEngine;

public class GallarixCardboardThrownMovable : MonoBehaviour
{
    private const float HitDistance = 0.2f;

    private bool hit;

    public float Penalty { get; private set; }

    public void Initialize(float penalty)
    {
        Penalty = penalty;
    }

    private void Update()
    {
        if (!hit && GetComponent<ProductPart>().OwnerSpawnPoint == null && Vector3.Distance(transform.position, Player.Me.HandSpawnPoint.transform.position) < HitDistance)
        {
            hit = true;
            LeaderboardsManager.Me.AddTimePenalty(Penalty);
        }
    }
}
