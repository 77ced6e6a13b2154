/*
 * Wraps a MappingDetails control in a user control that owns the designer-built toolbar and popup
 * menu. The constructor hands those bar items to the details control. Initialize and MappingTable
 * pass straight through to mappingDetails, so the table shown and the table returned are the one
 * it holds.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;

namespace Quest.Schema.Common.UI.Mapping.Property
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Objects, used in code, are disposed on destroy")]
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    public partial class MappingViewer : DevExpress.XtraEditors.XtraUserControl
    {
        public MappingTable<string> MappingTable
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return mappingDetails.MappingTable;
            }
        }

        public MappingViewer() : base()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the bar items and the popup menu are
            // null until it runs.
            mappingDetails.SetToolBar(new MappingToolBar(this.mnuMappingClearAll, this.mnuMappingClearSelected, this.mnuMappingCheckSelected, this.mnuMappingModifySelected, this.popupMenuMapping));
        }

        public void Initialize(MappingTable<string> table)
        {
            this.mappingDetails.Initialize(table);
        }
    }
}
