/*
 * Base class that pairs a DisplayContext, which turns property values into text, with the
 * PropertyDescControllerSet that describes each property. Derived viewers pass both to the
 * protected constructor and read them back through read-only properties.
 */
using System.Diagnostics;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties
{
    /// <summary>
    /// What a property viewer shows its properties with: the display context and the property descriptions
    /// </summary>
    public abstract class PropertyViewerContext
    {
        /// <summary>
        /// Hidden from the debugger's field view; the Context and DescriptionSet properties show
        /// the same values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DisplayContext m_context;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PropertyDescControllerSet m_descriptionSet;

        protected PropertyViewerContext(DisplayContext context, PropertyDescControllerSet descriptionSet)
        {
            m_context = context;
            m_descriptionSet = descriptionSet;
        }

        public DisplayContext Context { [DebuggerStepThrough] get { return m_context; } }

        public PropertyDescControllerSet DescriptionSet { [DebuggerStepThrough] get { return m_descriptionSet; } }
    }
}
