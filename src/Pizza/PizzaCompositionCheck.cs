/*
 * Checks how products are spread over a pizza: the pizza is cut around its centre into slices of the
 * given angle, and the spread is proper when every slice holds a product, or with requireAllCuts
 * off, more than half of them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public static class PizzaCompositionCheck
    {
        public struct CompositionResult
        {
            public int Cuts;
            public int FilledCuts;
            public bool HasProperDistribution;
        }

        public static CompositionResult CheckProductsComposition(Vector3 center, Vector3 normal, List<IPizzaDecorationProduct> products, float cutsAngle, bool requireAllCuts)
        {
            Vector3 axisX = Vector3.Cross(normal, Mathf.Abs(normal.x) < 0.9f ? Vector3.right : Vector3.forward);
            Vector3 axisY = Vector3.Cross(normal, axisX);
            int cuts = Mathf.CeilToInt(360f / cutsAngle);
            int filledCuts = products.Select(product =>
            {
                Vector3 offset = product.transform.position - center;
                float angle = Mathf.Atan2(Vector3.Dot(offset, axisY), Vector3.Dot(offset, axisX)) * Mathf.Rad2Deg;
                return Mathf.FloorToInt((angle + 360f) % 360f / cutsAngle);
            }).Distinct().Count();
            return new CompositionResult
            {
                Cuts = cuts,
                FilledCuts = filledCuts,
                HasProperDistribution = requireAllCuts ? filledCuts >= cuts : filledCuts * 2 > cuts
            };
        }
    }
}
