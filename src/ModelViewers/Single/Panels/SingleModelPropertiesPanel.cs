/*
 * A properties panel for a single model, built by passing a new ModelTreeViewer to the
 * PropertiesPanel base.
 */
using Quest.Schema.Common.UI.ModelViewers.Panels;

namespace Quest.Schema.Common.UI.ModelViewers.Single.Panels
{
    public sealed class SingleModelPropertiesPanel : PropertiesPanel
    {
        public SingleModelPropertiesPanel() : 
            base(new ModelTreeViewer())
        { }
    }
}
