/*
 * Plain data pairing a float rate with a list of gift IDs.
 */
using System.Collections.Generic;

namespace NSGiftSystem
{
    internal class GiftNodeElem
    {
        public float rate;

        public List<int> giftIDs;
    }
}
