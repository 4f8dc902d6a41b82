/*
 * The hover panel's thermal state: the heat of the tracked product part, or the mass-weighted heat
 * of it and the parts merged into it, written each frame.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace CS.GUI
{
    public class GUIHoverProductThermalState : MonoBehaviour
    {
        [SerializeField] private TMP_Text heatLabel;

        private List<ProductPart> trackedParts = new List<ProductPart>();

        public void SetTrackedProductPart(ProductPart part, List<ProductPart> others = null)
        {
            trackedParts = part == null ? new List<ProductPart>() : new[] { part }.Concat(others ?? new List<ProductPart>()).Where(p => p != null).Distinct().ToList();
        }

        private void Update()
        {
            float mass = trackedParts.Sum(part => part.GetMass());
            heatLabel.text = mass > 0f ? (trackedParts.Sum(part => part.GetSummarizedHeat() * part.GetMass()) / mass).ToString("0") : string.Empty;
        }
    }
}
