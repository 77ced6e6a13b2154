// Stand-in for Quest.Common.Forms.Settings (the maker's forms library): the controller of a settings
// (profiles) combo: it lists the settings of a collection, chooses, saves, saves as and deletes them through
// its buttons, and remembers the chosen ones in the options.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Common.Forms.Dialogs;
using Quest.Shared.Localization;
using Quest.Shared.Options;
using Quest.Shared.Settings;

namespace Quest.Common.Forms.Settings
{
    [Flags]
    public enum SettingsControllerButtons
    {
        None = 0,
        Save = 1,
        SaveAs = 2,
        Delete = 4,
        Apply = 8,
        All = Save | SaveAs | Delete | Apply,
        /// <summary>
        /// The settings are changed only through the collection's save function (an editor it opens): the
        /// controller offers Save (edit the chosen settings) and Save As (new settings), and applies the result
        /// </summary>
        NotEditable = 16
    }

    /// <summary>
    /// The texts a settings controller shows
    /// </summary>
    public enum SettingsControllerStrings
    {
        SaveAsCaption,
        SaveAsName,
        DeleteQuestion
    }

    /// <summary>
    /// Where the chosen settings are remembered
    /// </summary>
    public interface ISettingsControllerPropertiesHolder
    {
        LayoutSettingsInfo CurrentSettings { get; set; }

        bool CanSave { get; }

        void Save();
    }

    public class SettingsController
    {
        readonly ImageComboBoxEdit m_editor;
        readonly LayoutSettingsCollection m_collection;
        readonly ILocalizer<SettingsControllerStrings, string> m_strings;
        readonly ILocalizer<LayoutSettingsTypes, Image> m_icons;
        readonly ILocalizer<LayoutSettingsTypes, string> m_types;
        readonly int m_iconOffset;
        readonly bool m_notEditable;
        ISettingsControllerPropertiesHolder m_holder;
        LayoutSettingsInfo m_current;
        bool m_filling;

        /// <summary>
        /// Takes over the editor: its items become the settings, with the icon of their type, and the chosen
        /// buttons are put among its buttons from <paramref name="buttonsIndex"/> on
        /// </summary>
        public SettingsController(ImageComboBoxEdit editor, LayoutSettingsCollection collection, ILocalizer<SettingsControllerStrings, string> strings,
            ILocalizer<LayoutSettingsTypes, Image> icons, ILocalizer<LayoutSettingsTypes, string> types, ILocalizer<SettingsControllerButtons, string> buttonNames,
            int buttonsIndex, SettingsControllerButtons buttons)
        {
            m_editor = editor;
            m_collection = collection;
            m_strings = strings;
            m_icons = icons;
            m_types = types;
            m_notEditable = (buttons & SettingsControllerButtons.NotEditable) != 0;
            if (m_notEditable)
            {
                buttons |= SettingsControllerButtons.Save | SettingsControllerButtons.SaveAs;
            }
            if (editor.Properties.SmallImages == null)
            {
                editor.Properties.SmallImages = new ImageList();
            }
            m_iconOffset = editor.Properties.SmallImages.Images.Count;
            foreach (var type in new[] { LayoutSettingsTypes.Public, LayoutSettingsTypes.Private })
            {
                editor.Properties.SmallImages.Images.Add(m_icons.Localize(type));
            }
            foreach (var button in new[] { SettingsControllerButtons.Save, SettingsControllerButtons.SaveAs, SettingsControllerButtons.Delete, SettingsControllerButtons.Apply })
            {
                if ((buttons & button) != 0)
                {
                    editor.Properties.Buttons.Insert(Math.Min(buttonsIndex++, editor.Properties.Buttons.Count), new EditorButton(ButtonPredefines.Glyph, buttonNames.Localize(button), -1, true, true,
                        false, ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(Keys.None), new DevExpress.Utils.SerializableAppearanceObject(),
                        buttonNames.Localize(button), button, null, true));
                }
            }
            editor.Properties.ButtonClick += editor_ButtonClick;
            editor.EditValueChanged += editor_EditValueChanged;
            collection.ListChanged += (sender, e) => FillItems();
            FillItems();
        }

        /// <summary>
        /// Takes over the bar item's editor; the chosen buttons come after its own first one
        /// </summary>
        public SettingsController(DevExpress.XtraBars.BarEditItem barEditItem, LayoutSettingsCollection collection, ILocalizer<SettingsControllerStrings, string> strings,
            ILocalizer<LayoutSettingsTypes, Image> icons, ILocalizer<LayoutSettingsTypes, string> types, ILocalizer<SettingsControllerButtons, string> buttonNames,
            SettingsControllerButtons buttons)
            : this(barEditItem.Editor, collection, strings, icons, types, buttonNames, 1, buttons)
        {
        }

        /// <summary>
        /// Raised when other settings are chosen, or the chosen ones are to be applied again
        /// </summary>
        public event EventHandler Changed;

        public LayoutSettingsCollection Collection
        {
            get { return m_collection; }
        }

        public LayoutSettingsInfo CurrentSettings
        {
            get { return m_current; }
        }

        public void InitializeOptions(ISettingsControllerPropertiesHolder holder, bool updateCurrentSettings)
        {
            m_holder = holder;
            if (updateCurrentSettings)
            {
                UpdateCurrentSettings();
            }
        }

        public void InitializeOptions(IOptionsWorkerController<SettingsOptions> controller, bool updateCurrentSettings)
        {
            InitializeOptions(new ControllerHolder(controller), updateCurrentSettings);
        }

        public void InitializeOptions<T>(OptionsWorker<T> worker, bool updateCurrentSettings) where T : SettingsOptions, new()
        {
            if (worker.Options == null)
            {
                worker.SetFromStrongOptions(new T());
            }
            InitializeOptions(new WorkerHolder(worker.Options), updateCurrentSettings);
        }

        /// <summary>
        /// Lists the settings again and chooses those the options remember, if they are listed; raises Changed
        /// </summary>
        public void UpdateCurrentSettings()
        {
            FillItems();
            if (m_holder != null && m_holder.CurrentSettings != null && m_collection.GetSettings().Contains(m_holder.CurrentSettings))
            {
                Select(m_holder.CurrentSettings);
            }
            RaiseSettingsChanged();
        }

        /// <summary>
        /// Chooses the settings, if listed, else the default ones, and raises Changed
        /// </summary>
        public void SetCurrentSettings(LayoutSettingsInfo info)
        {
            FillItems();
            Select(info != null && m_collection.GetSettings().Contains(info) ? info : m_collection.DefaultSettings);
            RaiseSettingsChanged();
        }

        /// <summary>
        /// Writes the chosen settings into their store
        /// </summary>
        public bool RaiseSave()
        {
            return m_current != null && m_collection.Save(m_current, false);
        }

        public void RaiseSettingsChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the stored stream of the chosen settings; null when they are not stored
        /// </summary>
        public Stream GetCurrentSettingsStream()
        {
            return m_collection.GetStream(m_current);
        }

        void FillItems()
        {
            var settings = m_collection.GetSettings();
            if (m_current == null || !settings.Contains(m_current))
            {
                m_current = m_collection.DefaultSettings;
            }
            m_filling = true;
            m_editor.Properties.Items.Clear();
            foreach (var info in settings)
            {
                m_editor.Properties.Items.Add(new ImageComboBoxItem(info.Name + " (" + m_types.Localize(info.Type) + ")", info, m_iconOffset + (int)info.Type));
            }
            m_editor.EditValue = m_current;
            m_filling = false;
        }

        void Select(LayoutSettingsInfo info)
        {
            m_current = info;
            m_filling = true;
            m_editor.EditValue = info;
            m_filling = false;
            if (m_holder != null)
            {
                m_holder.CurrentSettings = info;
                if (m_holder.CanSave)
                {
                    m_holder.Save();
                }
            }
        }

        bool SaveAs()
        {
            using (var dialog = new BaseDialogForm { DialogButtonContent = DialogFormButtonContent.OkCancel, Text = m_strings.Localize(SettingsControllerStrings.SaveAsCaption), ClientSize = new Size(300, 90) })
            {
                var name = new TextBox { Dock = DockStyle.Top };
                dialog.Controls.Add(name);
                dialog.Controls.Add(new Label { Text = m_strings.Localize(SettingsControllerStrings.SaveAsName), Dock = DockStyle.Top });
                dialog.Shown += (sender, e) => name.Focus();
                if (dialog.ShowDialog(m_editor.FindForm()) != DialogResult.OK || name.Text.Trim().Length == 0)
                {
                    return false;
                }
                var info = new LayoutSettingsInfo(name.Text.Trim(), m_collection.NewSettingsArePublic);
                if (m_collection.Save(info, true))
                {
                    Select(info);
                    return true;
                }
                return false;
            }
        }

        void editor_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (!(e.Button.Tag is SettingsControllerButtons))
            {
                return;
            }
            switch ((SettingsControllerButtons)e.Button.Tag)
            {
                case SettingsControllerButtons.Save:
                    if (RaiseSave() && m_notEditable)
                    {
                        RaiseSettingsChanged();
                    }
                    break;
                case SettingsControllerButtons.SaveAs:
                    var chosen = m_current;
                    if (SaveAs() && (m_notEditable || !Equals(chosen, m_current)))
                    {
                        RaiseSettingsChanged();
                    }
                    break;
                case SettingsControllerButtons.Delete:
                    if (m_current != null && MessageBox.Show(m_editor.FindForm(), string.Format(m_strings.Localize(SettingsControllerStrings.DeleteQuestion), m_current.Name),
                        m_editor.FindForm() == null ? string.Empty : m_editor.FindForm().Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        m_collection.Delete(m_current);
                        Select(m_collection.DefaultSettings);
                        RaiseSettingsChanged();
                    }
                    break;
                case SettingsControllerButtons.Apply:
                    RaiseSettingsChanged();
                    break;
            }
        }

        void editor_EditValueChanged(object sender, EventArgs e)
        {
            var info = m_editor.EditValue as LayoutSettingsInfo;
            if (m_filling || info == null || info.Equals(m_current))
            {
                return;
            }
            Select(info);
            RaiseSettingsChanged();
        }

        sealed class ControllerHolder : ISettingsControllerPropertiesHolder
        {
            readonly IOptionsWorkerController<SettingsOptions> m_controller;

            public ControllerHolder(IOptionsWorkerController<SettingsOptions> controller)
            {
                m_controller = controller;
            }

            public LayoutSettingsInfo CurrentSettings
            {
                get { return m_controller.Options.CurrentSettings; }
                set { m_controller.Options.CurrentSettings = value; }
            }

            public bool CanSave
            {
                get { return m_controller.CanSave; }
            }

            public void Save()
            {
                m_controller.Save();
            }
        }

        /// <summary>
        /// Remembers the settings in a loaded options set, which has no store of its own
        /// </summary>
        sealed class WorkerHolder : ISettingsControllerPropertiesHolder
        {
            readonly SettingsOptions m_options;

            public WorkerHolder(SettingsOptions options)
            {
                m_options = options;
            }

            public LayoutSettingsInfo CurrentSettings
            {
                get { return m_options.CurrentSettings; }
                set { m_options.CurrentSettings = value; }
            }

            public bool CanSave
            {
                get { return false; }
            }

            public void Save()
            {
            }
        }
    }
}
