/*
 * The stand-in tool of topping decoration: how many pieces one stroke is predicted to put down.
 */
using System;

namespace Pizza.Decoration
{
    [Serializable]
    public class FakedToppingDecorationTool
    {
        public int PredictedInstancesCount;
    }
}
