/*
 * Turns a fixed group of typed choices into mutually exclusive check items in a bar sub-menu and
 * reports the chosen value through a change callback. Initialize must run before Value, Visible,
 * Serialize or any click, because each of these reads the bar item that Initialize stores on each
 * CheckGroupItem. A click checks one item, unchecks the others, calls the callback and then
 * OnChanged. Serialize writes the checked value with a formatter for T. Deserialize reads a value
 * back, passes it to the callback and presses the item whose value equals it.
 */
namespace Quest.Schema.Common.UI.ModelViewers
{
    public sealed class CheckGroupAdvancedActionController<T> : Quest.Common.Forms.Controls.Docking.AdvancedActionController
    {
        /// <summary>
        /// Formatter for T, obtained once per instance and used by Serialize and Deserialize for
        /// the selected value.
        /// </summary>
        private readonly Quest.Shared.Serialization.Formatter<T> m_valueFormatter = Quest.Shared.Serialization.Formatters.GetFormatter<T>();
        private readonly System.Action<T> m_changeAction;
        private readonly Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T>[] m_items;
        /// <summary>
        /// Throws if the callback is null or fewer than two items are given.
        /// </summary>
        public CheckGroupAdvancedActionController(System.Guid guid, System.Action<T> changeAction, params Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T>[] items)
            : base(guid)
        {
            if (object.ReferenceEquals(changeAction, null))
            {
                throw new System.ArgumentNullException("changeAction");
            }

            if (items.Length < 2)
            {
                throw new System.ArgumentException("Items less then 2", "items");
            }

            this.m_changeAction = changeAction;
            this.m_items = items;
        }

        /// <summary>
        /// Returns the value of the first checked item. First throws InvalidOperationException when
        /// no item is checked.
        /// </summary>
        public T Value
        {
            get
            {
                return System.Linq.Enumerable.First<Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T>>(
                    this.m_items, 
                    (Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T> item) => item.Item.Checked).Value;
            }
        }

        /// <summary>
        /// All items share one visibility, so the getter reads only the first item. The setter maps
        /// true to Always and false to Never on every item.
        /// </summary>
        public bool Visible
        {
            get
            {
                return System.Linq.Enumerable.First<Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T>>(this.m_items).Item.Visibility
                       == DevExpress.XtraBars.BarItemVisibility.Always;
            }

            set
            {
                DevExpress.XtraBars.BarItemVisibility visibility = value
                                                                    ? DevExpress.XtraBars.BarItemVisibility.Always
                                                                    : DevExpress.XtraBars.BarItemVisibility.Never;
                foreach (Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T> current in this.m_items)
                {
                    current.Item.Visibility = visibility;
                }
            }
        }

        public override void Initialize(DevExpress.XtraBars.BarSubItem item)
        {
            // Only the first item is created checked, and only its link is added with the
            // begin-group flag set to true, so a new menu starts with the first choice selected.
            bool first = true;
            foreach (Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T> current in this.m_items)
            {
                current.Item = new DevExpress.XtraBars.BarCheckItem(item.Manager, first);
                current.Item.Caption = current.Name;
                current.Item.Glyph = current.Icon;
                // Tag points back to the CheckGroupItem so the click handler can tell which choice
                // was clicked.
                current.Item.Tag = current;
                current.ItemLink = (DevExpress.XtraBars.BarCheckItemLink)item.ItemLinks.Add(current.Item, first);
                current.Item.ItemClick += this.item_ItemClick;
                first = false;
            }
        }

        public override void Serialize(System.IO.BinaryWriter writer)
        {
            this.m_valueFormatter.SerializeTo(
                System.Linq.Enumerable.First<Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T>>(
                    this.m_items, 
                    (Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T> item) => item.Item.Checked).Value, 
                writer);
        }

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            // The callback runs before the items are updated. An item is pressed only when its
            // value Equals the value read, so a value that matches no item leaves every item
            // released.
            T value = this.m_valueFormatter.DeserializeFrom(reader);
            this.m_changeAction(value);
            foreach (Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T> current in this.m_items)
            {
                current.Item.Down = current.Value.Equals(value);
            }
        }

        /// <summary>
        /// Gives radio-button behaviour by hand: the clicked item is checked and every other item
        /// unchecked before the value is reported, so Value already returns the new choice when the
        /// callback and OnChanged run.
        /// </summary>
        private void item_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T> checkGroupItem = (Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T>)e.Item.Tag;
            checkGroupItem.Item.Checked = true;
            foreach (Quest.Schema.Common.UI.ModelViewers.CheckGroupItem<T> current in this.m_items)
            {
                if (!object.ReferenceEquals(checkGroupItem, current))
                {
                    current.Item.Checked = false;
                }
            }

            this.m_changeAction(checkGroupItem.Value);
            this.OnChanged();
        }
    }
}
