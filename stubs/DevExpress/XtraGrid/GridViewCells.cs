// Stand-in for DevExpress.XtraGrid (DevExpress WinForms): the style format conditions that colour the rows
// whose column holds a value.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// DevExpress has further conditions, such as Between, Greater, Less and Expression; Fits below
    /// gives false for any condition but Equal and NotEqual.
    /// </summary>
    public enum FormatConditionEnum
    {
        None,
        Equal,
        NotEqual
    }

    public class StyleFormatCondition
    {
        public StyleFormatCondition()
        {
            Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; private set; }

        public bool ApplyToRow { get; set; }

        public FormatConditionEnum Condition { get; set; }

        public GridColumn Column { get; set; }

        public object Value1 { get; set; }

        /// <summary>
        /// Whether the value of the condition's column fits the condition.
        /// </summary>
        internal bool Fits(object value)
        {
            switch (Condition)
            {
                case FormatConditionEnum.Equal:
                    return Equals(value, Value1);
                case FormatConditionEnum.NotEqual:
                    return !Equals(value, Value1);
                default:
                    return false;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum
    {
        Default,
        ShowAlways,
        ShowForFocusedCell,
        ShowForFocusedRow,
        ShowOnlyInEditor
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus,
        RowFullFocus
    }

    public class GridOptionsPrint
    {
        /// <summary>
        /// AutoWidth starts false in this stub; DevExpress turns OptionsPrint.AutoWidth on by
        /// default, fitting the columns to the page width.
        /// </summary>
        public bool AutoWidth { get; set; }
    }

    public partial class GridView
    {
        readonly ItemCollection<StyleFormatCondition> m_formatConditions = new ItemCollection<StyleFormatCondition>();
        readonly GridOptionsPrint m_optionsPrint = new GridOptionsPrint();

        public ItemCollection<StyleFormatCondition> FormatConditions
        {
            get { return m_formatConditions; }
        }

        public GridOptionsPrint OptionsPrint
        {
            get { return m_optionsPrint; }
        }

        /// <summary>
        /// FocusRectStyle starts at None in this stub; DevExpress defaults it to CellFocus.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>
        /// Gives a cell the appearance of the conditions its row fits.
        /// </summary>
        void table_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= m_rows.Count)
            {
                return;
            }
            var column = (GridColumn)m_table.Columns[e.ColumnIndex].Tag;
            ApplyCellAppearance(e, column, RowHandleAt(e.RowIndex));
            foreach (var condition in m_formatConditions)
            {
                if (condition.Column == null || (!condition.ApplyToRow && condition.Column != column) || !condition.Fits(GetValue(m_rows[e.RowIndex], condition.Column.FieldName)))
                {
                    continue;
                }
                var appearance = condition.Appearance;
                if (appearance.Options.UseBackColor)
                {
                    e.CellStyle.BackColor = appearance.BackColor;
                }
                if (appearance.Options.UseForeColor)
                {
                    e.CellStyle.ForeColor = appearance.ForeColor;
                }
                if (appearance.Options.UseFont)
                {
                    e.CellStyle.Font = appearance.Font;
                }
            }
        }
    }
}
