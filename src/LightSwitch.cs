/*
 * A switch for the kitchen lights. The loaded kitchen's instances are kept in allLights,
 * with the lights' intensity at start; GameManager resets both when the kitchen is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightSwitch : MonoBehaviour
{
    public static List<LightSwitch> allLights = new List<LightSwitch>();
    public static float startIntensity;
}
