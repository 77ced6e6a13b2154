// Stand-in for DevExpress.XtraBars (DevExpress WinForms): the bar manager, which shows its bars as tool
// strips in its dock controls, and the bar items.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Standalone
    }

    public enum BarButtonStyle
    {
        Default,
        DropDown,
        Check,
        CheckDropDown
    }

    public enum BarItemPaintStyle
    {
        Standard,
        Caption,
        CaptionInMenu,
        CaptionGlyph
    }

    [Flags]
    public enum BarLinkUserDefines
    {
        None = 0,
        PaintStyle = 1
    }

    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        static readonly DockStyle[] s_docks = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };

        public BarManager(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public BarManager()
        {
            Bars = new BarCollection(this);
            DockControls = new ItemCollection<BarDockControl>();
            Items = new ItemCollection<BarItem>();
            Categories = new ItemCollection<BarManagerCategory>();
            RepositoryItems = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        }

        public ItemCollection<Bar> Bars { get; private set; }

        /// <summary>
        /// The dock controls, in the order top, bottom, left, right.
        /// </summary>
        public ItemCollection<BarDockControl> DockControls { get; private set; }

        public ItemCollection<BarItem> Items { get; private set; }

        public ItemCollection<BarManagerCategory> Categories { get; private set; }

        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }

        public ImageList LargeImages { get; set; }

        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; private set; }

        /// <summary>
        /// Kept only: the bars are tool strips that lay themselves out.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public Control Form { get; set; }

        public ImageList Images { get; set; }

        public Bar MainMenu { get; set; }

        public int MaxItemId { get; set; }

        public bool AllowCustomization { get; set; }

        public bool AllowMoveBarOnToolbar { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public bool AllowShowToolbarsPopup { get; set; }

        /// <summary>
        /// Whether the manager is between BeginInit and EndInit
        /// </summary>
        internal bool IsLoading { get; private set; }

        /// <summary>
        /// Shows the popup menu where the control is right-clicked.
        /// </summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            control.MouseUp += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    menu.ShowPopup(control.PointToScreen(e.Location));
                }
            };
        }

        public void BeginInit()
        {
            IsLoading = true;
        }

        /// <summary>
        /// Docks the dock controls and puts a tool strip of each bar into the dock control of its side.
        /// </summary>
        public void EndInit()
        {
            IsLoading = false;
            foreach (var item in Items)
            {
                item.Manager = this;
            }
            for (var i = 0; i < DockControls.Count && i < s_docks.Length; i++)
            {
                DockControls[i].Size = Size.Empty;
                DockControls[i].Dock = s_docks[i];
            }
            foreach (var bar in Bars.Where(b => !b.OptionsBar.Hidden))
            {
                var dock = bar.DockStyle == BarDockStyle.Top ? DockStyle.Top : bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom
                    : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.None;
                var dockControl = DockControls.FirstOrDefault(c => c.Dock == dock);
                if (dockControl == null)
                {
                    continue;
                }
                var strip = new ToolStrip { ImageList = Images, GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, Text = bar.Text };
                if (bar.OptionsBar.MultiLine)
                {
                    // The items wrap to more rows; the dock control takes the rows' height at its width.
                    strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                    dockControl.Resize += (sender, e) => bar.FitDockControl();
                }
                foreach (var link in bar.LinksPersistInfo)
                {
                    bar.ItemLinks.Add(link.Link);
                }
                bar.Strip = strip;
                dockControl.Controls.Add(strip);
                if (dock == DockStyle.Top || dock == DockStyle.Bottom)
                {
                    dockControl.Height = strip.PreferredSize.Height;
                }
                else
                {
                    dockControl.Width = strip.PreferredSize.Width;
                }
            }
        }
    }

    public class BarDockControl : Panel
    {
        /// <summary>
        /// Empty until bars are docked in it: one without a manager takes no room.
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            get { return System.Drawing.Size.Empty; }
        }
    }

    public class BarCollection : ItemCollection<Bar>
    {
        readonly BarManager m_manager;

        internal BarCollection(BarManager manager)
        {
            m_manager = manager;
        }

        protected override void InsertItem(int index, Bar item)
        {
            item.Manager = m_manager;
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// A bar, a submenu or a menu: the holder of item links
    /// </summary>
    public interface BarLinksHolder
    {
        BarItemLinkCollection ItemLinks { get; }

        void BeginUpdate();

        void EndUpdate();
    }

    /// <summary>
    /// An item shown in a links holder, after a separator when it begins a group
    /// </summary>
    public class BarItemLink
    {
        bool m_beginGroup;

        internal BarItemLink(BarItem item, bool beginGroup)
        {
            Item = item;
            m_beginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup
        {
            get { return m_beginGroup; }
            set
            {
                m_beginGroup = value;
                if (Owner != null)
                {
                    Owner.Refresh();
                }
            }
        }

        internal BarItemLinkCollection Owner { get; set; }
    }

    public class BarItemLinkCollection : System.Collections.ObjectModel.Collection<BarItemLink>
    {
        readonly Action m_changed;

        internal BarItemLinkCollection(Action changed)
        {
            m_changed = changed;
        }

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = CreateLink(item, beginGroup);
            Add(link);
            return link;
        }

        public BarItemLink Insert(int index, BarItem item)
        {
            var link = CreateLink(item, false);
            Insert(index, link);
            return link;
        }

        static BarItemLink CreateLink(BarItem item, bool beginGroup)
        {
            var checkItem = item as BarCheckItem;
            return checkItem != null ? new BarCheckItemLink(checkItem, beginGroup) : new BarItemLink(item, beginGroup);
        }

        /// <summary>
        /// Fills the menu with the links' items as they are now, separators before the groups.
        /// </summary>
        internal void FillMenu(ToolStripItemCollection menu)
        {
            menu.Clear();
            foreach (var link in this)
            {
                var item = link.Item.CreateMenuItem();
                if (link.BeginGroup && menu.Count > 0 && item.Available)
                {
                    menu.Add(new ToolStripSeparator());
                }
                menu.Add(item);
            }
        }

        internal void Refresh()
        {
            m_changed();
        }

        protected override void InsertItem(int index, BarItemLink item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
            Refresh();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Refresh();
        }
    }

    public class Bar : BarLinksHolder
    {
        ToolStrip m_strip;
        int m_updateCount;

        public Bar()
        {
            LinksPersistInfo = new ItemCollection<LinkPersistInfo>();
            OptionsBar = new BarOptions();
            ItemLinks = new BarItemLinkCollection(RefreshStrip);
        }

        internal BarManager Manager { get; set; }

        /// <summary>
        /// Whether the bar's manager is loading; links are then added to LinksPersistInfo
        /// </summary>
        public bool IsLoading
        {
            get { return Manager != null && Manager.IsLoading; }
        }

        /// <summary>
        /// The links shown; filled from LinksPersistInfo when the manager ends its loading
        /// </summary>
        public BarItemLinkCollection ItemLinks { get; private set; }

        /// <summary>
        /// The tool strip that shows the bar, once its manager has loaded
        /// </summary>
        internal ToolStrip Strip
        {
            get { return m_strip; }
            set
            {
                m_strip = value;
                RefreshStrip();
            }
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0)
            {
                RefreshStrip();
            }
        }

        void RefreshStrip()
        {
            if (m_strip == null || m_updateCount > 0)
            {
                return;
            }
            m_strip.Items.Clear();
            foreach (var link in ItemLinks)
            {
                if (link.BeginGroup && m_strip.Items.Count > 0)
                {
                    m_strip.Items.Add(new ToolStripSeparator());
                }
                m_strip.Items.Add(link.Item.CreateLink());
                var dropDown = link.Item is BarButtonItem ? ((BarButtonItem)link.Item).CreateDropDownLink() : null;
                if (dropDown != null)
                {
                    m_strip.Items.Add(dropDown);
                }
            }
            FitDockControl();
        }

        /// <summary>
        /// A top or bottom dock control takes the height of the bar's rows at its width.
        /// </summary>
        internal void FitDockControl()
        {
            var dockControl = m_strip == null ? null : m_strip.Parent;
            if (dockControl != null && (dockControl.Dock == System.Windows.Forms.DockStyle.Top || dockControl.Dock == System.Windows.Forms.DockStyle.Bottom))
            {
                var height = m_strip.GetPreferredSize(new Size(Math.Max(dockControl.Width, 1), 0)).Height;
                if (dockControl.Height != height)
                {
                    dockControl.Height = height;
                }
            }
        }

        public string BarName { get; set; }

        public int DockCol { get; set; }

        public BarCanDockStyle CanDockStyle { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public ItemCollection<LinkPersistInfo> LinksPersistInfo { get; private set; }

        public BarOptions OptionsBar { get; private set; }

        public string Text { get; set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool UseWholeRow { get; set; }

        public bool MultiLine { get; set; }

        public bool DisableClose { get; set; }

        public bool DisableCustomization { get; set; }

        /// <summary>
        /// A hidden bar is not shown.
        /// </summary>
        public bool Hidden { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
            Link = new BarItemLink(item, false);
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
            Link = new BarItemLink(item, beginGroup);
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width,
            object tag, BarItemPaintStyle paintStyle)
        {
            Item = item;
            BeginGroup = beginGroup;
            Link = new BarItemLink(item, beginGroup);
        }

        public BarItem Item { get; private set; }

        /// <summary>
        /// The link the bar shows for this entry once loaded
        /// </summary>
        public BarItemLink Link { get; private set; }

        /// <summary>
        /// Whether a separator comes before the link.
        /// </summary>
        public bool BeginGroup { get; private set; }
    }

    public class BarItem : Component
    {
        string m_caption;
        int m_imageIndex = -1;
        bool m_enabled = true;
        string m_hint;
        SuperToolTip m_superTip;
        BarItemVisibility m_visibility = BarItemVisibility.Always;

        public event ItemClickEventHandler ItemClick;

        public string Name { get; set; }

        public int Id { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set
            {
                m_caption = value;
                if (Button != null)
                {
                    Button.Text = value;
                }
            }
        }

        public int ImageIndex
        {
            get { return m_imageIndex; }
            set
            {
                m_imageIndex = value;
                if (Button != null)
                {
                    Button.ImageIndex = value;
                }
            }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (Button != null)
                {
                    Button.Enabled = value;
                }
            }
        }

        public object Tag { get; set; }

        public bool CloseSubMenuOnClick { get; set; }

        public BarItemPaintStyle PaintStyle { get; set; }

        /// <summary>
        /// The manager of the item, set when the manager's initialization ends or by the item's constructor.
        /// </summary>
        public BarManager Manager { get; set; }

        public Image Glyph { get; set; }

        public int LargeImageIndex { get; set; }

        /// <summary>
        /// The tool tip text; a super tip, when set, is shown instead
        /// </summary>
        public string Hint
        {
            get { return m_hint; }
            set
            {
                m_hint = value;
                UpdateToolTip();
            }
        }

        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            set
            {
                m_superTip = value;
                UpdateToolTip();
            }
        }

        /// <summary>
        /// Never hides the item
        /// </summary>
        public BarItemVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                m_visibility = value;
                if (BarLink != null)
                {
                    BarLink.Available = IsVisible;
                }
            }
        }

        internal bool IsVisible
        {
            get { return m_visibility != BarItemVisibility.Never && m_visibility != BarItemVisibility.OnlyInCustomizing; }
        }

        void UpdateToolTip()
        {
            if (BarLink != null)
            {
                BarLink.ToolTipText = m_superTip != null ? m_superTip.ToString() : m_hint;
            }
        }

        /// <summary>
        /// Raises ItemClick, as a click on the item does.
        /// </summary>
        public void PerformClick()
        {
            OnClick();
        }

        /// <summary>
        /// The tool strip button that shows the item on its bar.
        /// </summary>
        protected ToolStripButton Button { get; private set; }

        /// <summary>
        /// The tool strip item that shows the item on its bar (a button, a drop-down, an editor).
        /// </summary>
        protected ToolStripItem BarLink { get; private set; }

        internal ToolStripItem CreateLink()
        {
            BarLink = CreateBarLink();
            BarLink.Available = IsVisible;
            UpdateToolTip();
            return BarLink;
        }

        /// <summary>
        /// A button that raises ItemClick.
        /// </summary>
        protected virtual ToolStripItem CreateBarLink()
        {
            Button = new ToolStripButton(m_caption) { ImageIndex = m_imageIndex, Name = Name, Enabled = m_enabled };
            if (Glyph != null)
            {
                Button.Image = Glyph;
            }
            Button.Click += (sender, e) => OnClick();
            UpdateButton();
            return Button;
        }

        /// <summary>
        /// A menu item that shows the item in a popup menu.
        /// </summary>
        internal virtual ToolStripItem CreateMenuItem()
        {
            var item = new ToolStripMenuItem(m_caption) { ImageIndex = m_imageIndex, Name = Name, Enabled = m_enabled, Available = IsVisible };
            if (Glyph != null)
            {
                item.Image = Glyph;
            }
            item.Click += (sender, e) => PerformClick();
            return item;
        }

        protected virtual void UpdateButton()
        {
        }

        protected virtual void OnClick()
        {
            var handler = ItemClick;
            if (handler != null)
            {
                handler(this, new ItemClickEventArgs(this));
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        /// <summary>
        /// The menu a drop-down button opens from the arrow beside it.
        /// </summary>
        public PopupMenu DropDownControl { get; set; }

        /// <summary>
        /// An arrow after a drop-down button that opens its menu's items.
        /// </summary>
        internal ToolStripItem CreateDropDownLink()
        {
            if (ButtonStyle != BarButtonStyle.DropDown || DropDownControl == null)
            {
                return null;
            }
            var arrow = new ToolStripDropDownButton { DisplayStyle = ToolStripItemDisplayStyle.None, ShowDropDownArrow = true };
            foreach (var link in DropDownControl.LinksPersistInfo)
            {
                arrow.DropDownItems.Add(link.Item.CreateMenuItem());
            }
            return arrow;
        }

        bool m_down;

        public BarButtonStyle ButtonStyle { get; set; }

        /// <summary>
        /// Whether a check button is pressed; a click toggles it.
        /// </summary>
        public bool Down
        {
            get { return m_down; }
            set
            {
                m_down = value;
                UpdateButton();
            }
        }

        protected override void UpdateButton()
        {
            if (Button != null)
            {
                Button.Checked = m_down && ButtonStyle == BarButtonStyle.Check;
                Button.DisplayStyle = PaintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            }
        }

        internal override ToolStripItem CreateMenuItem()
        {
            var item = (ToolStripMenuItem)base.CreateMenuItem();
            item.Checked = m_down && ButtonStyle == BarButtonStyle.Check;
            return item;
        }

        protected override void OnClick()
        {
            if (ButtonStyle == BarButtonStyle.Check)
            {
                Down = !m_down;
            }
            base.OnClick();
        }
    }
}
