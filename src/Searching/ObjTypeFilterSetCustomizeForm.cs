/*
 * Shows each filter of a SearchObjTypeFilterSet as a grid row with Visible and Checked check boxes
 * and a read-only name, and on OK writes the boxes back into the set. Assigning Set rebuilds the
 * rows by enumerating the set, and OnFormClosing copies row i back into m_set.Types[i], so the set
 * must enumerate its filters in the order of Types. Names come from the first platform whose
 * localizer lookup doesn't throw InvalidOperationException, or else from the type's own ToString.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Searching
{
    /// <summary>
    /// Lets the user choose which object types of a set are shown and which start checked. The
    /// names come from the type localizer of the first platform that registered one.
    /// </summary>
    public class ObjTypeFilterSetCustomizeForm : XtraForm
    {
        /// <summary>
        /// Cell indexes into each row; they match the order in which InitializeComponent adds the
        /// columns.
        /// </summary>
        private const int ColumnVisible = 0;
        private const int ColumnChecked = 1;

        private DataGridView grid;
        private DataGridViewCheckBoxColumn clmnVisible;
        private DataGridViewCheckBoxColumn clmnChecked;
        private DataGridViewTextBoxColumn clmnType;
        private PanelControl panelButtons;
        private SimpleButton buttonOK;
        private SimpleButton buttonCancel;
        private SearchObjTypeFilterSet m_set;

        public ObjTypeFilterSetCustomizeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The set edited; on OK it holds the user's choice.
        /// </summary>
        public SearchObjTypeFilterSet Set
        {
            get { return m_set; }
            set
            {
                m_set = value;
                fillGrid();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && !ReferenceEquals(m_set, null))
            {
                // Commits a check box that is still in edit, so the values read below include the
                // user's last click.
                grid.EndEdit();
                // Row i must hold Types[i]: fillGrid added the rows while enumerating the set, so
                // the counts and the orders have to agree.
                for (int i = 0; i < m_set.Types.Count; i++)
                {
                    m_set.Types[i].Visible = (bool)grid.Rows[i].Cells[ColumnVisible].Value;
                    m_set.Types[i].Checked = (bool)grid.Rows[i].Cells[ColumnChecked].Value;
                }
            }
            base.OnFormClosing(e);
        }

        private void fillGrid()
        {
            // Cleared before the null check, so a null set shows an empty grid rather than the
            // previous set's rows.
            grid.Rows.Clear();
            if (ReferenceEquals(m_set, null))
            {
                return;
            }

            ILocalizer<SearchObjType, NameAndIconPair> localizer = findTypeLocalizer();
            foreach (SearchObjTypeFilter filter in m_set)
            {
                // A missing localizer or a null localized name falls back to
                // filter.Type.Type.ToString().
                string name = ReferenceEquals(localizer, null) ? null : localizer.Localize(filter.Type).Name;
                grid.Rows.Add(filter.Visible, filter.Checked, name ?? filter.Type.Type.ToString());
            }
        }

        private static ILocalizer<SearchObjType, NameAndIconPair> findTypeLocalizer()
        {
            foreach (ProviderPlatforms platform in Enum.GetValues(typeof(ProviderPlatforms)))
            {
                try
                {
                    // Only InvalidOperationException moves on to the next platform; any other
                    // exception propagates out of fillGrid.
                    return new SearchObjTypeCombineLocalizer(GlobalServices.GetContainer(platform).Get<SchemaUIService>().GetPluralTypeLocalizer());
                }
                catch (InvalidOperationException)
                {
                }
            }
            return null;
        }

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.clmnVisible = new DataGridViewCheckBoxColumn();
            this.clmnChecked = new DataGridViewCheckBoxColumn();
            this.clmnType = new DataGridViewTextBoxColumn();
            this.panelButtons = new PanelControl();
            this.buttonOK = new SimpleButton();
            this.buttonCancel = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.Columns.AddRange(new DataGridViewColumn[] { this.clmnVisible, this.clmnChecked, this.clmnType });
            this.grid.Dock = DockStyle.Fill;
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            this.grid.TabIndex = 0;
            // 
            // clmnVisible
            // 
            this.clmnVisible.HeaderText = "Visible";
            this.clmnVisible.Name = "clmnVisible";
            this.clmnVisible.Width = 50;
            // 
            // clmnChecked
            // 
            this.clmnChecked.HeaderText = "Checked";
            this.clmnChecked.Name = "clmnChecked";
            this.clmnChecked.Width = 60;
            // 
            // clmnType
            // 
            this.clmnType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.clmnType.HeaderText = "Object Type";
            this.clmnType.Name = "clmnType";
            this.clmnType.ReadOnly = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(300, 35);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(138, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(219, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // ObjTypeFilterSetCustomizeForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 340);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "ObjTypeFilterSetCustomizeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Customize Object Types";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
