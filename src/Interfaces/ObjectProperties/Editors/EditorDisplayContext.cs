using System.Diagnostics;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors
{
    /// <summary>
    /// Whether an editor may take no value
    /// </summary>
    public enum NullDisplayTypes
    {
        None,
        Mandatory
    }

    /// <summary>
    /// How property editors treat a missing value, and the viewer they are made for
    /// </summary>
    public sealed class EditorDisplayContext
    {
        public EditorDisplayContext(NullDisplayTypes nullDisplayType, string nullInputErrorText, ViewerContext viewerContext)
        {
            NullDisplayType = nullDisplayType;
            NullInputErrorText = nullInputErrorText;
            ViewerContext = viewerContext;
        }

        public NullDisplayTypes NullDisplayType { [DebuggerStepThrough] get; private set; }

        public string NullInputErrorText { [DebuggerStepThrough] get; private set; }

        public ViewerContext ViewerContext { [DebuggerStepThrough] get; private set; }
    }
}
