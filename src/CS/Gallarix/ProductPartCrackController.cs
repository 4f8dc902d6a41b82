/*
 * Lets a product part crack once, such as when it bumps into something.
 */
using UnityEngine;

public class ProductPartCrackController : MonoBehaviour
{
    public bool IsCracked { get; private set; }

    /// <summary>
    /// Cracks the part; false when it was cracked already.
    /// </summary>
    public bool TryCrack()
    {
        if (IsCracked)
        {
            return false;
        }
        IsCracked = true;
        return true;
    }
}
