using System.Diagnostics;

using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// A row of the objects grid: an object of the model which the user may check.
    /// </summary>
    public abstract class ObjRecord : ISearchLevelsDecorator<string>
    {
        /// <summary>
        /// Whether the object is checked.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Whether the object is checked because a checked object depends on it.
        /// </summary>
        public bool ByDepend { get; set; }

        public virtual bool CanCheck
        {
            [DebuggerStepThrough]
            get { return true; }
        }

        public abstract SearchLevels<string> Levels { get; }

        /// <summary>
        /// The type index of the object.
        /// </summary>
        public abstract int Type { get; }
    }
}
