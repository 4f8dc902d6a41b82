/*
 * What one client of a counter sale bought, wanted and gave: the pastries' kind, portions, the
 * client's hashtags, the reactions for quality and decoration, and the income and score.
 */
using System.Collections.Generic;

namespace Baking.Checkout
{
    public class BakingCheckoutSoldPastriesData
    {
        public int ClientId { get; set; }
        public List<string> Hashtags { get; set; }
        public BakingClient.IdentifyCakeTypesByClient CakeType { get; set; }
        public int Portions { get; set; }
        public bool PastriesWasBought { get; set; }
        public Dictionary<SocialReactionType, int> SocialQualityReactions { get; set; }
        public Dictionary<SocialReactionType, int> SocialDecorationReactions { get; set; }
        public bool IsSocialDecorationScoreCalculated { get; set; }
        public float Income { get; set; }
        public float Score { get; set; }
    }
}
