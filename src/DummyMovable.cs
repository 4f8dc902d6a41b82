/*
 * A plain movable object of the kitchen, known by its ID, with the sound it makes when put down.
 */
using UnityEngine;

public class DummyMovable : Movable
{
    public int id;

    [SerializeField]
    private string customPutDownSound;

    [SerializeField]
    private float customPutDownSoundDelay;

    public string CustomPutDownSound => customPutDownSound;
    public float CustomPutDownSoundDelay => customPutDownSoundDelay;
}
