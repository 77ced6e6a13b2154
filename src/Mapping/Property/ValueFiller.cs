/*
 * Holds the mapping property info and value list that derived editor fillers read through Info and
 * Values; both stay null until Initialize is called.
 */
using System.Diagnostics;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;

namespace Quest.Schema.Common.UI.Mapping.Property
{
    /// <summary>
    /// Base class for creators of editors
    /// </summary>
    public abstract class ValueFiller : RepositoryItemsFiller
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MappingPropertyInfo m_info;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MappingValuesList m_values;
        public MappingPropertyInfo Info
        {
            [DebuggerStepThrough]
            get { return m_info; }
        }

        public MappingValuesList Values
        {
            [DebuggerStepThrough]
            get { return m_values; }
        }

        /// <summary>
        /// Neither argument is null-checked, and a later call replaces both references, so Info and
        /// Values reflect only the most recent call.
        /// </summary>
        public void Initialize(MappingPropertyInfo info, MappingValuesList values)
        {
            m_info = info;
            m_values = values;
        }
    }
}
