/*
 * Three-state setting for whether a details area is shown or hidden, with None meaning no choice
 * has been made.
 */
using DevExpress.XtraTreeList.Nodes;
using Quest.Schema.Common.Interfaces.Viewer;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Painter;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Custom;
using Quest.Schema.Common.Interfaces.Model.Viewers;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.UI.Viewers.Pair.PlainGrid;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using System.Linq.Expressions;
using Quest.Shared;
using Quest.Shared.Resources;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Common.Forms.Base;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public enum DetailsStates
    {
        /// <summary>
        /// Zero value, so an unset field or default(DetailsStates) is None rather than Show or
        /// Hide.
        /// </summary>
        None = 0,
        Show,
        Hide,
    }
}
