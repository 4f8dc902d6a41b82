/*
 * A step done into a target container: the container is left holding the step's result products.
 */
using System;
using System.Collections.Generic;

namespace RecipesComponentData
{
    [Serializable]
    public class ActionWithTarget : Action
    {
        public SerializableContainer InputContainer = new SerializableContainer(0);

        public override void CountResult()
        {
            InputContainer.partStats = new List<ProductPartStats>(ResultProducts);
        }
    }
}
