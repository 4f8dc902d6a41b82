/*
 * Shows a tray's contents: the insides object is shown while the tray holds something and is
 * filled up to the share of the maximum the contents weigh.
 */
using UnityEngine;

namespace Pizza
{
    public class BemarVisualComponent : MonoBehaviour
    {
        [SerializeField] private Transform insides;

        private BemarBase bemar;

        public void Setup(BemarBase bemarBase, int productID, BemarInsidesType insidesType, float gramsWeight)
        {
            bemar = bemarBase;
            insides.gameObject.SetActive(true);
        }

        public void UpdateVisualQuantity(BemarInsidesType insidesType, float gramsWeight)
        {
            var maximum = bemar != null ? bemar.BemarContains.CurrentContainsMaximumGramsWeight : PizzaBemarsConstants.BemarsVolumeCapacity;
            insides.localScale = new Vector3(1f, Mathf.Clamp01(gramsWeight / maximum), 1f);
        }

        public void ClearVisuals()
        {
            insides.gameObject.SetActive(false);
        }
    }
}
