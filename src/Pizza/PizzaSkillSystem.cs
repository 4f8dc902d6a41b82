/*
 * Extends the base skill system with an inspector list that pairs each perk with an icon and a
 * super flag. Only perks that have an entry in that list are offered. In pizza sandbox mode, each
 * perk's EnabledInSandbox flag replaces its purchase state and also filters the offered list.
 * Lookups scan the list in order and return the first match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public class PizzaSkillSystem : SkillSystem
    {
        #region Custom editor objects

        [SerializeField]
        private List<PerkData> perkDataCollection = null;

        [System.Serializable]
        private class PerkData
        {
            public BasicPerk TargetPerk => targetPerk;
            public Sprite PerkIcon => perkIcon;
            public bool IsSuper => superPerk;

            [SerializeField]
            private BasicPerk targetPerk = null;

            [SerializeField]
            private Sprite perkIcon = null;

            [SerializeField]
            private bool superPerk = false;
        }

        #endregion
        #region Public Context

        /// <summary>
        /// Casts the shared base-class instance, so this is null when that instance is a different
        /// SkillSystem subclass.
        /// </summary>
        public static PizzaSkillSystem Me => LanleTix.TemporalSingleton<SkillSystem>.Me as PizzaSkillSystem;

        public override bool IsPerkBought(int perkID)
        {
            // In sandbox mode, a perk in this list counts as bought exactly when EnabledInSandbox
            // is set. IDs not in the list fall through to the base check.
            if (Game.KitchenRoutines.GameState.HasFlag(GameState.PizzaSandbox) && TryGetPerk(perkID, out BasicPerk perk))
            {
                return perk.EnabledInSandbox;
            }
            else
            {
                return base.IsPerkBought(perkID);
            }
        }

        public Sprite GetPerkSprite(BasicPerk basicPerk) => FindPerkData(basicPerk)?.PerkIcon;

        public bool TryGetPerk(int id, out BasicPerk perk)
        {
            perk = FindPerkData(id)?.TargetPerk;
            return perk != null;
        }

        public List<BasicPerk> GetAvailablePerks()
        {
            if (Game.KitchenRoutines.GameState.HasFlag(GameState.PizzaSandbox))
            {
                // The base perks list is first narrowed to perks that have inspector data, then to
                // those enabled in the sandbox.
                return perks.FindAll(element => FindPerkData(element) != null).Where(p => p.EnabledInSandbox).ToList();
            }
            else
            {
                return perks.FindAll(element => FindPerkData(element) != null);
            }
        }

        public bool IsSuperPerk(BasicPerk perk)
        {
            // A perk with no entry counts as not super.
            return perkDataCollection.Find(element => element.TargetPerk == perk)?.IsSuper ?? false;
        }

        #endregion
        #region Context

        private PerkData FindPerkData(int basicPerkID)
        {
            return perkDataCollection.Find(element => element.TargetPerk.ID == basicPerkID);
        }
        private PerkData FindPerkData(BasicPerk basicPerk)
        {
            return perkDataCollection.Find(element => element.TargetPerk == basicPerk);
        }

        #endregion
    }
}
