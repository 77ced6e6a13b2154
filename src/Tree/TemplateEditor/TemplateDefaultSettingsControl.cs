/*
 * An editor panel for a TemplateDefaultSettings object. Initialize binds it, copies its sorting
 * and name resolver into the controls, and re-raises the settings' Changed event as this control's
 * Changed. A choice made in the name-resolver combo is written straight into the bound settings.
 * InitializeNameResolvers fills the combo's items with localized names and icons.
 */
using System;
using DevExpress.XtraEditors;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
    public partial class TemplateDefaultSettingsControl : XtraUserControl
    {
        #region Constructors

        public TemplateDefaultSettingsControl()
        {
            InitializeComponent();

            Enabled = false;
        }

        #endregion

        #region Methods

        public void Initialize(TemplateDefaultSettings settings)
        {
            // Detaches from the previously bound settings first, so the old object no longer
            // raises Changed here and combo edits no longer write into it.
            if (!ReferenceEquals(m_defaultSettings, null))
            {
                m_defaultSettings.Changed -= defaultSettings_Changed;
                comboBoxItemsNameResolver.EditValueChanging -= comboBoxItemsNameResolver_Changing;
            }

            m_defaultSettings = settings;

            Enabled = !ReferenceEquals(settings, null);

            if (!ReferenceEquals(m_defaultSettings, null))
            {
                sortingEditor.Value = m_defaultSettings.Sorting;
                // The combo handler is attached only after the initial values are set, so loading
                // does not write the resolver back into the settings.
                comboBoxItemsNameResolver.EditValue = m_defaultSettings.NameResolver;

                m_defaultSettings.Changed += defaultSettings_Changed;
                comboBoxItemsNameResolver.EditValueChanging += comboBoxItemsNameResolver_Changing;
            }
            else
            {
                // With null settings the controls are reset to an empty sort and no resolver, and
                // no handlers stay attached.
                sortingEditor.Value = new SortDescription();
                comboBoxItemsNameResolver.EditValue = null;
            }
        }

        private void comboBoxItemsNameResolver_Changing(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            m_defaultSettings.NameResolver = (NameResolverInfo)e.NewValue;
        }

        public void InitializeNameResolvers(NameResolverInfoDictionary dictionary, ILocalizer<NameResolverInfo, string> localizer)
        {
            var filler = new RepositoryItemsLocalizeFiller<NameResolverInfo>(new EmptyLocalizerWithNameAndIcon<NameResolverInfo>(localizer), dictionary.Values);
            filler.FillItems(comboBoxItemsNameResolver.Properties.Items, DEColumnEditorConfig.Image);
        }

        #endregion

        #region Events

        public event EventHandler Changed;
        private void OnChanged()
        {
            // Copying the handler to a local keeps a handler removed between the check and the
            // call from causing a null invocation.
            var handler = Changed;
            if (!ReferenceEquals(handler, null))
                handler(this, EventArgs.Empty);
        }

        private void defaultSettings_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        #endregion

        #region Attributes

        private TemplateDefaultSettings m_defaultSettings;

        #endregion
    }
}
