using System.Diagnostics;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common
{
    /// <summary>
    /// The display context of one object's properties: the other properties of the object are read through the holder
    /// </summary>
    public sealed class PropertyDisplayContext
    {
        public PropertyDisplayContext(DisplayContext context, IPropertyHolder properties, ViewerContext viewerContext)
        {
            Context = context;
            Properties = properties;
            ViewerContext = viewerContext;
        }

        public DisplayContext Context { [DebuggerStepThrough] get; private set; }

        public IPropertyHolder Properties { [DebuggerStepThrough] get; private set; }

        public ViewerContext ViewerContext { [DebuggerStepThrough] get; private set; }
    }
}
