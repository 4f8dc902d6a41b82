/*
 * The hashtags in fashion today; clients favour them.
 */
using System.Collections.Generic;

namespace Baking
{
    public class BakingDayHashtags
    {
        public List<string> TodayHashtags { get; } = new List<string>();
    }
}
