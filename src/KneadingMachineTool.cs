/*
 * A tool that fits the kneading machine; which one it is, is its class.
 */
using UnityEngine;

public class KneadingMachineTool : MonoBehaviour
{
}
