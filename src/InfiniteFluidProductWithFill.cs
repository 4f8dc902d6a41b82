/*
 * Shows how much fluid a container holds by moving and scaling a fill object. The mass at Start is
 * taken as full, and after each ChangeTransmissionRate the ratio r = current mass / starting mass
 * sets the fill's position and scale. When r reaches zero the fill is hidden.
 */
using UnityEngine;

public class InfiniteFluidProductWithFill : InfiniteFluidProduct
{
    [SerializeField]
    private GameObject Fill;

    [SerializeField]
    private bool changePosition;

    [SerializeField]
    private Transform fillFullPosition;

    [SerializeField]
    private Transform fillEmptyPosition;

    /// <summary>
    /// Picks the scale axes driven by the fill ratio; axes left out of the mask keep the fill's
    /// current scale.
    /// </summary>
    [SerializeField]
    private Vector3 scaleMask = Vector3.up;

    [SerializeField]
    private Vector3 fillFullScale = Vector3.one;

    [SerializeField]
    private Vector3 fillEmptyScale = Vector3.zero;

    float startingProductValue;

    protected override void Start()
    {
        base.Start();

        startingProductValue = GetMass();
    }

    public override void ChangeTransmissionRate()
    {
        base.ChangeTransmissionRate();
        SetFillHeight();
    }

    public void SetFillHeight()
    {
        var mass = GetMass();
        // Vector3.Lerp clamps r to between 0 and 1, so a mass above the starting value still shows
        // as full.
        var r = mass / startingProductValue;

        if (changePosition)
        {
            Fill.transform.position = Vector3.Lerp(fillEmptyPosition.position, fillFullPosition.position, r);
        }
        
        // With the default up mask, a full scale of one and an empty scale of zero, a mass of 2
        // out of 4 gives r = 0.5 and a Y scale of 0.5, while X and Z stay as they are.
        var convertedScaleFill = Vector3.Scale(fillFullScale, scaleMask) +
                                 Vector3.Scale(Fill.transform.localScale, Vector3.one - scaleMask);
        var convertedScaleEmpty = Vector3.Scale(fillEmptyScale, scaleMask) +
                                  Vector3.Scale(Fill.transform.localScale, (Vector3.one - scaleMask));

        var scale = Vector3.Lerp(convertedScaleEmpty, convertedScaleFill, r);

        Fill.transform.localScale = scale;

        if (r <= 0f)
        {
            Fill.SetActive(false);
        }
    }
}
