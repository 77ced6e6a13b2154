/*
 * A filter tree paired with a profile selector whose SettingsController stores and loads named
 * profiles, each holding the tree's filter item states serialized as a FiltersCollection. Saving
 * goes through the layout collection's save callback, which writes the current states to a stream.
 * Loading happens in the controller's Changed handler, which deserializes the current settings
 * stream back into the tree. Save and restore do nothing until the profile collection reports it
 * is initialized, which also controls whether the profile panel is shown. The nested formatter
 * writes a filter count, then each filter's info and its values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Common.Forms.Settings;
using Quest.Shared.Settings;
using Quest.Shared.Serialization;
using Quest.Shared.Options;
using Quest.Shared.Resources;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.Filter;
using Quest.Shared.Memorizing;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors.Controls;
using System.IO;

namespace Quest.Schema.Common.UI.Filters
{
	[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "Quest.Schema.Common.UI.Filters.TreeFiltersControlWithProfilesControl.m_profileSettingsController")]
	public class TreeFiltersControlWithProfilesControl : SchemaBaseControl
	{
		public const string ProfileExtension = ".frmbin";
		/// <summary>
		/// Name under which the tree's visible-filter layout is read and written through the layout
		/// extractor.
		/// </summary>
		public const string LayoutSaveName = "visible_filters";
		public const string DefaultProfileName = "Default";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList;
		private DevExpress.XtraEditors.LabelControl labelProfiles;
		private DevExpress.XtraEditors.ImageComboBoxEdit profilesEdit;
		private DevExpress.XtraEditors.PanelControl panelProfiles;
		private TreeFiltersControl filtersTree;

		private readonly SettingsController m_profileSettingsController;
		/// <summary>
		/// Context from the last FillFilters call, reused to fill the customize dialog's editor; it
		/// stays default until FillFilters runs.
		/// </summary>
		private FilterValuesContext m_lastContext;

		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "This method dispose components container")]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeFiltersControlWithProfilesControl));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.profilesEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.labelProfiles = new DevExpress.XtraEditors.LabelControl();
			this.panelProfiles = new DevExpress.XtraEditors.PanelControl();
			this.filtersTree = new TreeFiltersControl();
			((System.ComponentModel.ISupportInitialize)(this.profilesEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelProfiles)).BeginInit();
			this.panelProfiles.SuspendLayout();
			this.SuspendLayout();

			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "Options_Save.ico");
			this.imageList.Images.SetKeyName(1, "Options_Delete.ico");
			this.imageList.Images.SetKeyName(2, "Options_New.ico");

			resources.ApplyResources(this.profilesEdit, "profilesEdit");
			this.profilesEdit.Name = "profilesEdit";
			resources.ApplyResources(toolTipItem1, "toolTipItem1");
			superToolTip1.Items.Add(toolTipItem1);
			this.profilesEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("profilesEdit.Properties.Buttons")))),
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("profilesEdit.Properties.Buttons1"))), resources.GetString("profilesEdit.Properties.Buttons2"), ((int)(resources.GetObject("profilesEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("profilesEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("profilesEdit.Properties.Buttons5"))), ((bool)(resources.GetObject("profilesEdit.Properties.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("profilesEdit.Properties.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("profilesEdit.Properties.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("profilesEdit.Properties.Buttons9"), resources.GetString("profilesEdit.Properties.Buttons10"), superToolTip1, ((bool)(resources.GetObject("profilesEdit.Properties.Buttons11"))))});
			this.profilesEdit.Properties.SmallImages = this.imageList;
			this.profilesEdit.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.profilesEdit_Properties_ButtonClick);

			resources.ApplyResources(this.labelProfiles, "labelProfiles");
			this.labelProfiles.Name = "labelProfiles";

			this.panelProfiles.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelProfiles.Controls.Add(this.labelProfiles);
			this.panelProfiles.Controls.Add(this.profilesEdit);
			resources.ApplyResources(this.panelProfiles, "panelProfiles");
			this.panelProfiles.Name = "panelProfiles";

			resources.ApplyResources(this.filtersTree, "filtersTree");
			this.filtersTree.Name = "filtersTree";

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.filtersTree);
			this.Controls.Add(this.panelProfiles);
			this.Name = "TreeFiltersControlWithProfilesControl";
			((System.ComponentModel.ISupportInitialize)(this.profilesEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelProfiles)).EndInit();
			this.panelProfiles.ResumeLayout(false);
			this.panelProfiles.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Events

		/// <summary>
		/// Subscriptions go straight to the inner filter tree, so handlers fire on the tree's own
		/// changes and are not stored here.
		/// </summary>
		public event EventHandler Changed
		{
			add { this.filtersTree.Changed += value; }
			remove { this.filtersTree.Changed -= value; }
		}

		#endregion

		#region Ctor

		public TreeFiltersControlWithProfilesControl()
		{
			InitializeComponent();

			// The collection calls saveProfile whenever a profile is saved. Its extractors are
			// left default here; Initialize sets the real ones and then refreshes panel
			// visibility.
			var layoutCollection = new LayoutSettingsCollection(this.saveProfile);
			layoutCollection.Initialize(default(INamedStreamExtractor), default(INamedStreamExtractor), new LayoutSettingsInfo("default", true));

			// The button set is All with the Apply flag cleared, so every controller button except
			// Apply is offered.
			m_profileSettingsController = new SettingsController(
				this.profilesEdit,
				layoutCollection,
				new FilterStringsLocalizer(),
				new FilterIconsLocalizer(),
				new FilterSettingsTypesLocalizer(),
				FilterButtonsNameLocalizer.Instance,
				1,
				SettingsControllerButtons.All & ~SettingsControllerButtons.Apply);
			// Wired before any profile is applied, so each profile change pushes its stored states
			// into the tree.
			m_profileSettingsController.Changed += profileSettingsController_Changed;

			refreshProfilesVisibility();
		}

		#endregion

		#region Properties

		public SettingsController ProfileController
		{
			[DebuggerStepThrough]
			get { return m_profileSettingsController; }
		}

		/// <summary>
		/// Reads the panel visibility that refreshProfilesVisibility sets from the collection's
		/// IsInitialized, so it serves as the profiles-ready flag.
		/// </summary>
		public bool IsProfilesInitialized
		{
			[DebuggerStepThrough]
			get { return this.panelProfiles.Visible; }
		}

		#endregion

		#region Initialize

		/// <summary>
		/// All three overloads forward to the profile controller, passing updateCurrentSettings
		/// unchanged.
		/// </summary>
		public void InitializeOptions(ISettingsControllerPropertiesHolder holder, bool updateCurrentSettings)
		{
			m_profileSettingsController.InitializeOptions(holder, updateCurrentSettings);
		}
		public void InitializeOptions(IOptionsWorkerController<SettingsOptions> controller, bool updateCurrentSettings)
		{
			m_profileSettingsController.InitializeOptions(controller, updateCurrentSettings);
		}
		public void InitializeOptions<T>(Shared.Options.OptionsWorker<T> worker, bool updateCurrentSettings) where T : SettingsOptions, new()
		{
			m_profileSettingsController.InitializeOptions(worker, updateCurrentSettings);
		}

		/// <summary>
		/// Order matters: the tree gets its layout and filter definitions first, with a default
		/// context. The profile collection then gets its extractors and default profile, and only
		/// after that is panel visibility recomputed.
		/// </summary>
		public void Initialize(IEnumerable<FilterInfo> filters, INamedStreamExtractor layoutExtractor, INamedStreamExtractor publicProfileExtractor, INamedStreamExtractor privateProfileExtractor, LayoutSettingsInfo defaultFilterProfile)
		{
			this.filtersTree.Initialize(layoutExtractor, LayoutSaveName);
			this.filtersTree.FillFilters(filters, default(FilterValuesContext));

			m_profileSettingsController.Collection.Initialize(publicProfileExtractor, privateProfileExtractor, defaultFilterProfile);
			refreshProfilesVisibility();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stores the context for the customize dialog and refills the filter values. It then
		/// reapplies the current profile so that its saved states land on the freshly filled items.
		/// </summary>
		public void FillFilters(FilterValuesContext context)
		{
			m_lastContext = context;
			this.filtersTree.FillFilters(context);
			RestoreCurrentProfile();
		}

		public void UpdateCurrentProfile()
		{
			m_profileSettingsController.UpdateCurrentSettings();
		}
		/// <summary>
		/// Returns true without saving when profiles are not set up, so callers see success;
		/// otherwise the controller's result is returned.
		/// </summary>
		public bool SaveProfile()
		{
			if (!IsProfilesInitialized)
				return true;

			return m_profileSettingsController.RaiseSave();
		}
		/// <summary>
		/// Does nothing before profiles are initialized; otherwise asks the controller to raise its
		/// settings-changed notification for the current profile.
		/// </summary>
		public void RestoreCurrentProfile()
		{
			if (!IsProfilesInitialized)
				return;

			m_profileSettingsController.RaiseSettingsChanged();
		}

		public FiltersCollection GetFilterItems()
		{
			return this.filtersTree.GetStatusFromFilterItems();
		}
		public string GetOverview(bool allowHtmlText)
		{
			return this.filtersTree.GetOverview(allowHtmlText);
		}

		#endregion

		#region Private

		/// <summary>
		/// Save callback for the layout collection. The stream taken from the holder is disposed
		/// after writing, and true is returned whatever was written.
		/// </summary>
		private bool saveProfile(ThreadSafeObjectHolder<Stream> streamHolder, SaveSettingsContext context)
		{
			using (var stream = streamHolder.Value)
			{
				saveProfile(stream);
			}
			return true;		// always can to save
		}
		private void saveProfile(Stream stream)
		{
			// Uses the FiltersCollection formatter declared below, so the stored bytes follow its
			// count-then-entries layout.
			var formatter = Formatters.GetFormatter<FiltersCollection>();
			formatter.SerializeTo(this.filtersTree.GetStatusFromFilterItems(), stream);
		}

		private void refreshProfilesVisibility()
		{
			this.panelProfiles.Visible = m_profileSettingsController.Collection.IsInitialized;
		}

		/// <summary>
		/// A null stream means the current profile has nothing stored, and the tree is left as it
		/// is. Otherwise the stream is read as a FiltersCollection, applied to the tree and then
		/// disposed.
		/// </summary>
		private void profileSettingsController_Changed(object sender, EventArgs e)
		{
			using (var stream = m_profileSettingsController.GetCurrentSettingsStream())
			{
				if (ReferenceEquals(stream, null))
					return;

				var formatter = Formatters.GetFormatter<FiltersCollection>();
				var filterItems = formatter.DeserializeFrom(stream);

                this.filtersTree.SetStatusToFilterItems(filterItems);
			}
		}

		private void profilesEdit_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Only the glyph button tagged "Edit" opens the customize dialog; this handler ignores
			// other buttons.
			if ((e.Button.Kind == ButtonPredefines.Glyph) && "Edit".Equals(e.Button.Tag))
			{
				using (var form = new TreeFiltersCustomizeForm())
				{
					Activate(this.Platform, form.Controls);

					// The editor gets all raw filters with the last context, then the hidden
					// items, then the hidden filter and item marks, so the dialog opens showing
					// the tree's current hidden state.
					form.Editor.Initialize(null, null);
					form.Editor.FillFilters(this.filtersTree.RawFilters, m_lastContext);
					form.Editor.FillMissed(this.filtersTree.FiltersLayout.HiddenItems);
					form.Editor.SetStatusToFilters(this.filtersTree.FiltersLayout.HiddenFilters, false);
					form.Editor.SetStatusToFilterItems(this.filtersTree.FiltersLayout.HiddenItems, false, this.filtersTree.FiltersLayout.HiddenFilters);
					form.Editor.ExpandAll();
					if (form.ShowDialog(this.FindForm()) == System.Windows.Forms.DialogResult.OK)
					{
						// On OK a new layout is built from the dialog's filter and item states,
						// keeping the tree's current collapsed filters; on cancel the layout is
						// untouched.
						var layout = new TreeFiltersLayout(form.Editor.GetStatusFromFilters(false), this.filtersTree.FiltersLayout.CollapsedFilters, form.Editor.GetStatusFromFilterItems(false, false));
						this.filtersTree.FiltersLayout = layout;
					}
				}
			}
		}

		#endregion
	}

	#region FiltersCollection

	/// <summary>
	/// The binary form comes from the nested Formatter named in this attribute.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class FiltersCollection : IEnumerable<KeyValuePair<FilterInfo, List<Object>>>
	{
		/// <summary>
		/// Maps each filter to its list of values; keys follow FilterInfo equality, and Add throws
		/// on a duplicate key.
		/// </summary>
		private readonly Dictionary<FilterInfo, List<Object>> m_dict;

		public FiltersCollection()
			: this(new Dictionary<FilterInfo, List<Object>>())
		{
		}
		/// <summary>
		/// Wraps the given dictionary without copying it; the formatter uses this to hand over a
		/// freshly built dictionary.
		/// </summary>
		private FiltersCollection(Dictionary<FilterInfo, List<Object>> dict)
		{
			m_dict = dict;
		}

		#region Props

		public Dictionary<FilterInfo, List<Object>>.ValueCollection Values
		{
			get { return m_dict.Values; }
		}

		public int Count
		{
			get { return m_dict.Count; }
		}

		#endregion

		#region Methods

		public void Clear()
		{
			m_dict.Clear();
		}
		public void Add(FilterInfo key, List<Object> value)
		{
			m_dict.Add(key, value);
		}

		public bool TryGetValue(FilterInfo key, out List<Object> value)
		{
			return m_dict.TryGetValue(key, out value);
		}

		#endregion

		#region  IEnumerable<KeyValuePair<FilterInfo,List<Object>>> Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
		public IEnumerator<KeyValuePair<FilterInfo, List<Object>>> GetEnumerator()
		{
			return m_dict.GetEnumerator();
		}

		#endregion

		#region Formatter

		private sealed class Formatter : CompatibilityByteClassFormatter<FiltersCollection>
		{
			private readonly Formatter<FilterInfo> m_infoFormatter = Formatters.GetFormatter<FilterInfo>();

			protected override void ProtectedSerializeTo(FiltersCollection value, BinaryWriter writer)
			{
				// Layout: an Int32 filter count, then per filter its FilterInfo, an Int32 value
				// count and each value written by that filter's own Serialize. For example, one
				// filter with two values gives 1, info, 2, value, value.
				writer.Write(value.m_dict.Count);
				foreach (var pair in value.m_dict)
				{
					m_infoFormatter.SerializeTo(pair.Key, writer);

					var childList = pair.Value;
					writer.Write(childList.Count);
					foreach (var child in childList)
					{
						pair.Key.Serialize(child, writer);
					}
				}
			}

			protected override FiltersCollection ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				// Reads in the same order. Each value is decoded by the FilterInfo just read, so
				// the info must come before its values, and a repeated filter in the stream makes
				// Dictionary.Add throw.
				var count = reader.ReadInt32();
				var dictionary = new Dictionary<FilterInfo, List<Object>>(count);
				for (var filterIndex = 0; filterIndex < count; filterIndex++)
				{
					var filterInfo = m_infoFormatter.DeserializeFrom(reader);
					var childCount = reader.ReadInt32();

					var childList = new List<Object>(childCount);
					for (var childIndex = 0; childIndex < childCount; childIndex++)
					{
						childList.Add(filterInfo.Deserialize(reader));
					}

					dictionary.Add(filterInfo, childList);
				}

				return new FiltersCollection(dictionary);
			}
			/// <summary>
			/// Every collection is written with compatibility version 1.
			/// </summary>
			protected override byte GetCompatibilityVersion(FiltersCollection value)
			{
				return 1;
			}
		}

		#endregion
	}

	#endregion
}
