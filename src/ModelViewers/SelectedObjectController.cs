/*
 * Holds the shared selection as a SelectedObjectCollection and raises CollectionChanged after each
 * call that changes it. SelectItems and ClearItems report only the objects they actually added,
 * retyped or removed, tagged with the caller's name. Initialize and the SyncObjects overloads
 * replace the whole collection and report a Refresh with a null initiator and the full new
 * contents. Both SyncObjects overloads funnel into sync, which rebuilds the collection through a
 * levels mapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// The selected (checked) objects shared by the viewers: each viewer selects and clears objects under its
    /// own name and follows the changes the others make through <see cref="CollectionChanged"/>.
    /// </summary>
    public sealed class SelectedObjectController : IEnumerable<SelectedObject>
    {
        public event EventHandler<SelectedObjectCollectionChangedEventArgs> CollectionChanged;

        private void OnCollectionChanged(string initiator, List<SelectedObject> items, SelectedObjectControllerChangeType changeType)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            var handler = CollectionChanged;
            if (!ReferenceEquals(handler, null))
                handler(this, new SelectedObjectCollectionChangedEventArgs(initiator, items, changeType));
        }

        /// <summary>
        /// Replaced rather than changed in place by Initialize and sync, so code holding an earlier
        /// Collection reference keeps the old contents.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SelectedObjectCollection m_collection = new SelectedObjectCollection();

        public SelectedObjectCollection Collection
        {
            [DebuggerStepThrough]
            get { return m_collection; }
        }

        public int Count
        {
            [DebuggerStepThrough]
            get { return m_collection.Count; }
        }

        public bool IsEmpty
        {
            [DebuggerStepThrough]
            get { return m_collection.Count == 0; }
        }

        /// <summary>
        /// Adds the objects, or changes how an object already there was selected.
        /// </summary>
        public void SelectItems(string initiator, params SelectedObject[] items)
        {
            // Collects only effective changes, so a call that changes nothing raises no event.
            var changed = new List<SelectedObject>();
            foreach (SelectedObject item in items)
            {
                SelectedObject old;
                // New levels are appended at the end. An existing entry with a different
                // SelectType is replaced at its own index, so it keeps its place; for example, an
                // object held as SelectedByDepend that the user now checks becomes Selected. The
                // same levels with the same type are skipped.
                if (!m_collection.TryGetValue(item.Levels, out old))
                    m_collection.Add(item);
                else if (old.SelectType != item.SelectType)
                    m_collection[m_collection.IndexOf(old)] = item;
                else
                    continue;
                changed.Add(item);
            }
            if (changed.Count != 0)
                OnCollectionChanged(initiator, changed, SelectedObjectControllerChangeType.Added);
        }

        public void ClearItems(string initiator, params SearchLevels<string>[] levels)
        {
            var removed = new List<SelectedObject>();
            // Levels that are not selected are ignored; levels repeated in the array are removed
            // once, since the second lookup finds nothing.
            foreach (SearchLevels<string> item in levels)
            {
                SelectedObject old;
                if (m_collection.TryGetValue(item, out old))
                {
                    m_collection.Remove(item);
                    // The removed SelectedObject goes into the event rather than just its levels,
                    // so handlers still see its Type and SelectType.
                    removed.Add(old);
                }
            }
            if (removed.Count != 0)
                OnCollectionChanged(initiator, removed, SelectedObjectControllerChangeType.Removed);
        }

        /// <summary>
        /// Sets the selected objects to a copy of the collection.
        /// </summary>
        public void Initialize(SelectedObjectCollection collection)
        {
            // A null collection is rejected before anything changes.
            if (ReferenceEquals(collection, null))
                throw new ArgumentNullException("collection");

            // Cloned so that later changes to the caller's collection and to this selection stay
            // apart; a Refresh is raised even when the contents are the same as before.
            m_collection = collection.Clone();
            // The event gets its own list of the new contents and a null initiator, so no viewer
            // takes it for a change it made itself.
            OnCollectionChanged(null, new List<SelectedObject>(m_collection), SelectedObjectControllerChangeType.Refresh);
        }

        /// <summary>
        /// Keeps the selected objects which are among the objects, none when they are null.
        /// </summary>
        public void SyncObjects(IEnumerable<ISearchLevelsDecorator<string>> objects)
        {
            // Null objects give an empty set, so every selected object is dropped; the HashSet
            // relies on the equality and hash code of SearchLevels<string> for its membership
            // checks.
            var levels = ReferenceEquals(objects, null)
                ? new HashSet<SearchLevels<string>>()
                : new HashSet<SearchLevels<string>>(objects.Select(item => item.Levels));
            // Levels still present map to themselves and all others map to null, which sync drops.
            sync(item => levels.Contains(item) ? item : null);
        }

        /// <summary>
        /// Gives each selected object the levels the normalizer returns for its own, and drops it where they
        /// are null. (Generic so that <c>SyncObjects(null)</c> binds to the other overload.)
        /// </summary>
        public void SyncObjects<TLevels>(Func<SearchLevels<string>, TLevels> normalizer)
            where TLevels : SearchLevels<string>
        {
            if (ReferenceEquals(normalizer, null))
                throw new ArgumentNullException("normalizer");

            sync(item => normalizer(item));
        }

        private void sync(Func<SearchLevels<string>, SearchLevels<string>> normalizer)
        {
            // Built aside, so m_collection is replaced only when something changed; otherwise the
            // original collection stays as it is.
            var synced = new SelectedObjectCollection();
            bool changed = false;
            foreach (SelectedObject item in m_collection)
            {
                SearchLevels<string> levels = normalizer(item.Levels);
                // An item is dropped when the mapping gives null, or when it maps onto levels an
                // earlier item already took; for example, if A and B both map to C, only A's entry
                // is kept, now under C.
                if (ReferenceEquals(levels, null) || synced.Contains(levels))
                {
                    changed = true;
                    continue;
                }
                // When the mapped levels compare equal with ==, the item is kept as it is;
                // otherwise it is rebuilt with the new levels and its old SelectType and Type.
                if (levels == item.Levels)
                {
                    synced.Add(item);
                }
                else
                {
                    synced.Add(new SelectedObject(levels, item.SelectType, item.Type));
                    changed = true;
                }
            }

            // A Refresh is raised only when an item was dropped or rebuilt, and the kept items
            // stay in their old order.
            if (changed)
            {
                m_collection = synced;
                OnCollectionChanged(null, new List<SelectedObject>(m_collection), SelectedObjectControllerChangeType.Refresh);
            }
        }

        public IEnumerator<SelectedObject> GetEnumerator()
        {
            // An enumeration under way fails on its next step if SelectItems or ClearItems changes
            // the collection in place, but keeps going over the old contents if Initialize or sync
            // replaces it.
            return m_collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
