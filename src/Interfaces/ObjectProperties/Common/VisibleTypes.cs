using System;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common
{
    /// <summary>
    /// Where a property is shown
    /// </summary>
    [Flags]
    public enum VisibleTypes
    {
        None = 0,
        Name = 1,
        Visible = 2,
        VisibleInProperties = 4
    }
}
