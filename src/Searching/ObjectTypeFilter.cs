/*
 * A user control that shows search object types as a checked list. Its entries come from a set
 * controller's CurrentSet, and a visibility controller hides or disables each type. A change event
 * from either controller, a newly supplied controller, or the sort command rebuilds the list
 * through applyChangesToList. That method saves the current checks and puts them back through
 * SelectItems after refilling. During bulk updates m_listChanging keeps the per-item ItemCheck
 * handler quiet, so Changed is raised once at the end. The type localizer is set only in
 * OnDIContainerActivated, and item names and icons depend on it, so DI activation must come before
 * any rebuild that adds items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraEditors.Controls;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Searching
{
    public class ObjectTypeFilter : SchemaBaseControl
    {
        private IObjTypeSetController m_setController;
        private ILocalizerWithNameAndIcon<SearchObjType> m_typeLocalizer;
        private ILocalizer<SearchObjType, string> m_typeDescLocalizer;
        private IObjTypeVisibilityController m_visibilityController;
        /// <summary>
        /// True while code changes many check states at once. checkList_ItemCheck then skips
        /// raising Changed, so the whole batch produces a single notification.
        /// </summary>
        private bool m_listChanging;
        /// <summary>
        /// The selection to put back after a rebuild. It is either the list reference passed to
        /// SelectItems (not a copy) or the checks captured at the start of applyChangesToList.
        /// </summary>
        private List<SearchObjType> m_lastSelectedTypes;

        /// <summary>Событие возникает при изменении списка элементов.</summary>
        public EventHandler Changed;

        /// <summary>Инициализирует класс <pre>ObjectTypeFilter</pre>.</summary>
        public ObjectTypeFilter()
        {
            InitializeComponent();
            // No set controller exists yet, so this rebuild leaves the list empty; entries appear
            // once InitializeSetController supplies one.
            InitializeVisibilityController(null);
        }

        /// <summary>Вызывается после активации DI-контейнера.</summary>
        protected override void OnDIContainerActivated()
        {
            base.OnDIContainerActivated();

            // Before this point m_typeLocalizer is null, and addItem would dereference it. Here
            // imageList is filled and the check list is told to draw icons through getTypeImage at
            // the image list's width.
            m_typeLocalizer = new SearchObjTypeCombineLocalizer(DIContainer.Get<SchemaUIService>().GetPluralTypeLocalizer());
            m_typeLocalizer.Fill(imageList);
            checkList.SetGetImageMethod(imageList.ImageSize.Width, getTypeImage);
        }

        /// <summary>Возвращает <pre>true</pre>, если список имеет хотя бы одну отмеченную активную метку.</summary>
        public bool HasChecked
        {
            get
            {
                foreach (CheckedListBoxItem chk in checkList.Items)
                {
                    // Disabled entries do not count even when checked, which matches
                    // GetSelectedItems().
                    if (chk.CheckState == CheckState.Checked && chk.Enabled)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>Возвращает или задает текст верхнего индикатора.</summary>
        [Browsable(true)]
        public override string Text
        {
            [DebuggerStepThrough] get { return caption.Text; }
            [DebuggerStepThrough] set { caption.Text = value; }
        }

        /// <summary>Возвращает или задает видимость верхнего индикатора.</summary>
        public bool CaptionVisible
        {
            [DebuggerStepThrough] get { return caption.Visible; }
            [DebuggerStepThrough] set { caption.Visible = value; }
        }

        /// <summary>Инициализирует дополнительный локализатор.</summary>
        /// <param name="localizer">Дополнительный локализатор.</param>
        public void InitializeDescLocalizer(ILocalizer<SearchObjType, string> localizer)
        {
            m_typeDescLocalizer = localizer;
        }

        /// <summary>Инициализирует контроллера.</summary>
        /// <param name="controller">Контроллер.</param>
        public void InitializeSetController([CanBeNull] IObjTypeSetController controller)
        {
            // Unsubscribes from the previous controller first, so a replaced controller no longer
            // rebuilds this list. Passing null leaves the list empty after the rebuild.
            if (!ReferenceEquals(m_setController, null))
            {
                m_setController.CurrentSetChanged -= setController_CurrentSetChanged;
            }

            m_setController = controller;

            if (!ReferenceEquals(m_setController, null))
            {
                m_setController.CurrentSetChanged += setController_CurrentSetChanged;
            }

            applyChangesToList();
        }

        /// <summary>Инициализирует контроллера.</summary>
        /// <param name="controller">Контроллер.</param>
        public void InitializeVisibilityController([CanBeNull] IObjTypeVisibilityController controller)
        {
            if (!ReferenceEquals(m_visibilityController, null))
            {
                m_visibilityController.VisibilityChanged -= visibilityController_VisibilityChanged;
            }

            // A null argument is replaced by the shared empty controller, so from here on
            // m_visibilityController is never null.
            m_visibilityController = controller ?? EmptyObjTypeVisibilityController.Instance;

            if (!ReferenceEquals(m_visibilityController, null))
            {
                m_visibilityController.VisibilityChanged += visibilityController_VisibilityChanged;
            }

            applyChangesToList();
        }

        /// <summary>Выбирает элементы.</summary>
        /// <param name="items">Элементы, которые необходимо выбрать.</param>
        public void SelectItems(List<SearchObjType> items)
        {
            // Kept by reference: later rebuilds reapply this same list, so if the caller changes
            // it afterwards, what gets restored changes too.
            m_lastSelectedTypes = items;
            m_listChanging = true;
            checkList.SuspendLayout();

            // Null is treated as an empty selection, which unchecks every entry, disabled ones
            // included.
            var typesList = m_lastSelectedTypes ?? new List<SearchObjType>();

            for (int i = 0; i < checkList.Items.Count; i++)
            {
                var chk = checkList.Items[i];
                var objType = (SearchObjType)chk.Value;
                // Contains scans the whole list for each entry, so cost grows with entries times
                // selected types. Types that have no entry in the list are simply ignored.
                chk.CheckState = typesList.Contains(objType) ? CheckState.Checked : CheckState.Unchecked;
            }

            checkList.ResumeLayout(false);
            m_listChanging = false;
            // Raised once, even when no check state actually changed.
            OnChanged();
        }

        /// <summary>Возвращает выбранные элементы.</summary>
        /// <returns>Выбранные элементы.</returns>
        [Pure]
        [NotNull]
        public List<SearchObjType> GetSelectedItems()
        {
            return GetSelectedItems(false);
        }

        /// <summary>Возвращает выбранные элементы.</summary>
        /// <param name="ignoreEnable">
        /// <pre>True</pre>, если необходимо проигнорировать свойство <see cref="CheckedListBoxItem.Enabled" />.
        /// </param>
        /// <returns>Выбранные элементы.</returns>
        [Pure]
        [NotNull]
        public List<SearchObjType> GetSelectedItems(bool ignoreEnable)
        {
            List<SearchObjType> list = new List<SearchObjType>();

            foreach (CheckedListBoxItem chk in checkList.Items)
            {
                if (chk.CheckState == CheckState.Checked)
                {
                    // With ignoreEnable true, checked but disabled entries are returned too.
                    // applyChangesToList relies on this so that disabled selections survive a
                    // rebuild.
                    if (chk.Enabled || ignoreEnable)
                    {
                        list.Add((SearchObjType)chk.Value);
                    }
                }
            }

            return list;
        }

        /// <summary>Возвращает названия выбранных элементов.</summary>
        /// <returns>Выбранные элементы.</returns>
        [Pure]
        [NotNull]
        public IEnumerable<string> GetSelectedItemsNames()
        {
            List<string> list = new List<string>();

            foreach (CheckedListBoxItem chk in checkList.Items)
            {
                if (chk.CheckState == CheckState.Checked && chk.Enabled)
                {
                    // Description is the display text chosen in addItem, so these names follow the
                    // description localizer whenever it gave a non-empty value.
                    list.Add(chk.Description);
                }
            }

            return list;
        }

        /// <summary>Вызывает событие <see cref="Changed" />.</summary>
        private void OnChanged()
        {
            if (!ReferenceEquals(Changed, null))
            {
                Changed(this, EventArgs.Empty);
            }
        }

        private Image getTypeImage(object objType)
        {
            if (objType is SearchObjType)
            {
                SearchObjType t = (SearchObjType) objType;
                // The icon index comes from the type localizer. A negative index means no icon,
                // and a value that is not a SearchObjType also gives null.
                var index = m_typeLocalizer.Localize(t).IcoIndex;
                if (index >= 0)
                {
                    return imageList.Images[index];
                }
            }

            return null;
        }

        private CheckedListBoxItem addItem(SearchObjType type, CheckState state)
        {
            var name = m_typeLocalizer.Localize(type);

            string desc = null;
            if (!ReferenceEquals(m_typeDescLocalizer, null))
            {
                desc = m_typeDescLocalizer.Localize(type);
            }

            // Falls back to the localized name when there is no description localizer or it
            // returns null or an empty string.
            if (string.IsNullOrEmpty(desc))
            {
                desc = name.Name;
            }

            // Items.Add returns the new index, which is used to hand back the created item so the
            // caller can adjust it, for example to disable it.
            return checkList.Items[checkList.Items.Add(type, desc, state, true)];
        }

        private void applyChangesToList()
        {
            applyChangesToList(false);
        }

        private void applyChangesToList(bool sortAlphabetically)
        {
            checkList.SuspendLayout();

            // Checks are captured only from a non-empty list. Before the first fill, the selection
            // last given to SelectItems is therefore kept and applied once items exist.
            if (checkList.Items.Count != 0)
            {
                m_lastSelectedTypes = GetSelectedItems(true);
            }

            checkList.Items.Clear();

            // Without a set controller the list stays empty.
            if (ReferenceEquals(m_setController, null) || ReferenceEquals(m_visibilityController, null))
            {
                checkList.ResumeLayout(false);
                return;
            }

            IEnumerable<SearchObjTypeFilter> items = m_setController.CurrentSet;

            if (sortAlphabetically)
            {
                // Keys on a PairKey of the not-Visible flag and the localized name. This order
                // lasts only for this rebuild; later rebuilds started by controller events use the
                // default order.
                items = items.OrderBy(type => new PairKey<bool, string>(m_visibilityController.GetTypeVisibility(type.Type) != SearchObjTypeVisibility.Visible, m_typeLocalizer.Localize(type.Type).Name));
            }
            else
            {
                // false sorts before true, so Visible types come first, and OrderBy is stable, so
                // CurrentSet order is kept within each group. Example: [A disabled, B visible]
                // becomes [B, A].
                items = items.OrderBy(type => m_visibilityController.GetTypeVisibility(type.Type) != SearchObjTypeVisibility.Visible);
            }

            foreach (var objType in items)
            {
                // Entries whose own Visible flag is off are skipped whatever the visibility
                // controller says.
                if (objType.Visible)
                {
                    // Hidden types are left out, Disabled ones are added greyed with their check
                    // state kept, and any other enum value throws.
                    switch (m_visibilityController.GetTypeVisibility(objType.Type))
                    {
                        case SearchObjTypeVisibility.Hidden:
                            continue;
                        case SearchObjTypeVisibility.Visible:
                            // The first check state comes from the set entry, but SelectItems
                            // below overrides it whenever a remembered selection exists.
                            addItem(objType.Type, objType.Checked ? CheckState.Checked : CheckState.Unchecked);
                            break;
                        case SearchObjTypeVisibility.Disabled:
                            var item = addItem(objType.Type, objType.Checked ? CheckState.Checked : CheckState.Unchecked);
                            item.Enabled = false;
                            break;
                        default:
                            throw new ApplicationException("Wrong logical branch.");
                    }
                }
            }

            if (!ReferenceEquals(m_lastSelectedTypes, null))
            {
                // SelectItems raises Changed. When no selection is remembered, the rebuild ends
                // without notifying listeners.
                SelectItems(m_lastSelectedTypes);
            }
            checkList.ResumeLayout(false);
        }

        #region -- UI event handling --------------------------------------------------------

        private void changeAllState(CheckState checkState)
        {
            m_listChanging = true;
            // Disabled entries are changed as well, so Clear All also unchecks them.
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem chk in checkList.Items)
            {
                chk.CheckState = checkState;
            }
            m_listChanging = false;
            OnChanged();
        }

        private void checkList_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (m_listChanging)
            {
                return;
            }

            // Outside bulk updates, each check change raises Changed by itself.
            OnChanged();
        }

        private void setController_CurrentSetChanged([NotNull] object sender, EventArgs eventArgs)
        {
            applyChangesToList();
        }

        private void visibilityController_VisibilityChanged([NotNull] object sender, EventArgs eventArgs)
        {
            applyChangesToList();
        }

        private void barButtonCheckAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            changeAllState(CheckState.Checked);
        }

        private void barButtonClearAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            changeAllState(CheckState.Unchecked);
        }

        private void barButtonSortAlphabetically_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            applyChangesToList(true);
        }

        private void barButtonCustomize_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!ReferenceEquals(m_setController, null))
            {
                // The set controller is given the visibility controller. If customizing changes
                // the current set and the controller raises CurrentSetChanged, the subscribed
                // handler rebuilds the list.
                m_setController.CustomizeSet(m_visibilityController);
            }
        }

        private void caption_CheckAllClicked(object sender, EventArgs e)
        {
            changeAllState(CheckState.Checked);
        }

        private void caption_ClearAllClicked(object sender, EventArgs e)
        {
            changeAllState(CheckState.Unchecked);
        }

        #endregion

        #region -- Windows Forms Designer generated code ------------------------------------

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// <pre>true</pre>, если управляемый ресурс должен быть удален; иначе <pre>false</pre>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Connects checkList.ItemCheck, the four popup-menu commands and the caption's check-all
        /// and clear-all events to the handlers above. Each button's ImageIndex refers to the keyed
        /// images 0 UnCheckAll, 1 CheckAll and 2 Ascending.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectTypeFilter));
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollectionBarManager = new DevExpress.Utils.ImageCollection(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.caption = new Quest.Schema.Common.UI.Common.CaptionWithCheckButtons();
            this.checkList = new Quest.Common.Forms.DE.CheckedListBoxAdvControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonClearAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSortAlphabetically = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCustomize = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.checkList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionBarManager)).BeginInit();
            this.SuspendLayout();
            // 
            // checkList
            // 
            this.checkList.AlignByLeftItemsWithoutImage = true;
            this.checkList.CheckOnClick = true;
            resources.ApplyResources(this.checkList, "checkList");
            this.checkList.HorizontalScrollbar = true;
            this.checkList.MultiColumn = true;
            this.checkList.Name = "checkList";
            this.barManager.SetPopupContextMenu(this.checkList, this.popupMenu);
            this.checkList.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.checkList_ItemCheck);
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageCollectionBarManager;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonCheckAll,
            this.barButtonClearAll,
            this.barButtonSortAlphabetically,
            this.barButtonCustomize});
            this.barManager.MaxItemId = 4;
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonClearAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSortAlphabetically, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCustomize)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // barButtonCheckAll
            // 
            resources.ApplyResources(this.barButtonCheckAll, "barButtonCheckAll");
            this.barButtonCheckAll.Id = 0;
            this.barButtonCheckAll.ImageIndex = 1;
            this.barButtonCheckAll.Name = "barButtonCheckAll";
            this.barButtonCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCheckAll_ItemClick);
            // 
            // barButtonClearAll
            // 
            resources.ApplyResources(this.barButtonClearAll, "barButtonClearAll");
            this.barButtonClearAll.Id = 1;
            this.barButtonClearAll.ImageIndex = 0;
            this.barButtonClearAll.Name = "barButtonClearAll";
            this.barButtonClearAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonClearAll_ItemClick);
            // 
            // barButtonSortAlphabetically
            // 
            resources.ApplyResources(this.barButtonSortAlphabetically, "barButtonSortAlphabetically");
            this.barButtonSortAlphabetically.Id = 2;
            this.barButtonSortAlphabetically.ImageIndex = 2;
            this.barButtonSortAlphabetically.Name = "barButtonSortAlphabetically";
            this.barButtonSortAlphabetically.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSortAlphabetically_ItemClick);
            // 
            // barButtonCustomize
            // 
            resources.ApplyResources(this.barButtonCustomize, "barButtonCustomize");
            this.barButtonCustomize.Id = 3;
            this.barButtonCustomize.Name = "barButtonCustomize";
            this.barButtonCustomize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCustomize_ItemClick);
            // 
            // imageCollectionBarManager
            // 
            this.imageCollectionBarManager.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionBarManager.ImageStream")));
            this.imageCollectionBarManager.Images.SetKeyName(0, "UnCheckAll.ico");
            this.imageCollectionBarManager.Images.SetKeyName(1, "CheckAll.ico");
            this.imageCollectionBarManager.Images.SetKeyName(2, "Ascending.ico");
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // caption
            // 
            resources.ApplyResources(this.caption, "caption");
            this.caption.Hint = "";
            this.caption.Mode = Quest.Schema.Common.UI.Common.ShowCaptionMode.All;
            this.caption.Name = "caption";
            this.caption.SuperTip = null;
            this.caption.CheckAllClicked += new System.EventHandler(this.caption_CheckAllClicked);
            this.caption.ClearAllClicked += new System.EventHandler(this.caption_ClearAllClicked);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkList);
            this.Controls.Add(this.caption);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ObjectTypeFilter";
            ((System.ComponentModel.ISupportInitialize)(this.checkList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionBarManager)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        #endregion

        private Common.CaptionWithCheckButtons caption;
        private Quest.Common.Forms.DE.CheckedListBoxAdvControl checkList;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollectionBarManager;
        private DevExpress.XtraBars.BarButtonItem barButtonCheckAll;
        private DevExpress.XtraBars.BarButtonItem barButtonClearAll;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonSortAlphabetically;
        private DevExpress.XtraBars.BarButtonItem barButtonCustomize;
        /// <summary>
        /// Filled by the type localizer on DI activation and indexed by each type's IcoIndex in
        /// getTypeImage.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
    }
}
