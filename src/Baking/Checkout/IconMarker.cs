/*
 * An icon shown over an object, such as the reaction over a sold cake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Baking.Checkout
{
    public class IconMarker : MonoBehaviour
    {
        public Transform Target { get; private set; }

        public void ShowOver(Transform target, Vector3 offset)
        {
            Target = target;
            transform.position = target.position + offset;
            gameObject.SetActive(true);
        }

        public void SetData(Sprite icon)
        {
            var image = GetComponent<Image>();
            if (image != null)
            {
                image.sprite = icon;
            }
        }
    }
}
