using System.Diagnostics;

using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// An object of the model which is selected (checked): its levels, its type and how it was selected.
    /// </summary>
    public sealed class SelectedObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SearchLevels<string> m_levels;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SelectTypes m_selectType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_type;

        public SelectedObject(SearchLevels<string> levels, SelectTypes selectType, int type)
        {
            m_levels = levels;
            m_selectType = selectType;
            m_type = type;
        }

        public SearchLevels<string> Levels
        {
            [DebuggerStepThrough]
            get { return m_levels; }
        }

        public SelectTypes SelectType
        {
            [DebuggerStepThrough]
            get { return m_selectType; }
        }

        public bool ByDepend
        {
            [DebuggerStepThrough]
            get { return m_selectType == SelectTypes.SelectedByDepend; }
        }

        /// <summary>
        /// The type index of the object.
        /// </summary>
        public int Type
        {
            [DebuggerStepThrough]
            get { return m_type; }
        }
    }
}
