/*
 * Holds the saved filter layout of a tree: hidden filters, collapsed filters and a collection of
 * hidden items. None of the three is ever null, because both constructors replace a missing value
 * with an empty one. The getters hand out the live instances, so callers change the layout in
 * place. The nested Formatter, attached through SerializableFormatter, writes and reads the three
 * parts as one binary record.
 */
using System.Collections.Generic;
using Quest.Shared.Serialization;
using Quest.Shared;
using Quest.Schema.Common.UI.Interfaces.Filters;

namespace Quest.Schema.Common.UI.Filters
{
    /// <summary>
    /// Contains current filter layout of the control.
    /// </summary>
    [SerializableFormatter(typeof(Formatter))]
    public sealed class TreeFiltersLayout
    {
        #region Formatter

        private sealed class Formatter
            : CompatibilityByteClassFormatter<TreeFiltersLayout>
        {
            /// <summary>
            /// Formatters are looked up once per Formatter instance. The list formatter serves both
            /// the hidden and the collapsed filters.
            /// </summary>
            private readonly Formatter<List<FilterInfo>> m_listFormatter;
            private readonly Formatter<FiltersCollection> m_collectionFormatter;

            #region .ctor

            public Formatter()
            {
                m_listFormatter = Formatters.GetFormatter<List<FilterInfo>>();
                m_collectionFormatter = Formatters.GetFormatter<FiltersCollection>();
            }
            #endregion

            /// <summary>
            /// The write order is hidden filters, collapsed filters, hidden items.
            /// ProtectedDeserializeFrom reads in the same order, so both methods must change
            /// together or saved layouts are read into the wrong parts.
            /// </summary>
            protected override void ProtectedSerializeTo(
                TreeFiltersLayout value,
                System.IO.BinaryWriter writer)
            {
                this.m_listFormatter.SerializeTo(value.HiddenFilters, writer);
                this.m_listFormatter.SerializeTo(value.CollapsedFilters, writer);
                this.m_collectionFormatter.SerializeTo(value.HiddenItems, writer);
            }

            /// <summary>
            /// The compatibility byte is not consulted: every saved layout is read with the one
            /// current record shape.
            /// </summary>
            protected override TreeFiltersLayout ProtectedDeserializeFrom(
                byte compatibility,
                System.IO.BinaryReader reader)
            {
                List<FilterInfo> hiddenFilters = this.m_listFormatter.DeserializeFrom(reader);
                List<FilterInfo> collapsedFilters = this.m_listFormatter.DeserializeFrom(reader);
                FiltersCollection hiddenItems = this.m_collectionFormatter.DeserializeFrom(reader);

                // If any part reads back as null, the constructor substitutes an empty list or
                // collection.
                return new TreeFiltersLayout(hiddenFilters, collapsedFilters, hiddenItems);
            }

            protected override byte GetCompatibilityVersion(TreeFiltersLayout value)
            {
                // Every layout is written with compatibility version 0.
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Readonly and set only in the constructors, so a layout keeps the same three instances
        /// for its whole life.
        /// </summary>
        private readonly List<FilterInfo> m_hiddenFilters;
        private readonly List<FilterInfo> m_collapsedFilters;
        private readonly FiltersCollection m_hiddenItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeFiltersLayout"/> class.
        /// </summary>
        public TreeFiltersLayout()
        {
            this.m_hiddenFilters = new List<FilterInfo>();
            this.m_collapsedFilters = new List<FilterInfo>();
            this.m_hiddenItems = new FiltersCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeFiltersLayout"/> class.
        /// </summary>
        /// <param name="hiddenFilters">The hidden filters.</param>
        /// <param name="collapsedFilters">The collapsed filters.</param>
        /// <param name="hiddenItems">The hidden items.</param>
        /// <remarks>All parameters can be null (in that case empty list is used).</remarks>
        public TreeFiltersLayout(
            List<FilterInfo> hiddenFilters,
            List<FilterInfo> collapsedFilters,
            FiltersCollection hiddenItems)
        {
            // For example, new TreeFiltersLayout(null, list, null) keeps list as the collapsed
            // filters and creates empty hidden filters and hidden items.
            m_hiddenFilters = hiddenFilters ?? new List<FilterInfo>();
            m_collapsedFilters = collapsedFilters ?? new List<FilterInfo>();
            m_hiddenItems = hiddenItems ?? new FiltersCollection();
        }

        /// <summary>
        /// Gets the list of hidden filters.
        /// </summary>
        /// <value>The list.</value>
        public List<FilterInfo> HiddenFilters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_hiddenFilters; }
        }

        /// <summary>
        /// Gets the list of collapsed filters/
        /// </summary>
        /// <value>The list.</value>
        public List<FilterInfo> CollapsedFilters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_collapsedFilters; }
        }

        /// <summary>
        /// Gets the collection of hidden items.
        /// </summary>
        /// <value>The collection.</value>
        public FiltersCollection HiddenItems
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_hiddenItems; }
        }
    }
}
