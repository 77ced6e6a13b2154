/*
 * A user control that edits a SortDescription: where folders sit, and the sort direction of
 * folders and of items, each through its own image combo box. The constructor registers the three
 * combos for binding and fills them with localized enum entries and their icons. Setting Value
 * hands the new SortDescription to the base binding setup, and the overridden InitializeBinding
 * names which SortDescription property each combo's EditValue maps to.
 */
using System.Diagnostics;
using System.ComponentModel;
using Quest.Common.Forms.Binding;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.FolderPosition;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.SortDirection;
using Quest.Schema.Common.UI.Properties;
using SortDescription = Quest.Schema.Common.Interfaces.Viewer.Template.SortDescription;
using Quest.Shared.Localization;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
	public sealed partial class SortingEditor : UserControlWithBinding
	{
		/// <summary>
		/// Never null once constructed, because both the constructor and the Value setter supply a
		/// default instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SortDescription m_value;

		public SortingEditor()
		{
			InitializeComponent();

			// Gives Value a usable object before any caller assigns one.
			m_value = new SortDescription();

			// Capacity 3 matches the three combos registered below.
			var bindList = new BindControls(3);
			bindList.Add(comboBoxFoldersPosition);
			bindList.Add(comboBoxFoldersSortDirection);
			bindList.Add(comboBoxItemsSortDirection);
			InitializeBindControls(bindList);

			//Localize combobox
			RepositoryItemsLocalizeFiller<FolderPositions> fillerFolderPosition =
				new RepositoryItemsLocalizeFiller<FolderPositions>(
					new FolderPositionLocalizer(),
					EnumHelper.GetValues<FolderPositions>());
			// All three combos use imageList as SmallImages, so the folder-position icons and the
			// sort-direction icons end up in the same list.
			fillerFolderPosition.FillImages(imageList);
			fillerFolderPosition.FillItems(comboBoxFoldersPosition.Properties.Items, DEColumnEditorConfig.SkipReadOnly);

			// A single filler serves both sort-direction combos, so they offer the same entries in
			// the same order.
			RepositoryItemsFiller fillerSortDirection =
				new RepositoryItemsLocalizeFiller<SortDirections>(
					new SortDirectionLocalizer(),
					EnumHelper.GetValues<SortDirections>());
			fillerSortDirection.FillImages(imageList);
			fillerSortDirection.FillItems(comboBoxFoldersSortDirection.Properties.Items, DEColumnEditorConfig.SkipReadOnly);
			fillerSortDirection.FillItems(comboBoxItemsSortDirection.Properties.Items, DEColumnEditorConfig.SkipReadOnly);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SortDescription Value
		{
            [DebuggerStepThrough]
			get { return m_value; }
            [DebuggerStepThrough]
			set
			{
				// A null assignment becomes a fresh default, so Value never returns null.
				m_value = value ?? new SortDescription();
				InitializeBinding(m_value);
			}
		}

		/// <summary>
		/// The third argument of each call is a SortDescription property name given as a string, so
		/// renaming that property is not caught at compile time.
		/// </summary>
		protected override void InitializeBinding()
		{
			BindControl(comboBoxFoldersPosition, "EditValue", "FoldersPosition");
			BindControl(comboBoxFoldersSortDirection, "EditValue", "FoldersSorting");
			BindControl(comboBoxItemsSortDirection, "EditValue", "ItemsSorting");
		}
	}
}
