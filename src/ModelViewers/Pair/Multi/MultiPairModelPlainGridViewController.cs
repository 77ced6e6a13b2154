/*
 * Adds one read-only, fixed-width integer column per comparison target to a pair-model grid and
 * fills each cell with the row's compare status for that target through the grid's unbound-data
 * event. SetTargets, the TargetController setter and Clear rebuild these columns, publish one
 * record per column through TargetRecordsHolder, and then highlight the column picked by
 * TargetViewIndex. The view index lives in a ChangeHolder whose Changed event re-runs the
 * highlight, so other code can move the highlight by setting the holder. Each target column's Tag
 * is its record, which ties the column's display position to the real target index used to read
 * statuses.
 */
namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using DevExpress.Data;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using Quest.Common.Forms.DE;
    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
    using Quest.Schema.Common.UI.ModelViewers.Interfaces;
    using Quest.Shared;
    using Quest.Shared.Changing;

    /// <summary>
    /// Provides controller of grid representing target <see cref="MultiPairModel"/>
    /// </summary>
    /// <typeparam name="TRecord">Type of record</typeparam>
    public abstract class MultiPairModelPlainGridViewController<TRecord> :
        PairModelPlainGridViewController<TRecord, MultiPairModelTreeViewNodeContent>,
        IMultiPairPlainGridViewerController
        where TRecord : MultiPairRecord
    {
        #region Static Fields

        /// <summary>
        /// Index of the first target column
        /// </summary>
        private const int TargetColumnStartIndex = 4;

        #endregion

        #region Fields

        /// <summary>
        /// Holds currently active target view index
        /// </summary>
        private ChangeHolder<int> m_targetViewIndexHolder
            ;

        /// <summary>
        /// Holds target records
        /// </summary>
        private ChangeHolder<List<TargetRecord>> m_targetRecordsHolder;

        /// <summary>
        /// Highlighted column;
        /// </summary>
        private GridColumn m_highlightColumn;

        /// <summary>
        /// Columns of targets
        /// </summary>
        private GridColumn[] m_targetColumns;

        /// <summary>
        /// Never null after SetTargets or Clear, because both replace null with an empty array; its
        /// order decides the column order, so element i belongs to m_targetColumns[i].
        /// </summary>
        private StorageDescriptor[] m_targetDescriptors;
        private MultiTargetController m_targetController;
        /// <summary>
        /// Chooses how SetTargetColor paints a target column: both back colours set to the target
        /// colour, or only BackColor2.
        /// </summary>
        private bool m_highlightWholeColumn;

        #endregion

        #region Constructors And Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiPairModelPlainGridViewController{TRecord}"/> class.
        /// </summary>
        protected MultiPairModelPlainGridViewController(ProviderPlatforms platform)
            : base(platform)
        {
            // Runs before the holders below exist; it sets the default controller and an empty
            // descriptor array so TargetDescriptors is never null, and InitializeTargetsColumns
            // returns at once while View is null.
            SetTargets(null, null);
            // Starts at -1, which HighlightTarget treats as "nothing to highlight"; going through
            // the property setter also subscribes TargetViewIndexHolder_Changed.
            TargetIndexHolder = new ChangeHolder<int>(-1);
            // Holds null until the first column rebuild publishes a list.
            m_targetRecordsHolder = new ChangeHolder<List<TargetRecord>>(null);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets index of currently view target which corresponds to one of <see cref="TargetDescriptors"/>. 
        /// </summary>
        /// <remarks>
        /// It could be set to -1, if there are not any targets.
        /// </remarks>
        public int TargetViewIndex
        {
            get
            {
                // Reads the shared holder, so the value may have been set by any other user of the
                // same holder.
                return m_targetViewIndexHolder.Value;
            }
            
            set
            {
                // Changes go through the holder, whose Changed handler re-runs HighlightTarget.
                m_targetViewIndexHolder.SetValue(value);
            }
        }
        
        /// <summary>
        /// Gets or sets holder of target index
        /// </summary>
        public ChangeHolder<int> TargetIndexHolder
        {
            get
            {
                return m_targetViewIndexHolder;
            }
            
            // Unsubscribes the old holder first so it no longer moves this grid's highlight; a
            // null value is replaced by a new holder starting at 0 rather than -1.
            set
            {
                if (m_targetViewIndexHolder != null)
                {
                    m_targetViewIndexHolder.Changed -= TargetViewIndexHolder_Changed;
                }

                m_targetViewIndexHolder = value ?? new ChangeHolder<int>(0);
                m_targetViewIndexHolder.Changed += TargetViewIndexHolder_Changed;
            }
        }
        
        /// <summary>
        /// Gets or sets holder of list of visible targets
        /// </summary>
        public ChangeHolder<List<TargetRecord>> TargetRecordsHolder
        {
            get
            {
                return m_targetRecordsHolder;
            }
            
            set
            {
                // The current records are copied into the incoming holder before it replaces the
                // old one, so a holder shared with other code shows the present targets straight
                // away instead of waiting for the next rebuild.
                if (value != null)
                {
                    value.SetValue(m_targetRecordsHolder.Value);
                }
                m_targetRecordsHolder = value ?? new ChangeHolder<List<TargetRecord>>(null);
            }
        }

        /// <summary>
        /// Gets descriptors of targets
        /// </summary>
        public StorageDescriptor[] TargetDescriptors
        {
            get
            {
                return m_targetDescriptors;
            }
        }

        /// <summary>
        /// Highlight whole column or only cell
        /// </summary>
        public bool HighlightWholeColumn
        {
            get
            {
                return m_highlightWholeColumn;
            }
            
            set
            {
                // Skips the repaint when the value does not change.
                if (m_highlightWholeColumn == value)
                {
                    return;
                }

                m_highlightWholeColumn = value;

                // Repaints every target column in the new style; pairing by index relies on both
                // arrays being built together by InitializeTargetsColumns.
                if (m_targetDescriptors != null && m_targetColumns != null)
                {
                    for (int i = 0; i < m_targetDescriptors.Length; i++)
                    {
                        if (m_targetColumns[i] != m_highlightColumn)
                        {
                            SetTargetColor(m_targetColumns[i], m_targetDescriptors[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets target controller
        /// </summary>
        public MultiTargetController TargetController
        {
            get
            {
                return m_targetController;
            }
            
            set
            {
                // A null controller falls back to MultiTargetController.Default, and the columns
                // are rebuilt because their colours, images, names and real indexes all come from
                // the controller.
                m_targetController = value ?? MultiTargetController.Default;
                InitializeTargetsColumns();
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Sets source
        /// </summary>
        /// <param name="targetController">Target controller</param>
        /// <param name="value">Target descriptors</param>
        public void SetTargets(MultiTargetController targetController, StorageDescriptor[] value)
        {
            // Both arguments may be null: the default controller and an empty descriptor array are
            // used, which gives zero target columns.
            m_targetController = targetController ?? MultiTargetController.Default;

            m_targetDescriptors = value ?? new StorageDescriptor[0];

            InitializeTargetsColumns();
        }

        /// <summary>
        /// Clears the controller
        /// </summary>
        public override void Clear()
        {
            // The controller is left null while the descriptors are emptied, so the rebuild below
            // creates no columns and never calls into the controller.
            base.Clear();
            m_targetController = null;
            m_targetDescriptors = new StorageDescriptor[0];
            // Setting -1 reaches HighlightTarget through the holder's event, which returns at once
            // for a negative index.
            m_targetViewIndexHolder.SetValue(-1);
            m_targetRecordsHolder.SetValue(new List<TargetRecord>());
            InitializeTargetsColumns();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Hooks the unbound-data and custom-draw handlers after the base has set up the view,
        /// because the target columns depend on both.
        /// </summary>
        protected override void InitializeView(DevExpress.XtraGrid.Views.Grid.GridView view, ImageList images, RepositoryItemCollection repositoryItems)
        {
            base.InitializeView(view, images, repositoryItems);
            View.CustomUnboundColumnData += View_CustomUnboundColumnData;
            View.CustomDrawCell += View_CustomDrawCell;
        }

        /// <summary>
        /// Rebuilds all target columns from TargetDescriptors and TargetController; does nothing
        /// until a view exists.
        /// </summary>
        private void InitializeTargetsColumns()
        {
            if (View == null)
            {
                return;
            }

            // View.Images must really be an ImageCollection, otherwise this cast throws
            // InvalidCastException.
            ImageCollection images = (ImageCollection)View.Images;

            // Old columns are removed from last to first because each column's image was appended
            // at the end of the collection; with three targets holding images 5, 6 and 7, removing
            // 7, then 6, then 5 leaves every index still to be removed valid.
            if (m_targetColumns != null)
            {
                for (int i = m_targetColumns.Length - 1; i >= 0; i--)
                {
                    GridColumn clmn = m_targetColumns[i];
                    if (clmn.ImageIndex >= 0)
                    {
                        images.Images.RemoveAt(clmn.ImageIndex);
                    }
                    View.Columns.Remove(clmn);
                }
            }

            m_targetColumns = new GridColumn[TargetDescriptors.Length];
            List<TargetRecord> records = new List<TargetRecord>(TargetDescriptors.Length);

            for (int i = 0; i < TargetDescriptors.Length; i++)
            {
                StorageDescriptor r = TargetDescriptors[i];
                GridColumn clmn = View.Columns.Add();

                // The record keeps both the display position i and the controller's real target
                // index; View_CustomUnboundColumnData reads statuses by the real index.
                MultiPairTargetRecord record = new MultiPairTargetRecord(r, clmn, i, TargetController.GetRealTargetIndex(i))
                                                   {
                                                       Color = TargetController.GetColor(r.Index)
                                                   };
                clmn.Tag = record;
                
                clmn.ImageAlignment = StringAlignment.Near;
                Image img = TargetController.GetImage(r.Index);

                if (img != null)
                {
                    // The image index is taken before AddImage, so it points at the image about to
                    // be appended.
                    clmn.ImageIndex = images.Images.Count;
                    images.AddImage(img);
                    record.Image = img;
                }

                // Captions are 1-based positions: the first target column reads "1", which matches
                // TargetRecord.ViewIndex.
                clmn.Caption = (i + 1).ToString(CultureInfo.InvariantCulture);
                clmn.ToolTip = TargetController.GetName(r.Index).GetHint();

                record.Description = TargetController.GetName(r.Index).GetHint(HintType.Description);

                clmn.OptionsColumn.AllowEdit = false;
                clmn.OptionsColumn.AllowFocus = false;
                clmn.OptionsColumn.AllowGroup = DefaultBoolean.False;
                clmn.OptionsColumn.AllowMerge = DefaultBoolean.False;
                clmn.OptionsColumn.FixedWidth = true;
                clmn.OptionsColumn.ReadOnly = true;
                clmn.OptionsColumn.ShowInCustomizationForm = false;
                clmn.OptionsFilter.AllowAutoFilter = false;
                clmn.OptionsFilter.AllowFilter = false;
                clmn.OptionsFilter.ImmediateUpdateAutoFilter = false;
                clmn.Visible = true;
                clmn.Width = 45;
                clmn.ColumnEdit = CompareStatusEditor;
                SetTargetColor(clmn, r);
                // The unbound field name is built from the descriptor's Index, so descriptor 3
                // gives "target_3"; names are unique only while descriptor Index values are
                // unique.
                clmn.FieldName = "target_" + r.Index;
                clmn.UnboundType = UnboundColumnType.Integer;
                m_targetColumns[i] = clmn;
                records.Add(record);
            }
            // The new record list is published even when it is empty, so listeners see that the
            // targets are gone.
            TargetRecordsHolder.SetValue(records);
            if (m_targetColumns.Length == 0)
            {
                return;
            }

            // A negative index, or one not below the new column count, is moved to the first
            // column once targets exist, since HighlightTarget indexes m_targetColumns with it.
            if (TargetViewIndex < 0 || TargetViewIndex >= m_targetColumns.Length)
            {
                TargetViewIndex = 0;
            }

            // Called directly so the new columns get the highlight even when the index value did
            // not change.
            HighlightTarget();
        }

        /// <summary>
        /// Moves the header and cell highlight to the column at TargetViewIndex.
        /// </summary>
        private void HighlightTarget()
        {
            if (TargetViewIndex < 0)
            {
                return;
            }

            // Undoes the previous highlight: the border and font are reset, and SetTargetColor
            // restores the cell colours that the highlight overwrote.
            if (m_highlightColumn != null)
            {
                m_highlightColumn.AppearanceHeader.BorderColor = Color.Empty;
                m_highlightColumn.AppearanceHeader.Font = new Font(m_highlightColumn.AppearanceHeader.Font, FontStyle.Regular);
                SetTargetColor(m_highlightColumn, ((TargetRecord)m_highlightColumn.Tag).Descriptor);
             }

            m_highlightColumn = m_targetColumns[TargetViewIndex];
            // The highlight colour is the active skin's HideSelection colour, used for both the
            // header border and the whole cell background.
            SkinColors skinColors = CommonSkins.GetSkin(View.GridControl.LookAndFeel.ActiveLookAndFeel).Colors;
            Color backColor = skinColors.GetColor(CommonColors.HideSelection);
            m_highlightColumn.AppearanceHeader.BorderColor = backColor;
            m_highlightColumn.AppearanceHeader.Font = new Font(m_highlightColumn.AppearanceHeader.Font, FontStyle.Bold | FontStyle.Underline);
            m_highlightColumn.AppearanceCell.BackColor = backColor;
            m_highlightColumn.AppearanceCell.BackColor2 = backColor;
            // Refreshes the grid so the new appearance shows without waiting for another repaint.
            View.GridControl.Refresh();
        }

        private void SetTargetColor(GridColumn gridClmn, StorageDescriptor target)
        {
            // The controller may return no colour for a target, in which case Color.Empty is used.
            Color color = TargetController.GetColor(target.Index) ?? Color.Empty;
            if (HighlightWholeColumn)
            {
                gridClmn.AppearanceCell.BackColor = color;
                gridClmn.AppearanceCell.BackColor2 = color;
            }
            else
            {
                gridClmn.AppearanceCell.BackColor = Color.Empty;
                gridClmn.AppearanceCell.BackColor2 = color;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Active target view index is changed
        /// </summary>
        private void TargetViewIndexHolder_Changed(object sender, EventArgs e)
        {
            HighlightTarget();
        }

        /// <summary>
        /// The event occurs for each cell of unbound columns retrieving its appropriate data.
        /// </summary>
        private void View_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                // Only target columns carry a MultiPairTargetRecord tag, so every other unbound
                // column is left to other handlers.
                MultiPairTargetRecord r = e.Column.Tag as MultiPairTargetRecord;
                if (r != null)
                {
                    MultiPairRecord record = (MultiPairRecord)e.Row;
                    // Each row must be a MultiPairRecord; the cell value is its compare status for
                    // the real target index, not for the column's display position.
                    e.Value = record.GetTargetCompareStatus(r.RealTargetIndex);
                }
            }
        }

        /// <summary>
        /// The event allows modifying the appearance of individual cells in Views (see appearance).
        /// </summary>
        private void View_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the focused row's cell in the highlighted column is changed; it gets the skin's
            // grid-row background in place of the highlight colour.
            if (e.Column == m_highlightColumn && e.RowHandle == View.FocusedRowHandle)
            {
                DEHelpExtensions.SetBackColor(View.GridControl.LookAndFeel.ActiveLookAndFeel, SkinProductId.Grid, GridSkins.SkinGridRow, e.Appearance);
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Provides multi pair target record
        /// </summary>
        private sealed class MultiPairTargetRecord : TargetRecord
        {
            private readonly GridColumn m_column;
            private readonly int m_realTargetIndex;

            /// <summary>
            /// Initializes a new instance of the <see cref="MultiPairModelPlainGridViewController&lt;TRecord&gt;.MultiPairTargetRecord"/> class.
            /// </summary>
            public MultiPairTargetRecord(StorageDescriptor descriptor, GridColumn column, int index, int realTargetIndex)
                : base(descriptor, index)
            {
                m_column = column;
                m_realTargetIndex = realTargetIndex;
            }

            /// <summary>
            /// Gets real target index
            /// </summary>
            public int RealTargetIndex
            {
                get
                {
                    return m_realTargetIndex;
                }
            }

            /// <summary>
            /// Checked is the column's visibility; when shown again the column goes back to visible
            /// position TargetColumnStartIndex + Index, so the record with Index 2 lands at
            /// position 6, and hiding leaves the position alone.
            /// </summary>
            public override bool Checked
            {
                get
                {
                    return m_column.Visible;
                }
                set
                {
                    m_column.Visible = value;
                    if (value)
                    {
                        m_column.VisibleIndex = MultiPairModelPlainGridViewController<TRecord>.TargetColumnStartIndex + Index;
                        m_column.OptionsColumn.FixedWidth = true;
                    }
                }
            }

            public override bool CanCheck
            {
                get
                {
                    return true;
                }
            }
        }

        #endregion
    }
}
