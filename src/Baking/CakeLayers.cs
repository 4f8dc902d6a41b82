/*
 * The layer stack of a cake, bottom first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    public class CakeLayers : ICakeLayers
    {
        public event Action<CakeLayer> LayerPushed;
        public event Action<CakeLayer> LayerPopped;

        public List<CakeLayer> Layers { get; } = new List<CakeLayer>();

        public CakeLayer BottomLayer => Layers.FirstOrDefault();

        /// <summary>
        /// Layers are only pushed here, so whether the bottom one may be popped changes nothing.
        /// </summary>
        public CakeLayers(bool canPopBottomLayer)
        {
        }

        public void PushLayer(CakeLayer layer)
        {
            Layers.Add(layer);
            LayerPushed?.Invoke(layer);
        }

        public IEnumerable<T> FindLayersTopDown<T>() where T : CakeLayer
        {
            return Enumerable.Reverse(Layers).OfType<T>();
        }
    }
}
