// Stand-in for Quest.Common.Forms.Controls.Docking (the maker's forms library): the dock container of a
// control. It creates a dock panel per panel descriptor, lists the panels and the advanced actions in the
// layout menu, and saves the layout (sides, sizes, shown panels, action states) as it changes, restoring
// the user's current layout or the default one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using Quest.Shared.Localization;
using Quest.Shared.Resources;

namespace Quest.Common.Forms.Controls.Docking
{
    public class DockContainerControllerAdv : IDockContainerController
    {
        const int FormatVersion = 1;

        readonly DockManager m_dockManager;
        readonly DockContainerController m_controller = new DockContainerController();
        readonly List<AdvancedActionController> m_actions = new List<AdvancedActionController>();
        readonly Dictionary<PanelControlHolder, BarCheckItem> m_panelItems = new Dictionary<PanelControlHolder, BarCheckItem>();
        ILocalizer<PanelInfo, string> m_localizer;
        BarSubItem m_menu;
        DockContainerControllerAdvConfig m_config;
        byte[] m_initialLayout;
        bool m_restoring = true;

        /// <summary>
        /// Opens the saved current layout, the saved default layout and a stream to save the current
        /// layout to; each may give null.
        /// </summary>
        Func<Stream> m_readCurrent = () => null;
        Func<Stream> m_readDefault = () => null;
        Func<Stream> m_writeCurrent = () => null;

        public DockContainerControllerAdv(DockManager dockManager)
        {
            m_dockManager = dockManager;
            m_dockManager.LayoutChanged += (sender, e) => SaveCurrent();
        }

        public DockContainerController Controller
        {
            get { return m_controller; }
        }

        public IEnumerable<PanelControlHolder> Holders
        {
            get { return m_controller.Holders; }
        }

        /// <summary>
        /// Creates the panels and their menu; the layouts are the default one of the public store and the
        /// current one of the private store, where changes are saved.
        /// </summary>
        public void Initialize(PanelInfoDictionary panels, ILocalizer<PanelInfo, string> localizer, BarSubItem layoutsMenu,
            INamedStreamExtractor publicExtractor, string defaultName, INamedStreamExtractor privateExtractor, string currentName,
            DockContainerControllerAdvConfig config)
        {
            m_readDefault = () => Open(publicExtractor, defaultName);
            m_readCurrent = () => Open(privateExtractor, currentName);
            m_writeCurrent = () => privateExtractor == null ? null : privateExtractor.GenerateStream(currentName);
            InitializePanels(panels, localizer, layoutsMenu, config);
        }

        static Stream Open(INamedStreamExtractor extractor, string name)
        {
            return extractor != null && extractor.Names.Contains(name) ? extractor.GetStream(name) : null;
        }

        /// <summary>
        /// Creates the panels, each docked to the left (the parent group's panels) or to the right, and lists
        /// them in the menu, where a click shows or hides a panel.
        /// </summary>
        void InitializePanels(PanelInfoDictionary panels, ILocalizer<PanelInfo, string> localizer, BarSubItem menu, DockContainerControllerAdvConfig config)
        {
            m_restoring = true;
            foreach (var holder in m_controller.Holders)
            {
                m_dockManager.RemovePanel(holder.Panel);
                holder.Panel.Dispose();
            }
            m_controller.Clear();
            m_panelItems.Clear();
            m_actions.Clear();
            m_localizer = localizer;
            m_menu = menu;
            m_config = config;
            if (m_menu != null)
            {
                m_menu.ItemLinks.Clear();
            }
            var first = panels.FirstOrDefault();
            foreach (var info in panels)
            {
                var control = info.CreateControl();
                var panel = m_dockManager.AddPanel(info.Id > -100 ? DockingStyle.Left : DockingStyle.Right);
                panel.ID = info.Guid;
                panel.Name = info.Name;
                panel.Text = GetCaption(info);
                control.Dock = DockStyle.Fill;
                panel.ControlContainer.Controls.Add(control);
                var holder = new PanelControlHolder(info, control, panel);
                m_controller.Add(holder);
                if (m_menu != null)
                {
                    var item = new BarCheckItem(m_menu.Manager, true) { Caption = panel.Text, Tag = holder };
                    item.ItemClick += (sender, e) => holder.Visible = item.Checked;
                    holder.VisibleChanged += (sender, e) => item.Checked = holder.Visible;
                    m_menu.ItemLinks.Add(item);
                    m_panelItems.Add(holder, item);
                }
            }
            if (m_menu != null)
            {
                var restore = new BarButtonItem { Caption = "Restore default layout", Manager = m_menu.Manager };
                restore.ItemClick += (sender, e) => RestoreDefault();
                m_menu.ItemLinks.Add(restore, first != null);
            }
            m_initialLayout = GetLayout();
        }

        string GetCaption(PanelInfo info)
        {
            return m_localizer == null ? info.Name : m_localizer.Localize(info);
        }

        /// <summary>
        /// Adds the action's items to the layout menu; the layout keeps its state.
        /// </summary>
        public void AddToAdvanced(AdvancedActionController action)
        {
            AddAction(action, m_menu);
        }

        /// <summary>
        /// Adds the actions of every panel that has some, in a sub menu named as the panel.
        /// </summary>
        public void AddPanelsAdvanced()
        {
            foreach (var holder in m_controller.Holders)
            {
                var control = holder.UserControl as IAdvDockPanelControl;
                if (control == null)
                {
                    continue;
                }
                var actions = control.GetAdvancedActions();
                if (actions == null || actions.Length == 0)
                {
                    continue;
                }
                BarSubItem sub = null;
                if (m_menu != null)
                {
                    sub = new BarSubItem { Caption = GetCaption(holder.Info), Manager = m_menu.Manager };
                    m_menu.ItemLinks.Add(sub, true);
                }
                foreach (var action in actions)
                {
                    AddAction(action, sub);
                }
            }
            m_initialLayout = GetLayout();
        }

        void AddAction(AdvancedActionController action, BarSubItem menu)
        {
            m_actions.Add(action);
            action.Initialize(menu ?? new BarSubItem());
            action.Changed += (sender, e) => SaveCurrent();
        }

        /// <summary>
        /// Restores the saved current layout, else the default one; from then on changes are saved.
        /// </summary>
        public void RestoreCurrentOrDefault()
        {
            if (!Restore(m_readCurrent))
            {
                Restore(m_readDefault);
            }
            m_restoring = false;
        }

        /// <summary>
        /// Restores the saved current layout, if there is one.
        /// </summary>
        public void RestoreCurrent()
        {
            Restore(m_readCurrent);
            m_restoring = false;
        }

        /// <summary>
        /// Restores the saved default layout, else the one the panels were created with, and saves it as
        /// the current one.
        /// </summary>
        public void RestoreDefault()
        {
            if (!Restore(m_readDefault))
            {
                Restore(() => new MemoryStream(m_initialLayout));
            }
            m_restoring = false;
            SaveCurrent();
        }

        bool Restore(Func<Stream> open)
        {
            var restoring = m_restoring;
            m_restoring = true;
            try
            {
                using (var stream = open())
                {
                    if (stream == null)
                    {
                        return false;
                    }
                    return RestoreLayout(stream);
                }
            }
            finally
            {
                m_restoring = restoring;
            }
        }

        /// <summary>
        /// Saves the layout as the current one, unless a layout is being restored.
        /// </summary>
        public void SaveCurrent()
        {
            if (m_restoring)
            {
                return;
            }
            using (var stream = m_writeCurrent())
            {
                if (stream != null)
                {
                    SaveLayout(stream);
                }
            }
        }

        byte[] GetLayout()
        {
            using (var stream = new MemoryStream())
            {
                SaveLayout(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Writes each panel's identity, version, visibility, side and side size, then each action's state.
        /// </summary>
        public void SaveLayout(Stream stream)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(FormatVersion);
            var holders = m_controller.Holders.ToList();
            writer.Write(holders.Count);
            foreach (var holder in holders)
            {
                writer.Write(holder.Info.Guid.ToString());
                writer.Write(holder.Info.Version);
                writer.Write(holder.Panel.Visibility != DockVisibility.Hidden);
                writer.Write((int)holder.Panel.Dock);
                writer.Write(holder.Panel.DockedExtent);
            }
            writer.Write(m_actions.Count);
            foreach (var action in m_actions)
            {
                using (var buffer = new MemoryStream())
                {
                    action.Serialize(new BinaryWriter(buffer));
                    writer.Write(action.Guid.ToString());
                    writer.Write((int)buffer.Length);
                    writer.Write(buffer.ToArray());
                }
            }
            writer.Flush();
        }

        /// <summary>
        /// Applies a saved layout: panels of another version and unknown entries are passed over; sizes and
        /// visibility as the configuration keeps them. False if the stream holds no layout.
        /// </summary>
        public bool RestoreLayout(Stream stream)
        {
            var reader = new BinaryReader(stream);
            if (stream.Length - stream.Position < 8 || reader.ReadInt32() != FormatVersion)
            {
                return false;
            }
            var count = reader.ReadInt32();
            var extents = new List<KeyValuePair<PanelControlHolder, int>>();
            for (var i = 0; i < count; i++)
            {
                var guid = new Guid(reader.ReadString());
                var version = reader.ReadInt32();
                var visible = reader.ReadBoolean();
                var dock = (DockingStyle)reader.ReadInt32();
                var extent = reader.ReadInt32();
                var holder = m_controller.Holders.FirstOrDefault(h => h.Info.Guid == guid);
                if (holder == null || holder.Info.Version != version)
                {
                    continue;
                }
                holder.Panel.Dock = dock;
                if ((m_config & (DockContainerControllerAdvConfig.SaveVisibility | DockContainerControllerAdvConfig.RestoreAfterSaveVisibility)) != 0)
                {
                    holder.Visible = visible;
                }
                extents.Add(new KeyValuePair<PanelControlHolder, int>(holder, extent));
            }
            if ((m_config & DockContainerControllerAdvConfig.SaveSizes) != 0)
            {
                foreach (var pair in extents)
                {
                    pair.Key.Panel.DockedExtent = pair.Value;
                }
            }
            var actions = reader.ReadInt32();
            for (var i = 0; i < actions; i++)
            {
                var guid = new Guid(reader.ReadString());
                var data = reader.ReadBytes(reader.ReadInt32());
                var action = m_actions.FirstOrDefault(a => a.Guid == guid);
                if (action != null)
                {
                    action.Deserialize(new BinaryReader(new MemoryStream(data)));
                }
            }
            return true;
        }
    }
}
