/*
 * Contract for a viewer whose items can be checked in several ways: all at once, none, toggled,
 * matched by a predicate or a filter collection, or limited to the current view. It also covers
 * selection settings, the depend-highlight color and syncing with a selected-object controller.
 */
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.Filters;
using System;
using System.Drawing;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public interface IObjectSelectionViewer
    {
        void CheckAllItems();
        void CheckItems(Predicate<ISearchLevelsDecorator<string>> predicate, bool uncheckExcluded);
        void CheckItems(FiltersCollection filter, bool uncheckExcluded);
        void CheckUncheckAll();
        void CheckUncheckItemsInCurrentView();
        void CheckItemsInCurrentView();
        void UncheckItemsInCurrentView();

        bool EnableSelection { get; set; }
        void SetSelectedController(SelectedObjectController controller);

        Color SelectedByDependHighlightColor { get; set; }

        void SyncSelectedObjects();
        void UncheckAllItems();
    }
}
