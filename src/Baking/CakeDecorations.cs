/*
 * The items attached to a cake as decorations.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Baking
{
    public class CakeDecorations
    {
        public List<Component> AttachedItemsCollection { get; } = new List<Component>();
    }
}
