// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the checked list box, shown as a list view with
// check boxes, in columns, whose disabled items cannot be checked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItem
    {
        CheckState m_checkState;
        bool m_enabled = true;

        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled)
        {
            Value = value;
            Description = description;
            m_checkState = checkState;
            m_enabled = enabled;
        }

        internal CheckedListBoxControl Owner { get; set; }

        public object Value { get; private set; }

        public string Description { get; private set; }

        public CheckState CheckState
        {
            get { return m_checkState; }
            set
            {
                m_checkState = value;
                Owner?.UpdateItem(this);
            }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                Owner?.UpdateItem(this);
            }
        }
    }

    public class CheckedListBoxItemCollection : IEnumerable<CheckedListBoxItem>
    {
        readonly CheckedListBoxControl m_owner;
        readonly List<CheckedListBoxItem> m_items = new List<CheckedListBoxItem>();

        internal CheckedListBoxItemCollection(CheckedListBoxControl owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public CheckedListBoxItem this[int index]
        {
            get { return m_items[index]; }
        }

        internal int IndexOf(CheckedListBoxItem item)
        {
            return m_items.IndexOf(item);
        }

        /// <summary>
        /// Adds an item and returns its index.
        /// </summary>
        public int Add(object value, string description, CheckState checkState, bool enabled)
        {
            var item = new CheckedListBoxItem(value, description, checkState, enabled) { Owner = m_owner };
            m_items.Add(item);
            m_owner.AddItem(item);
            return m_items.Count - 1;
        }

        public void Clear()
        {
            m_items.Clear();
            m_owner.ClearItems();
        }

        public IEnumerator<CheckedListBoxItem> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state)
        {
            Index = index;
            State = state;
        }

        public int Index { get; private set; }

        public CheckState State { get; private set; }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
}

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : ListView, ISupportInitialize
    {
        readonly CheckedListBoxItemCollection m_items;
        bool m_updating;

        public CheckedListBoxControl()
        {
            m_items = new CheckedListBoxItemCollection(this);
            CheckBoxes = true;
            // View.List lays the items out in columns, so MultiColumn reads true from the start in
            // this stub, whereas in DevExpress MultiColumn is false by default.
            View = View.List;
            MultiSelect = false;
        }

        /// <summary>
        /// Raised after the user checked or unchecked an item.
        /// </summary>
        public new event Controls.ItemCheckEventHandler ItemCheck;

        public new CheckedListBoxItemCollection Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// CheckOnClick is stored but never read here, so clicking an item's text does not toggle
        /// it; in DevExpress, setting it true makes a single click check or uncheck the item.
        /// </summary>
        public bool CheckOnClick { get; set; }

        /// <summary>
        /// Whether the items run in columns side by side rather than one under another.
        /// </summary>
        public bool MultiColumn
        {
            get { return View == View.List; }
            set { View = value ? View.List : View.SmallIcon; }
        }

        public bool HorizontalScrollbar
        {
            get { return Scrollable; }
            // ListView.Scrollable turns both scroll bars on or off, while the DevExpress property
            // governs only the horizontal one.
            set { Scrollable = value; }
        }

        /// <summary>
        /// The icon of an item's value; none by default.
        /// </summary>
        protected virtual Image GetItemImage(object value)
        {
            return null;
        }

        internal void AddItem(CheckedListBoxItem item)
        {
            var image = GetItemImage(item.Value);
            int imageIndex = -1;
            if (image != null)
            {
                if (SmallImageList == null)
                {
                    SmallImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = image.Size };
                }
                SmallImageList.Images.Add(image);
                imageIndex = SmallImageList.Images.Count - 1;
            }
            m_updating = true;
            base.Items.Add(new ListViewItem(item.Description, imageIndex));
            m_updating = false;
            UpdateItem(item);
        }

        internal void ClearItems()
        {
            base.Items.Clear();
            if (SmallImageList != null)
            {
                SmallImageList.Images.Clear();
            }
        }

        internal void UpdateItem(CheckedListBoxItem item)
        {
            int index = m_items.IndexOf(item);
            if (index < 0 || index >= base.Items.Count)
            {
                return;
            }
            m_updating = true;
            // An Indeterminate state shows as an unchecked box here, since ListView check boxes
            // have two states, whereas DevExpress draws it as indeterminate.
            base.Items[index].Checked = item.CheckState == CheckState.Checked;
            base.Items[index].ForeColor = item.Enabled ? ForeColor : SystemColors.GrayText;
            m_updating = false;
        }

        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            if (!m_updating && ice.Index < m_items.Count && !m_items[ice.Index].Enabled)
            {
                ice.NewValue = ice.CurrentValue;
            }
            base.OnItemCheck(ice);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            int index = e.Item.Index;
            if (m_updating || index < 0 || index >= m_items.Count)
            {
                return;
            }
            var item = m_items[index];
            var state = e.Item.Checked ? CheckState.Checked : CheckState.Unchecked;
            if (item.CheckState != state)
            {
                item.CheckState = state;
                ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(index, state));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
