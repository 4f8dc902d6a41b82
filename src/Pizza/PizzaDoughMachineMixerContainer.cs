/*
 * The mixer bowl of the pizza dough machine: the products put in (a held part, or a take of a held
 * stock) wait in it by weight; clicked with empty hands it mixes them into a dough of its volume
 * level, which it puts on its dough spot; a mix of no dough type makes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    public class PizzaDoughMachineMixerContainer : Container
    {
        [SerializeField] private SpawnPoint doughSpawnPoint;
        [SerializeField] private int volumeLevel = 1;

        public Dictionary<int, float> Ingredients { get; } = new Dictionary<int, float>();

        public override void OnLeftClick()
        {
            IMovable held = Player.Me.ActiveMovable;

            if (held is ProductPart part)
            {
                Add(part.ID, part.Quantity);
                ActionsManager.Me.Remove(part);
            }
            else if (held is InfiniteProduct stock)
            {
                Add(stock.ID, stock.Quantity);
            }
            else if (held == null && Ingredients.Count > 0 && !doughSpawnPoint.IsBusy)
            {
                PizzaDough dough = PizzaHelpers.TryCreatePizzaDoughStats(Ingredients, out _, out _, out _) ? new PizzaGenerator(Game.Configurations.Pizza.PizzaGenerator).GenerateDough(new Dictionary<int, float>(Ingredients), volumeLevel) : null;
                Ingredients.Clear();

                if (dough != null)
                {
                    doughSpawnPoint.RegisterMovable(dough, false, false);
                }
            }
        }

        private void Add(int id, float quantity)
        {
            Ingredients.TryGetValue(id, out float current);
            Ingredients[id] = current + quantity;
        }
    }
}
