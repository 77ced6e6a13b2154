// Stand-in for DevExpress.XtraEditors.Repository (DevExpress WinForms): the settings of a cell editor made of
// buttons, which a tree list paints in the cell as the buttons' images and captions.
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new List<EditorButton>();
        }

        public List<EditorButton> Buttons { get; private set; }

        public BorderStyles ButtonsStyle { get; set; }

        public DefaultBoolean AllowNullInput { get; set; }

        public bool UseParentBackground { get; set; }

        /// <summary>
        /// Raised for the text shown beside the buttons.
        /// </summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;

        /// <summary>
        /// The text shown for the value: what CustomDisplayText makes of the value's text.
        /// </summary>
        public string GetDisplayText(object value)
        {
            var e = new CustomDisplayTextEventArgs(value, value == null ? string.Empty : value.ToString());
            var handler = CustomDisplayText;
            if (handler != null)
            {
                handler(this, e);
            }
            return e.DisplayText;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; private set; }

        public string DisplayText { get; set; }
    }
}
