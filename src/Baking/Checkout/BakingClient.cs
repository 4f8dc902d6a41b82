/*
 * A client at the bakery's counter. The client wants the kind of pastry that dominates the
 * counter, comes with a number of guests, one portion each, and takes cakes of that kind (any
 * cakes when there are none of it), in counter order, until they cover the guests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Baking.Checkout
{
    public class BakingClient
    {
        public enum IdentifyCakeTypesByClient
        {
            Cookies,
            Cake
        }

        /// <summary>
        /// The cakes a client takes.
        /// </summary>
        public class ClientCakesCollections
        {
            public List<Cake> cakes = new List<Cake>();
        }

        private IdentifyCakeTypesByClient requirementType;
        private List<Cake> attachedCakes = new List<Cake>();

        public int ID { get; }
        public List<string> hashtagsDemand;
        public List<Guest> Guests { get; } = new List<Guest>();
        public ClientCakesCollections SelectedCakesCollection { get; } = new ClientCakesCollections();
        public bool ShouldBought { get; private set; }

        public BakingClient(int id, List<string> hashtags)
        {
            ID = id;
            hashtagsDemand = hashtags;
        }

        public IdentifyCakeTypesByClient GetRequirementType() => requirementType;

        public void GenerateRequirements(List<Cake> cakes)
        {
            requirementType = BakingCheckoutAnalyzer.GetDominant(cakes);
        }

        public void GenerateGuests(List<string> hashtags, List<Cake> cakes)
        {
            var attributes = Game.Configurations.Baking.Common.CheckoutAttributes;
            int count = Random.Range(attributes.BakingClientMinGuests, attributes.BakingClientMaxGuests + 1);
            for (int i = 0; i < count; i++)
            {
                Guests.Add(new Guest());
            }
        }

        public void AttachCakes(List<Cake> cakes)
        {
            float threshold = Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold;
            attachedCakes = cakes.Where(cake => (cake.CurrentPortionCount > threshold) == (requirementType == IdentifyCakeTypesByClient.Cake)).ToList();
            if (attachedCakes.Count == 0)
            {
                attachedCakes = cakes.ToList();
            }
        }

        public void GenerateSelectedCakesList()
        {
            float portions = 0;
            foreach (var cake in attachedCakes.TakeWhile(_ => portions < Guests.Count))
            {
                SelectedCakesCollection.cakes.Add(cake);
                portions += cake.WholeStackCurrentRoundedPortionCount;
            }
            ShouldBought = SelectedCakesCollection.cakes.Count > 0;
        }

        /// <summary>
        /// How many of the hashtags the client wants.
        /// </summary>
        public int CheckHashtagsMet(List<string> hashtags)
        {
            return hashtags.Count(hashtagsDemand.Contains);
        }
    }
}
