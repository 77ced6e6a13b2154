/*
 * Lays out the targets grid when the view is initialized: a narrow check box column bound to
 * Checked, followed by ViewIndex and Name columns, in that order.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    /// <summary>
    /// Lays out the targets grid: a check column and the target's number and name
    /// </summary>
    public class TargetsViewerController : GridViewController<TargetRecord>
    {
        protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
        {
            var check = new RepositoryItemCheckEdit();
            // The check editor is registered in the repository items passed in, the same
            // collection the view's editors come from.
            repositoryItems.Add(check);
            view.Columns.Add(new GridColumn { FieldName = "Checked", Caption = " ", ColumnEdit = check, Visible = true, VisibleIndex = 0, Width = 24 });
            view.Columns.Add(new GridColumn { FieldName = "ViewIndex", Caption = "#", Visible = true, VisibleIndex = 1, Width = 30 });
            view.Columns.Add(new GridColumn { FieldName = "Name", Caption = "Target", Visible = true, VisibleIndex = 2, Width = 200 });
            foreach (GridColumn column in view.Columns)
            {
                // Only the column whose editor is this check edit stays editable, so even with the
                // view editable a user can toggle Checked but cannot change the number or the
                // name; the loop also covers any column already in the view.
                column.OptionsColumn.AllowEdit = ReferenceEquals(column.ColumnEdit, check);
            }
        }
    }
}
