/*
 * One cake-shaped hollow of a baking form. Clicked with a container of dough in hand, the dough
 * is poured in: the first pour creates the slot's cake from the cake prefab, initialized from the
 * slot's dimensions, and every part poured adds its product's milliliters to the cake's dough.
 * A saved cake of the slot is created again in it on load.
 */
using UnityEngine;

namespace Baking
{
    public class BakingFormDoughSlot : Clickable
    {
        public float maxFillAngle = 30f;

        public bool IsValidAngle()
        {
            return Vector3.Angle(transform.up, Vector3.up) <= maxFillAngle;
        }

        [SerializeField]
        private Cake cakePrefab;
        [SerializeField]
        private float widthCentimeters, depthCentimeters, maxHeightCentimeters;
        [SerializeField]
        private float preferredSecondsTime;
        [SerializeField]
        private string formTag;
        [SerializeField]
        private float portionCount = 1f;

        public Cake CurrentCake { get; private set; }

        public Cake CakePrefab => cakePrefab;

        public float FormMaximumHeightCentimeters => maxHeightCentimeters;

        public float FormMaxVolume => widthCentimeters * depthCentimeters * maxHeightCentimeters;

        public override void OnLeftClick()
        {
            var bowl = Player.Me.ActiveContainer;
            if (bowl == null || bowl.Parts.Count == 0)
            {
                return;
            }
            if (CurrentCake == null)
            {
                CurrentCake = Instantiate(cakePrefab, transform);
                CurrentCake.transform.localPosition = Vector3.zero;
                CurrentCake.Initialize(widthCentimeters, depthCentimeters, maxHeightCentimeters, preferredSecondsTime, formTag, portionCount);
                CurrentCake.SetIsInForm(this);
            }
            foreach (var part in bowl.Parts)
            {
                ((CakeDoughLayer)CurrentCake.Layers.BottomLayer).AddIngredient(part.ID, part.Quantity);
                DestroyImmediate(part.gameObject);
            }
        }

        /// <summary>
        /// Creates the slot's cake again from its save.
        /// </summary>
        public void LoadCake(CakeSave cakeSave)
        {
            CurrentCake = Instantiate(cakePrefab, transform);
            CurrentCake.transform.localPosition = Vector3.zero;
            CurrentCake.ApplySave(cakeSave);
            CurrentCake.SetIsInForm(this);
        }

        /// <summary>
        /// Lets the cake out of the form.
        /// </summary>
        public void PickCurrentCake()
        {
            var cake = CurrentCake;
            CurrentCake = null;
            cake.SetIsInForm(null);
        }
    }
}
