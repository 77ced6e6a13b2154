using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Objects": the model's tables, views and procedures to check, and beside them the checked ones,
    /// both on one selected-objects controller
    /// </summary>
    class ObjectsPage : SchemaBaseControl
    {
        readonly ObjectsPlainViewer m_objects = new ObjectsPlainViewer { Dock = DockStyle.Fill, Text = "Objects" };
        readonly SelectedObjectsViewer m_selected = new SelectedObjectsViewer { Dock = DockStyle.Fill };
        readonly SelectedObjectController m_controller = new SelectedObjectController();

        public ObjectsPage()
        {
            var split = new SplitContainerControl { Size = new Size(1000, 600), SplitterDistance = 680, FixedPanel = FixedPanel.Panel2, Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(m_objects);
            split.Panel2.Controls.Add(m_selected);
            Controls.Add(split);
            m_objects.SetSelectedController(m_controller);
            m_selected.SetSelectedController(m_controller);
        }

        protected override void OnDIContainerActivated()
        {
            m_objects.InitializeGridController(new ObjectsGridController(Platform));
            m_selected.InitializeGridController(new SelectedGridController(DIContainer.Get<SchemaService>(), DIContainer.Get<SchemaUIService>()));
            m_objects.SetDataSource(ExampleModel.Objects.Select(o => new SelectedRowObject<ViewNodeContent>(
                new TreeViewNode<string>(new SearchLevels<string>(new SearchLevel<string>(ExampleSchemaService.Schema, o.Schema), new SearchLevel<string>(o.Type, o.Name))),
                new ViewNodeContent(o.Type, true))));
        }

        /// <summary>
        /// A type column showing the type's name and icon
        /// </summary>
        static GridColumn TypeColumn(SchemaService schema, SchemaUIService ui, ImageList images, RepositoryItemCollection repositoryItems, int visibleIndex)
        {
            var editor = DEColumnEditor.CreateWithFillImages(repositoryItems, new ImageHost(images), DEColumnEditorConfig.Images,
                new RepositoryItemsLocalizeFiller<int>(ui.GetTypeLocalizer(), schema.Types.GetAllIndexes()));
            return new GridColumn { FieldName = "Type", Caption = "Type", ColumnEdit = editor, Visible = true, VisibleIndex = visibleIndex, Width = 100 };
        }

        /// <summary>
        /// The host's objects grid: name and type of each object
        /// </summary>
        class ObjectsGridController : ModelPlainGridViewController
        {
            List<PlainViewRecord<ViewNodeContent>> m_records = new List<PlainViewRecord<ViewNodeContent>>();

            public ObjectsGridController(ProviderPlatforms platform) : base(platform) { }

            public override Color BackColor { get; set; }

            public override IEnumerable Values
            {
                get { return m_records; }
            }

            public override void ApplyFilters(FiltersCollection filters) { }

            protected override GridColumn GetGroupingColumn(DataGroupInfo info)
            {
                return View.Columns.First(c => c.FieldName == "Type");
            }

            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                view.Columns.Add(new GridColumn { FieldName = "Name", Caption = "Name", Visible = true, VisibleIndex = 1, Width = 220 });
                view.Columns.Add(TypeColumn(DIContainer.Get<SchemaService>(), DIContainer.Get<SchemaUIService>(), images, repositoryItems, 2));
            }

            protected override object GetDataSource(IEnumerable<ISearchLevelsDecorator<string>> dataSource)
            {
                m_records = dataSource.Cast<SelectedRowObject<ViewNodeContent>>()
                    .Select(o => new PlainViewRecord<ViewNodeContent>(o.Levels.ToString(), o.Node, false, o.Content)).ToList();
                m_records.Sort();
                return m_records;
            }
        }

        /// <summary>
        /// The host's grid of the selected objects: name and type
        /// </summary>
        class SelectedGridController : GridViewController<SelectedObject>
        {
            readonly SchemaService m_schema;
            readonly SchemaUIService m_ui;

            public SelectedGridController(SchemaService schema, SchemaUIService ui)
            {
                m_schema = schema;
                m_ui = ui;
            }

            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                view.Columns.Add(new GridColumn { FieldName = "Levels", Caption = "Name", Visible = true, VisibleIndex = 0, Width = 160 });
                view.Columns.Add(TypeColumn(m_schema, m_ui, images, repositoryItems, 1));
            }
        }
    }
}
