/*
 * Summarizes compare items as nested counts, either status then masked type or masked type then
 * status. Both public methods seed per-status entries with getStatusDictionary, count in one pass
 * over the items, and then call Trim to drop entries left empty or zero, so only groups that
 * actually occurred remain.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Compare;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public static class PairObjectOverviewHelper
    {
        /// <summary>
        /// Creates one entry for each of the five statuses and calls getItem once per key, so each
        /// status gets its own value; an item whose status is not among these makes the lookups
        /// below throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<CompareStatuses, T> getStatusDictionary<T>(Func<T> getItem)
        {
            return new Dictionary<CompareStatuses,T>(5)
            {
                    {CompareStatuses.Common, getItem()},
                    {CompareStatuses.LeftLonely, getItem()},
                    {CompareStatuses.RightLonely, getItem()},
                    {CompareStatuses.Modified, getItem()},
                    {CompareStatuses.CommonIgnoreCase, getItem()},
            };
        }

        private static void Trim<T1, T2>(this Dictionary<T1, T2> dictionary, Func<T2, bool> checkRemove)
        {
            // Keys are copied first because removing entries while enumerating Keys throws
            // InvalidOperationException.
            T1[] keys = new T1[dictionary.Count];
            dictionary.Keys.CopyTo(keys, 0);

            foreach (T1 key in keys)
                if (checkRemove(dictionary[key]))
                    dictionary.Remove(key);
        }

        public static Dictionary<CompareStatuses, Dictionary<int, int>> GetStatusGroupedOverview(this IEnumerable<IPairOverviewItem> items)
        {
            if (ReferenceEquals(items, null))
                throw new ArgumentNullException("items");

            Dictionary<CompareStatuses, Dictionary<int, int>> result =
                getStatusDictionary(() => new Dictionary<int, int>());

            foreach (IPairOverviewItem item in items)
            {
                var dictionary = result[item.Status];

                // The mask keeps bits 14 to 30, so types that differ only in other bits share a
                // counter: 0x00014003 and 0x00014001 both count under 0x00014000.
                var key = item.Type & 0x7fffc000;

                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, 1);
                }
                else
                {
                    dictionary[key]++;
                }
            }

            Trim(result, dict => dict.Count == 0);

            return result;
        }

        public static Dictionary<int, Dictionary<CompareStatuses, int>> GetTypeGroupedOverview(this IEnumerable<IPairOverviewItem> items)
        {
            if (ReferenceEquals(items, null))
                throw new ArgumentNullException("items");

            Dictionary<int, Dictionary<CompareStatuses, int>> result = new Dictionary<int, Dictionary<CompareStatuses, int>>();

            foreach (IPairOverviewItem item in items)
            {
                var key = item.Type & 0x7fffc000;

                Dictionary<CompareStatuses, int> dict;

                if (!result.TryGetValue(key, out dict))
                {
                    dict = getStatusDictionary(() => 0);
                    result.Add(key, dict);
                }

                dict[item.Status] ++;
            }

            // Only zero status counts are dropped here; every type key already exists because at
            // least one item had that type.
            foreach (var item in result)
                item.Value.Trim(objCount => objCount == 0);

            return result;
        }
    }
}
