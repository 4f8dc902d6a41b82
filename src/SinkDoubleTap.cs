/*
 * The double tap of the sink, whose doors open the taps.
 */
using UnityEngine;

public class SinkDoubleTap : MonoBehaviour
{
}
