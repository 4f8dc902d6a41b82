/*
 * A cake's stack of layers, bottom first, announcing every pushed and popped layer.
 */
using System;
using System.Collections.Generic;

namespace Baking
{
    public interface ICakeLayers
    {
        event Action<CakeLayer> LayerPushed;
        event Action<CakeLayer> LayerPopped;

        List<CakeLayer> Layers { get; }

        CakeLayer BottomLayer { get; }

        void PushLayer(CakeLayer layer);

        IEnumerable<T> FindLayersTopDown<T>() where T : CakeLayer;
    }
}
