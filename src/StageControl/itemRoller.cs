/*
 * Rolls which item drops. The current path first picks healing or SP with a fixed chance, then a
 * size from a rate pool, and parses the joined text into a DropItem value. SizePool is one static
 * object shared by every caller, so RollDefaultItemAll must load the pool for the chosen type
 * before RollSize reads it. An older list-based roll sits beside this path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CharController;
using Newtonsoft.Json.Linq;

namespace StageControl
{
    public class itemRoller
    {
        /// <summary>
        /// Chance that RollType picks healing; every other roll gives SP.
        /// </summary>
        public static float HealingItemRate = 0.05f;
        public static float SPItemRate = 0.95f;

        public class Pool
        {
            public float smallRate, mediumRate, largeRate;

            public Pool()
            {
                smallRate = 0.8f;
                mediumRate = 0.17f;
                largeRate = 0.03f;
            }

            public void MakeHealingPool()
            {
                smallRate = 0.85f;
                mediumRate = 0.12f;
                largeRate = 0.03f;
            }

            public void MakeSPPool()
            {
                smallRate = 0.55f;
                mediumRate = 0.35f;
                largeRate = 0.1f;
            }
        }

        /// <summary>
        /// Shared by all callers and overwritten on every RollDefaultItemAll call.
        /// </summary>
        public static Pool SizePool = new Pool();

        #region obsolete
        public static DropItem result;

        public static dropItemResult RollItemAll( List<dropItemPool> itemList)
        {
            dropItemResult result = new dropItemResult();
            if (itemList == null)
            {
                return null;
            }
            // One seed is drawn and compared with every entry, and the first entry whose dropRate
            // exceeds it wins. Example: with rates 0.2 then 0.6, a seed of 0.4 picks the second
            // entry, and a seed of 0.7 falls through to the last entry.
            float seed = UnityEngine.Random.Range(0f, 1f);

            foreach (dropItemPool dropRateList in itemList)
            {
                if (getDropRate(dropRateList.dropRate, seed))
                {
                    result.item = dropRateList.item;
                    // Random.Range on ints excludes its upper bound, hence the +1; min 2 and max 4
                    // give 2, 3 or 4.
                    result.qty = getRandomQty(dropRateList.dropMinQty, dropRateList.dropMaxQty + 1);

                    return result;
                }
            }

            // Fallback when no rate beats the seed; it needs at least one entry in the list.
            result.item = itemList[itemList.Count - 1].item;
            result.qty = getRandomQty(itemList[itemList.Count - 1].dropMinQty, itemList[itemList.Count - 1].dropMaxQty + 1);

            return result;

        }
        #endregion

        #region new dropping system
        public static DropItem RollItemAll()
        {
            DropItem item = RollDefaultItemAll();
            return item;
        }

        public static DropItem RollDefaultItemAll()
        {
            string itemType = RollType();
            if (itemType.CompareTo("heal_") == 0)
            {
                SizePool.MakeHealingPool();
                itemType += RollSize();
            }
            else
            {
                SizePool.MakeSPPool();
                itemType += RollSize();
            }

            // Parsing succeeds only if DropItem declares a member spelled exactly like the joined
            // text, such as heal_ followed by s.
            return (DropItem)Enum.Parse(typeof(DropItem), itemType);
        }

        public static string RollType()
        {
            return getRandomPercentage(HealingItemRate) ? "heal_" : "sp_";
        }

        /// <summary>
        /// Each size gets its own fresh roll, and sizes are tried from largest down. With the SP
        /// pool, large is 0.1, medium is 0.9 × 0.35 = 0.315, and small gets the remaining 0.585.
        /// </summary>
        public static string RollSize()
        {
            if (getRandomPercentage(SizePool.largeRate))
            {
                return "l";
            }
            else if (getRandomPercentage(SizePool.mediumRate))
            {
                return "m";
            }
            else
            {
                return "s";
            }
        }

        #endregion
        #region tools

        public static int getRandomQty(int min, int max)
        {
            // Quantities below 1 are raised to 1; for example, min 0 and max 3 become Range(1, 3),
            // which gives 1 or 2.
            if (min < 1)
            {
                min = 1;
            }

            int rQty = UnityEngine.Random.Range(min, max);

            return rQty;
        }

        public static bool getRandomPercentage(float percentage)
        {
            //10% = 0.10f

            float seed = UnityEngine.Random.Range(0.0f, 1.0f);

            // Random.Range on floats includes both ends, so a percentage of 1 always passes.
            if (seed <= percentage)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The test is strictly greater, so a rate equal to the seed fails.
        /// </summary>
        public static bool getDropRate(float DropRate, float seed)
        {
            return DropRate > seed;
        }
        #endregion
    }
}
