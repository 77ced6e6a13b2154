/*
 * Wires the library's search control to the in-memory example model. One ModelSearch object serves
 * as the search engine, the progress controller and the target controller. It walks the model's
 * objects and then their columns, keeps those of checked types that match the text options, and
 * returns each hit as levels of schema, parent and name. Two grid controllers define the columns
 * of the results and of the selected objects. Both use a type column that shows localized type
 * names with images. All of this is set up in OnDIContainerActivated, once the services it reads
 * are available.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.Searching;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Search": the object search over the example's model, with the host's search engine, progress
    /// controller, one target, the types offered and the search history in a file under the user's temp directory
    /// </summary>
    class SearchPage : SchemaBaseControl
    {
        /// <summary>
        /// Columns are searched as the Column type under Table. This one instance is offered in the
        /// type set and is also used for every object that has a parent.
        /// </summary>
        static readonly SearchObjType s_column = new SearchObjType(ExampleSchemaService.Column, ExampleSchemaService.Table);

        readonly SearchingControl m_searching = new SearchingControl { Dock = DockStyle.Fill, Mode = SearchInstanceEditorMode.AdvancedSearch };

        public SearchPage()
        {
            Controls.Add(m_searching);
        }

        protected override void OnDIContainerActivated()
        {
            var host = new ModelSearch();
            var types = new[] { ExampleSchemaService.Table, ExampleSchemaService.View, ExampleSchemaService.Procedure }
                .Select(t => new SearchObjType(t)).Concat(new[] { s_column }).ToList();
            m_searching.InitializeSearchController(host);
            m_searching.InitializeProgressController(host);
            m_searching.InitializeTargetController(host);
            m_searching.InitializeSetController(new ObjTypeSetDialogFormController(types, new SearchObjTypeFilterSet(types)));
            m_searching.InitializeSearchedObjectsGridViewController(new ResultsGridController(Platform));
            m_searching.InitializeSelectedObjectsGridViewController(new BufferGridController(DIContainer.Get<SchemaService>(), DIContainer.Get<SchemaUIService>()));
            m_searching.HistoryButtonVisible = true;
            // History is kept in a fixed file in the user's temp directory, so every run under
            // that user shares it.
            m_searching.InitializeHistoryPath(Path.Combine(Path.GetTempPath(), "Quest.Schema.Common.UI.Example.SearchHistory.xml"), false);
        }

        /// <summary>
        /// A type column showing the type's name and icon
        /// </summary>
        static GridColumn TypeColumn(SchemaService schema, SchemaUIService ui, ImageList images, RepositoryItemCollection repositoryItems, int visibleIndex)
        {
            // The editor's items come from the type localizer for every type index in the schema,
            // and their images come from the host's image list.
            var editor = DEColumnEditor.CreateWithFillImages(repositoryItems, new ImageHost(images), DEColumnEditorConfig.Images,
                new RepositoryItemsLocalizeFiller<int>(ui.GetTypeLocalizer(), schema.Types.GetAllIndexes()));
            return new GridColumn { FieldName = "Type", Caption = "Type", ColumnEdit = editor, Visible = true, VisibleIndex = visibleIndex, Width = 100 };
        }

        /// <summary>
        /// The host's search engine on the one target, the in-memory model: the objects of the checked types whose
        /// name, or script by the text options, holds the text as the name modifier says; it runs at once
        /// </summary>
        class ModelSearch : SearchControllerBase, IProgressController, ITargetsController
        {
            /// <summary>
            /// The accessors ignore handlers, and the event never fires, because every type is
            /// always reported visible.
            /// </summary>
            public event EventHandler VisibilityChanged
            {
                add { }
                remove { }
            }

            public SearchObjTypeVisibility GetTypeVisibility(SearchObjType type)
            {
                return SearchObjTypeVisibility.Visible;
            }

            public void ShowProgress(Action<ICallBack> process, Action<DialogResult> closeAction)
            {
                // Runs the work synchronously on the calling thread under a wait cursor, then
                // reports OK to the close action.
                Cursor.Current = Cursors.WaitCursor;
                process(new CallBack());
                Cursor.Current = Cursors.Default;
                closeAction(DialogResult.OK);
            }

            public override IEnumerable<SearchResult> Search(ITargetsController targets, SearchInstance instance, ICallBack callBack)
            {
                var found = new List<ExampleObject>();
                // Top-level objects are visited before any column, so a table that matches on its
                // own is already in the list when its columns are checked.
                foreach (var o in ExampleModel.Objects.Concat(ExampleModel.Objects.SelectMany(t => t.Columns)))
                {
                    // Any object with a parent counts as a column for the type filter.
                    var type = o.Parent == null ? new SearchObjType(o.Type) : s_column;
                    if (instance.ObjectsFilter.Contains(type) && Matches(o, instance))
                    {
                        // With IncludeParent, the parent is added just ahead of its first matching
                        // column, and the Contains check keeps it from being added twice. For
                        // example, matching columns Id and Name of an unmatched table give the
                        // table, then Id, then Name.
                        if (instance.Options.IncludeParent && o.Parent != null && !found.Contains(o.Parent))
                        {
                            found.Add(o.Parent);
                        }
                        found.Add(o);
                    }
                }
                return found.Select(o => new SearchResult(Levels(o)));
            }

            static bool Matches(ExampleObject o, SearchInstance instance)
            {
                // An empty or null search text matches every object of a checked type.
                if (string.IsNullOrEmpty(instance.SearchText))
                {
                    return true;
                }
                var comparison = instance.Options.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                // Only SearchingOption.Name compares the name. Any other option compares the
                // script, and a missing script is read as empty.
                var text = instance.Options.SearchTextOption == SearchingOption.Name ? o.Name : o.Script ?? string.Empty;
                switch (instance.Options.TextNameModifier)
                {
                    case SearchingTextNameModifier.StartsWith:
                        return text.StartsWith(instance.SearchText, comparison);
                    case SearchingTextNameModifier.EndsWith:
                        return text.EndsWith(instance.SearchText, comparison);
                    case SearchingTextNameModifier.Exactly:
                        return string.Equals(text, instance.SearchText, comparison);
                    default:
                        // Any other modifier means the text only has to contain the search text.
                        return text.IndexOf(instance.SearchText, comparison) >= 0;
                }
            }

            static SearchLevels<string> Levels(ExampleObject o)
            {
                var schema = new SearchLevel<string>(ExampleSchemaService.Schema, o.Schema);
                // Levels run from the schema, through the parent if there is one, to the object. A
                // column Id of table Orders in schema dbo gives three levels.
                return o.Parent == null
                    ? new SearchLevels<string>(schema, new SearchLevel<string>(o.Type, o.Name))
                    : new SearchLevels<string>(schema, new SearchLevel<string>(o.Parent.Type, o.Parent.Name), new SearchLevel<string>(o.Type, o.Name));
            }
        }

        /// <summary>
        /// The host's results grid: name, type and full name of each object found
        /// </summary>
        class ResultsGridController : SearchedObjectsGridController
        {
            public ResultsGridController(ProviderPlatforms platform) : base(platform) { }

            public override Color BackColor { get; set; }

            /// <summary>
            /// No filters apply to this grid, so the call does nothing.
            /// </summary>
            public override void ApplyFilters(FiltersCollection filters) { }

            protected override GridColumn GetGroupingColumn(DataGroupInfo info)
            {
                // Grouping is always by the Type column, whatever the group info asks.
                // InitializeView adds that column, so First finds it.
                return View.Columns.First(c => c.FieldName == "Type");
            }

            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                view.Columns.Add(new GridColumn { FieldName = "Name", Caption = "Name", Visible = true, VisibleIndex = 1, Width = 180 });
                view.Columns.Add(TypeColumn(DIContainer.Get<SchemaService>(), DIContainer.Get<SchemaUIService>(), images, repositoryItems, 2));
                view.Columns.Add(new GridColumn { FieldName = "Levels", Caption = "Full name", Visible = true, VisibleIndex = 3, Width = 220 });
            }

            protected override ObjRecord CreateRecord(SearchResult result)
            {
                // The record is named by the last level's name, and its content carries the last
                // level's type index.
                return new PlainViewRecord<ViewNodeContent>(result.Levels.LastLevel.Name, new TreeViewNode<string>(result.Levels), false,
                    new ViewNodeContent(result.Levels.LastLevelTypeIndex, true));
            }
        }

        /// <summary>
        /// The host's grid of the selected objects: name and type
        /// </summary>
        class BufferGridController : GridViewController<SelectedObject>
        {
            readonly SchemaService m_schema;
            readonly SchemaUIService m_ui;

            public BufferGridController(SchemaService schema, SchemaUIService ui)
            {
                m_schema = schema;
                m_ui = ui;
            }

            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                // The column captioned Name is bound to the Levels field.
                view.Columns.Add(new GridColumn { FieldName = "Levels", Caption = "Name", Visible = true, VisibleIndex = 0, Width = 160 });
                view.Columns.Add(TypeColumn(m_schema, m_ui, images, repositoryItems, 1));
            }
        }
    }
}
