/*
 * The Magnet subtype that MagneticCell accepts and registers.
 */
using UnityEngine;

public class FridgeMagnet : Magnet
{

    private string achievement = null;
    private Texture tex;
}
