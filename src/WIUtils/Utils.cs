/*
 * Small helpers. GetBitMask sets bit i of the mask for each index i: bit i % 32 of word i / 32, with
 * as many words as the highest index needs.
 */
using System.Collections.Generic;
using System.Linq;

namespace WIUtils
{
    public static class Utils
    {
        public static int[] GetBitMask(IEnumerable<int> indexes)
        {
            int[] mask = new int[indexes.Max() / 32 + 1];
            foreach (int index in indexes)
            {
                mask[index / 32] |= 1 << (index % 32);
            }
            return mask;
        }
    }
}
