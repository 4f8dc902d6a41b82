/*
 * A part of a cake's behaviour on the cake's object, told which cake owns it and when the cake
 * is initialized and deinitialized.
 */
using UnityEngine;

namespace Baking
{
    public abstract class CakeComponent : MonoBehaviour
    {
        public Cake OwnerCake { get; private set; }

        public void SetOwnerCake(Cake cake)
        {
            OwnerCake = cake;
        }

        public virtual void Initialize(Cake cake)
        {
        }

        public virtual void AfterInitialized(Cake cake)
        {
        }

        public virtual void Deinitialize()
        {
        }
    }
}
