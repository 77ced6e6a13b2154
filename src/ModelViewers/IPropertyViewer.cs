/*
 * Contract for a property viewer control that is initialized from a PropertyViewerContext. It has
 * settable layout orientation, a choice of tree, properties or both views, and the search levels
 * of its root node.
 */
using System.Windows.Forms;
using Quest.Common.Forms.ComponentModel;
using Quest.Common.Forms.Data.Grid;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Activation.Change.ObjectProperties;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.Tree.Viewer.Context;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public interface IPropertyViewer : IViewerControl
    {
        void Initialize(PropertyViewerContext context);
        TreeViewerViews View { get; set; }
        Orientation Orientation { get; set; }
        SearchLevels<string> RootNode { get; set; }
    }
}
