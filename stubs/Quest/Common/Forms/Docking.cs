// Stand-in for Quest.Common.Forms.Controls.Docking (the maker's forms library): dock panels and their
// holders, the panel descriptors and their dictionaries, and the advanced actions of a panel layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;

namespace Quest.Common.Forms.Controls.Docking
{
    public interface IDockContainerController
    {
        IEnumerable<PanelControlHolder> Holders { get; }
    }

    public interface IDockContainerControl
    {
        IDockContainerController Controller { get; }
    }

    public interface IDockPanelControl
    {
        void SetPanelHolder(PanelControlHolder holder);
    }

    /// <summary>
    /// A panel control that adds its own actions to the layout menu.
    /// </summary>
    public interface IAdvDockPanelControl
    {
        AdvancedActionController[] GetAdvancedActions();
    }

    /// <summary>
    /// Describes one dock panel: its id, name, identity kept in saved layouts, version and control type.
    /// </summary>
    public class PanelInfo
    {
        internal PanelInfo(int id, string name, Guid guid, int version, Type controlType)
        {
            Id = id;
            Name = name;
            Guid = guid;
            Version = version;
            ControlType = controlType;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public Guid Guid { get; private set; }

        /// <summary>
        /// A saved layout whose entry for the panel has another version leaves the panel as it is.
        /// </summary>
        public int Version { get; private set; }

        public Type ControlType { get; private set; }

        /// <summary>
        /// Creates the panel's control.
        /// </summary>
        public virtual UserControl CreateControl()
        {
            return (UserControl)Activator.CreateInstance(ControlType);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public sealed class PanelInfo<T> : PanelInfo where T : UserControl, new()
    {
        internal PanelInfo(int id, string name, Guid guid, int version)
            : base(id, name, guid, version, typeof(T))
        {
        }

        public override UserControl CreateControl()
        {
            return new T();
        }
    }

    /// <summary>
    /// The panels of one container, in the order they were added.
    /// </summary>
    public class PanelInfoDictionary : IEnumerable<PanelInfo>
    {
        readonly List<PanelInfo> m_infos = new List<PanelInfo>();

        public PanelInfoDictionary()
        {
        }

        public PanelInfoDictionary(IEnumerable<PanelInfo> infos)
        {
            foreach (var info in infos)
            {
                Add(info);
            }
        }

        public int Count
        {
            get { return m_infos.Count; }
        }

        /// <summary>
        /// Adds the panel; ids are unique within a dictionary.
        /// </summary>
        public void Add(PanelInfo info)
        {
            if (m_infos.Any(i => i.Id == info.Id))
            {
                throw new ArgumentException("A panel with the id " + info.Id + " is already added.", "info");
            }
            m_infos.Add(info);
        }

        public bool Contains(PanelInfo info)
        {
            return m_infos.Contains(info);
        }

        public IEnumerator<PanelInfo> GetEnumerator()
        {
            return m_infos.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Creates the panel descriptors of one group of panels; its dictionary starts with the parent's panels.
    /// </summary>
    public sealed class PanelInfoHelper
    {
        readonly PanelInfoDictionary m_dictionary;

        public PanelInfoHelper(string caption, int version)
            : this(caption, version, null)
        {
        }

        public PanelInfoHelper(string caption, int version, PanelInfoDictionary parent)
        {
            Caption = caption;
            Version = version;
            m_dictionary = parent == null ? new PanelInfoDictionary() : new PanelInfoDictionary(parent);
        }

        public string Caption { get; private set; }

        public int Version { get; private set; }

        public PanelInfoDictionary Dictionary
        {
            get { return m_dictionary; }
        }

        /// <summary>
        /// Creates a descriptor and adds it to the dictionary; its version is the helper's plus its own.
        /// </summary>
        public PanelInfo<T> CreateInstance<T>(int id, string name, string guid, int version) where T : UserControl, new()
        {
            var info = new PanelInfo<T>(id, name, new Guid(guid), Version * 1000 + version);
            m_dictionary.Add(info);
            return info;
        }
    }

    /// <summary>
    /// Holds the user control of one dock panel, and shows, hides and closes that panel.
    /// </summary>
    public class PanelControlHolder
    {
        readonly DockPanel m_panel;
        bool m_visible = true;

        public PanelControlHolder(UserControl userControl)
            : this(null, userControl, null)
        {
        }

        public PanelControlHolder(PanelInfo info, UserControl userControl, DockPanel panel)
        {
            Info = info;
            UserControl = userControl;
            m_panel = panel;
            if (m_panel != null)
            {
                m_visible = m_panel.Visibility != DockVisibility.Hidden;
                m_panel.DockManager.LayoutChanged += (sender, e) =>
                {
                    if (e.Panel == m_panel)
                    {
                        Visible = m_panel.Visibility != DockVisibility.Hidden;
                    }
                };
            }
            var control = userControl as IDockPanelControl;
            if (control != null)
            {
                control.SetPanelHolder(this);
            }
        }

        public PanelInfo Info { get; private set; }

        public UserControl UserControl { get; private set; }

        /// <summary>
        /// The dock panel the control sits in, or null.
        /// </summary>
        public DockPanel Panel
        {
            get { return m_panel; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_panel != null)
                {
                    m_panel.Visibility = value ? DockVisibility.Visible : DockVisibility.Hidden;
                }
                if (m_visible != value)
                {
                    m_visible = value;
                    var handler = VisibleChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool IsPanelClosed
        {
            get { return !m_visible; }
        }

        public event EventHandler VisibleChanged;

        /// <summary>
        /// Shows the panel and brings it to the front of its side.
        /// </summary>
        public void ShowPanel()
        {
            ShowPanel(true);
        }

        /// <summary>
        /// Shows the panel; with <paramref name="focus"/> the panel's control also takes the focus.
        /// </summary>
        public void ShowPanel(bool focus)
        {
            if (m_panel != null)
            {
                m_panel.Show();
            }
            Visible = true;
            if (focus)
            {
                UserControl.Focus();
            }
        }
    }

    /// <summary>
    /// An action of a panel layout, shown in the layout menu and kept with the layout.
    /// </summary>
    public abstract class AdvancedActionController
    {
        protected AdvancedActionController(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; private set; }

        /// <summary>
        /// Raised when the user changes the action's state.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Adds the action's items to the menu.
        /// </summary>
        public abstract void Initialize(BarSubItem item);

        public abstract void Serialize(BinaryWriter writer);

        public abstract void Deserialize(BinaryReader reader);

        protected void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    [Flags]
    public enum DockContainerControllerAdvConfig
    {
        None = 0,
        /// <summary>A layout keeps the size of each side.</summary>
        SaveSizes = 1,
        /// <summary>A layout keeps which panels are shown.</summary>
        SaveVisibility = 2,
        /// <summary>Restoring a layout shows and hides the panels as it keeps them.</summary>
        RestoreAfterSaveVisibility = 4
    }

    /// <summary>
    /// The panels of a container and their controls.
    /// </summary>
    public class DockContainerController : IDockContainerController
    {
        readonly List<PanelControlHolder> m_holders = new List<PanelControlHolder>();

        public IEnumerable<PanelControlHolder> Holders
        {
            get { return m_holders; }
        }

        internal void Add(PanelControlHolder holder)
        {
            m_holders.Add(holder);
        }

        internal void Clear()
        {
            m_holders.Clear();
        }

        /// <summary>
        /// The control of the panel, or null when the container has no such panel.
        /// </summary>
        public T GetPanelControl<T>(PanelInfo info) where T : UserControl
        {
            var holder = m_holders.FirstOrDefault(h => h.Info == info);
            return holder == null ? null : (T)holder.UserControl;
        }

        public PanelControlHolder GetHolder(PanelInfo info)
        {
            return m_holders.FirstOrDefault(h => h.Info == info);
        }
    }
}
