/*
 * The reactions that a cake of one complexity hashtag gets for its decoration.
 */
using System;
using System.Collections.Generic;

namespace Baking
{
    [Serializable]
    public class CakeComplexityReaction
    {
        public string ComplexityTag;
        public List<SocialReactionType> Reactions = new List<SocialReactionType>();
    }
}
