/*
 * Moves an object between set positions, given as transforms beside it: animated over the move
 * time, or at once. currentPositionIndex is the position it is at or moving to.
 */
using DG.Tweening;
using UnityEngine;

public class MoveBetweenTransforms : MonoBehaviour
{
    [SerializeField] protected Transform[] positions;
    [SerializeField] private float moveTime = 0.3f;

    protected int currentPositionIndex;

    protected virtual void Awake()
    {
    }

    public void MoveToNextPosition()
    {
        MoveToPosition((currentPositionIndex + 1) % positions.Length);
    }

    public void MoveToPosition(int index)
    {
        currentPositionIndex = index;
        transform.DOKill();
        transform.DOLocalMove(positions[index].localPosition, moveTime);
    }

    public void MoveToPositionImmediate(int index)
    {
        currentPositionIndex = index;
        transform.DOKill();
        transform.localPosition = positions[index].localPosition;
    }
}
