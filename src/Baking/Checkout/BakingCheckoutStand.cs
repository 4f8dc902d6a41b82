/*
 * The bakery's counter. It keeps the cakes put on its checkout tray, is found through the
 * kitchen's object container, and, clicked with empty hands while cakes wait on it, begins the
 * sale of its checkout process.
 */
using System.Collections.Generic;
using Spawnpoints.Baking;
using UnityEngine;

namespace Baking.Checkout
{
    public class BakingCheckoutStand : Clickable
    {
        [SerializeField]
        private BakingCheckoutTray tray;

        public List<Cake> Cakes { get; } = new List<Cake>();

        public override void Awake()
        {
            base.Awake();
            Game.KitchenServices.ObjectContainer.RegisterObject(this);
            tray.MovableRegistered += movable =>
            {
                if (movable is Cake cake && !Cakes.Contains(cake))
                {
                    Cakes.Add(cake);
                }
            };
            tray.MovableUnregistered += movable => Cakes.Remove(movable as Cake);
        }

        public override void OnLeftClick()
        {
            var process = GetComponent<BakingCheckoutProcess>();
            if (Player.Me.ActiveMovable == null && !process.IsSelling && BakingCheckoutAnalyzer.IsAnyCakeOnCheckout())
            {
                process.BeginCheckoutProcess(this);
            }
        }

        private void OnDestroy()
        {
            Game.KitchenServices.ObjectContainer?.UnRegisterObject(this);
        }
    }
}
