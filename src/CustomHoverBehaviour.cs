/*
 * Names the cursor an object wants while the player aims a rifle at it.
 */
using UnityEngine;

public class CustomHoverBehaviour : MonoBehaviour
{
    public CustomCursor DesiredCursor;
}
