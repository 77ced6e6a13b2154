/*
 * Holds the fixed display settings for a single-property viewer: which property parts are visible,
 * whether system columns show and which context states are enabled. The display context and
 * description set go to the base class, and the other values are read-only after construction.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;

namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Single
{
  public sealed class SinglePropertyViewerContext :
    PropertyViewerContext
  {
    private readonly VisibleTypes m_propertyVisibleTypes;
    private readonly PropertyContextStates m_enabledContextStates;
    private readonly bool m_systemColumnsVisible;

    public SinglePropertyViewerContext(PropertyDescControllerSet descSet, DisplayContext context, VisibleTypes propertyVisibleTypes, bool systemColumnsVisible, PropertyContextStates enabledContextStates)
      : base(context, descSet)
    {
      this.m_enabledContextStates = enabledContextStates;
      // Name is always added, so the name stays visible even if the caller passes no flags.
      this.m_propertyVisibleTypes = propertyVisibleTypes | VisibleTypes.Name;
      this.m_systemColumnsVisible = systemColumnsVisible;
    }

    public VisibleTypes PropertyVisibleTypes
    {
      get
      {
        return this.m_propertyVisibleTypes;
      }
    }

    /// <summary>
    /// Returns the flag given to the constructor unchanged.
    /// </summary>
    public bool SytemColumnsVisible
    {
      get
      {
        return this.m_systemColumnsVisible;
      }
    }

    /// <summary>
    /// Holds exactly the states passed in, with no flags added.
    /// </summary>
    public PropertyContextStates EnabledContextStates
    {
      get
      {
        return this.m_enabledContextStates;
      }
    }
  }
}
