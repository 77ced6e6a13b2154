// Stand-in for DevExpress.XtraBars.Docking (DevExpress WinForms): dock panels and their manager, which
// docks them to the sides of its form (the panels of one side as tabs), shows, hides and closes them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum DockVisibility
    {
        Visible,
        Hidden,
        AutoHide
    }

    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);

    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        public DockPanel Panel { get; private set; }
    }

    public class TopZIndexControlsCollection : StringCollection
    {
    }

    public class DockManager : Component, ISupportInitialize
    {
        readonly List<DockPanel> m_panels = new List<DockPanel>();
        readonly Dictionary<DockingStyle, DockSide> m_sides = new Dictionary<DockingStyle, DockSide>();

        public DockManager()
        {
            TopZIndexControls = new TopZIndexControlsCollection();
        }

        public DockManager(IContainer container)
            : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// The control whose sides the panels dock to.
        /// </summary>
        public ContainerControl Form { get; set; }

        public ImageList Images { get; set; }

        public object MenuManager { get; set; }

        public TopZIndexControlsCollection TopZIndexControls { get; private set; }

        /// <summary>
        /// The panels, closed ones included.
        /// </summary>
        public IList<DockPanel> Panels
        {
            get { return m_panels.AsReadOnly(); }
        }

        /// <summary>
        /// Raised when the user closes a panel by its close button.
        /// </summary>
        public event DockPanelEventHandler ClosedPanel;

        /// <summary>
        /// Raised when a panel is shown, hidden, closed or docked to another side.
        /// </summary>
        public event DockPanelEventHandler LayoutChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Adds a visible panel docked to the side.
        /// </summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel(this, dock);
            m_panels.Add(panel);
            Place(panel);
            return panel;
        }

        public void RemovePanel(DockPanel panel)
        {
            panel.Visibility = DockVisibility.Hidden;
            m_panels.Remove(panel);
        }

        internal void OnClosedPanel(DockPanel panel)
        {
            var handler = ClosedPanel;
            if (handler != null)
            {
                handler(this, new DockPanelEventArgs(panel));
            }
        }

        internal void OnLayoutChanged(DockPanel panel)
        {
            var handler = LayoutChanged;
            if (handler != null)
            {
                handler(this, new DockPanelEventArgs(panel));
            }
        }

        /// <summary>
        /// Puts the panel on the tabs of its side when visible, takes it off otherwise; a side shows while it
        /// has a visible panel.
        /// </summary>
        internal void Place(DockPanel panel)
        {
            foreach (var side in m_sides.Values)
            {
                side.Remove(panel);
            }
            if (panel.Visibility != DockVisibility.Hidden && Form != null)
            {
                GetSide(panel.Dock).Add(panel);
            }
            foreach (var side in m_sides.Values)
            {
                side.UpdateVisibility();
            }
        }

        internal DockSide FindSide(DockPanel panel)
        {
            return m_sides.Values.FirstOrDefault(s => s.Contains(panel));
        }

        DockSide GetSide(DockingStyle dock)
        {
            DockSide side;
            if (!m_sides.TryGetValue(dock, out side))
            {
                side = new DockSide(this, dock);
                m_sides.Add(dock, side);
                Form.Controls.Add(side.Splitter);
                Form.Controls.Add(side.Host);
                // Inside the bars, outside the filled control: the fill and the later sides docked last.
                Form.Controls.SetChildIndex(side.Host, 0);
                Form.Controls.SetChildIndex(side.Splitter, 0);
                foreach (var fill in Form.Controls.Cast<Control>().Where(c => c.Dock == DockStyle.Fill).ToList())
                {
                    fill.BringToFront();
                }
            }
            return side;
        }
    }

    /// <summary>
    /// One side of the form: a host panel with a splitter, holding the side's visible panels as tabs.
    /// </summary>
    internal sealed class DockSide
    {
        readonly DockManager m_manager;
        readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };

        public DockSide(DockManager manager, DockingStyle dock)
        {
            m_manager = manager;
            var side = dock == DockingStyle.Top ? DockStyle.Top : dock == DockingStyle.Bottom ? DockStyle.Bottom
                : dock == DockingStyle.Left ? DockStyle.Left : DockStyle.Right;
            Host = new Panel { Dock = side, Size = new Size(260, 200), Visible = false };
            Splitter = new Splitter { Dock = side, Visible = false };
            Splitter.SplitterMoved += (sender, e) => m_manager.OnLayoutChanged(null);
            Host.Controls.Add(m_tabs);
        }

        public Panel Host { get; private set; }

        public Splitter Splitter { get; private set; }

        public bool Contains(DockPanel panel)
        {
            return m_tabs.TabPages.Cast<TabPage>().Any(p => p.Controls.Contains(panel));
        }

        public void Add(DockPanel panel)
        {
            var page = new TabPage(panel.Text);
            ((Control)panel).Dock = DockStyle.Fill;
            page.Controls.Add(panel);
            m_tabs.TabPages.Add(page);
            if (panel.ActivateOnShow)
            {
                m_tabs.SelectedTab = page;
            }
        }

        public void Remove(DockPanel panel)
        {
            var page = m_tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Controls.Contains(panel));
            if (page != null)
            {
                page.Controls.Remove(panel);
                m_tabs.TabPages.Remove(page);
                page.Dispose();
            }
        }

        public void Select(DockPanel panel)
        {
            var page = m_tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Controls.Contains(panel));
            if (page != null)
            {
                m_tabs.SelectedTab = page;
            }
        }

        public void Rename(DockPanel panel)
        {
            var page = m_tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Controls.Contains(panel));
            if (page != null)
            {
                page.Text = panel.Text;
            }
        }

        /// <summary>
        /// The width of a left or right side, the height of a top or bottom one.
        /// </summary>
        public int Extent
        {
            get { return Host.Dock == DockStyle.Left || Host.Dock == DockStyle.Right ? Host.Width : Host.Height; }
            set
            {
                if (Host.Dock == DockStyle.Left || Host.Dock == DockStyle.Right)
                {
                    Host.Width = value;
                }
                else
                {
                    Host.Height = value;
                }
            }
        }

        public void UpdateVisibility()
        {
            var visible = m_tabs.TabPages.Count > 0;
            Host.Visible = visible;
            Splitter.Visible = visible;
        }
    }

    /// <summary>
    /// A dock panel: a caption with a close button over its control container.
    /// </summary>
    public class DockPanel : Panel
    {
        readonly Label m_caption;
        DockingStyle m_dock;
        DockVisibility m_visibility = DockVisibility.Visible;

        internal DockPanel(DockManager manager, DockingStyle dock)
        {
            DockManager = manager;
            m_dock = dock;
            ID = Guid.NewGuid();
            ControlContainer = new Panel { Dock = DockStyle.Fill };
            var header = new Panel { Dock = DockStyle.Top, Height = 20 };
            m_caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            var close = new Button { Dock = DockStyle.Right, Width = 22, Text = "x", FlatStyle = FlatStyle.Flat, Name = "closeButton" };
            close.FlatAppearance.BorderSize = 0;
            close.Click += (sender, e) => CloseByUser();
            header.Controls.Add(m_caption);
            header.Controls.Add(close);
            Controls.Add(ControlContainer);
            Controls.Add(header);
        }

        public DockManager DockManager { get; private set; }

        public Guid ID { get; set; }

        /// <summary>
        /// Where the panel's controls go.
        /// </summary>
        public Panel ControlContainer { get; private set; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (m_caption != null)
                {
                    m_caption.Text = value;
                }
                var side = DockManager == null ? null : DockManager.FindSide(this);
                if (side != null)
                {
                    side.Rename(this);
                }
            }
        }

        /// <summary>
        /// The side the panel docks to.
        /// </summary>
        public new DockingStyle Dock
        {
            get { return m_dock; }
            set
            {
                if (m_dock != value)
                {
                    m_dock = value;
                    DockManager.Place(this);
                    DockManager.OnLayoutChanged(this);
                }
            }
        }

        public DockVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                if (m_visibility != value)
                {
                    m_visibility = value;
                    DockManager.Place(this);
                    DockManager.OnLayoutChanged(this);
                }
            }
        }

        /// <summary>
        /// The width (left, right) or height (top, bottom) of the panel's side.
        /// </summary>
        public int DockedExtent
        {
            get
            {
                var side = DockManager.FindSide(this);
                return side == null ? 0 : side.Extent;
            }
            set
            {
                var side = DockManager.FindSide(this);
                if (side != null && value > 0)
                {
                    side.Extent = value;
                }
            }
        }

        internal bool ActivateOnShow { get; private set; }

        /// <summary>
        /// Shows the panel on its side and brings its tab to the front.
        /// </summary>
        public new void Show()
        {
            ActivateOnShow = true;
            Visibility = DockVisibility.Visible;
            ActivateOnShow = false;
            var side = DockManager.FindSide(this);
            if (side != null)
            {
                side.Select(this);
            }
        }

        public new void Hide()
        {
            Visibility = DockVisibility.Hidden;
        }

        public void Close()
        {
            Visibility = DockVisibility.Hidden;
        }

        void CloseByUser()
        {
            Close();
            DockManager.OnClosedPanel(this);
        }
    }
}
