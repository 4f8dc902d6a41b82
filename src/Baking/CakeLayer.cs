/*
 * One layer of a cake's stack, with its volume; VolumeChanged fires when the volume changes.
 */
using System;
using System.Collections.Generic;

namespace Baking
{
    public abstract class CakeLayer
    {
        public event Action VolumeChanged;

        public abstract float MillilitersVolume { get; }

        public abstract Dictionary<string, float> GetHashtags();

        public abstract CakeLayerSave Save();

        public abstract void Load(CakeLayerSave save);

        protected void InvokeVolumeChanged()
        {
            VolumeChanged?.Invoke();
        }
    }
}
