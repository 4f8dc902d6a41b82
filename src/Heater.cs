/*
 * A burner's heat source: it gives its heat while its switch is on, or always when it has none.
 */
using UnityEngine;

public class Heater : MonoBehaviour, IHeater
{
    [SerializeField]
    private Switch controller;

    [SerializeField]
    private float heat;

    public float Heat => controller == null || controller.IsOn ? heat : 0f;
}
