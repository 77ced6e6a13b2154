/*
 * A KeyedCollection of SelectedObject keyed by each item's Levels. GetKeyForItem supplies the key,
 * TryGetValue looks a key up without throwing, and Clone copies the items into a new collection in
 * the same order.
 */
using System.Collections.ObjectModel;

using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// The selected objects in the order of their selection, keyed by their levels.
    /// </summary>
    public sealed class SelectedObjectCollection : KeyedCollection<SearchLevels<string>, SelectedObject>
    {
        public bool TryGetValue(SearchLevels<string> levels, out SelectedObject item)
        {
            // An absent key gives false and a null item instead of the KeyNotFoundException the
            // indexer would throw.
            if (Contains(levels))
            {
                item = this[levels];
                return true;
            }
            item = null;
            return false;
        }

        public SelectedObjectCollection Clone()
        {
            var clone = new SelectedObjectCollection();
            foreach (SelectedObject item in this)
            {
                // Only the collection is new; the clone holds the same SelectedObject instances,
                // whose fields are read-only.
                clone.Add(item);
            }
            return clone;
        }

        protected override SearchLevels<string> GetKeyForItem(SelectedObject item)
        {
            return item.Levels;
        }
    }
}
