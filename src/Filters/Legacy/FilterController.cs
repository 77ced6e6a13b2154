/*
 * Tracks which filter values are checked, in one of two modes. A static filter only keeps a list
 * of values. A dynamic filter owns one DevExpress BarCheckItem per value and shares each of those
 * items with every FilterPlaceDescriptor. Dynamic construction validates its arguments, localizes
 * captions and icons into a shared ImageList, optionally creates a "select all" button, and
 * registers items with the descriptors. It then applies tooltips, the select-all state and
 * visibility inside a BeginUpdate/EndUpdate bracket. Item clicks and select-all clicks recompute
 * the button state and raise Changed, and GetFilter reads the selection back. Most public members
 * return early for static filters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Filters.Legacy
{
    /// <summary>Контроллер фильтра.</summary>
    /// <typeparam name="T">Тип значения пункта фильтра.</typeparam>
    public sealed class FilterController<T>
    {
        #region Events

        /// <summary>Отработчик события изменения состояния контроллера.</summary>
        public EventHandler Changed;

        #endregion // Events

        #region Fields

        /// <summary>Коллекция пар значений пунктов фильтра и соответствующих им кнопок.
        /// Если коллекция имеет null значение, то это обозначает, что фильтр является статичным, 
        /// то есть поведение контрола фильтра зависит от коллекции <see cref="m_staticItems" />.
        /// Если коллекция НЕ null значение, то это обозначает, что фильтр является динамическим, 
        /// то есть поведение контрола фильтра зависит от состояния пунктов фильтра.</summary>
        private readonly Dictionary<T, BarCheckItem> m_items;
        /// <summary>Кнопка "Выделить все".</summary>
        private BarButtonItem m_allCheckButton;
        /// <summary>Локализатор состояния для кнопки "Выделить все".</summary>
        private readonly ILocalizerWithNameAndIcon<FilterAllCheckButtonStates> m_allCheckLocalizer;
        /// <summary>Дескрипторы, дополнительной информации сопровождающей фильтры.</summary>
        private readonly List<FilterPlaceDescriptor> m_descriptors;
        /// <summary>Локализатор пунктов фильтра.</summary>
        private ILocalizerWithNameAndIcon<T> m_localizer;
        /// <summary>Список иконок пунктов фильтра.</summary>
        private readonly ImageList m_images;
        /// <summary>Локализатор описания пункта фильтра.
        /// Если объект имеет null значение, то описание является пустым значением.</summary>
        private readonly ILocalizer<T, string> m_descriptionLocalizer;
        /// <summary>Стиль всплывающей подсказки.</summary>
        private ToolTipType m_toolTipType;
        /// <summary>Список проверенных пунктов фильтра.
        /// Объект имеет null значение, если фильтр является динамическим.</summary>
        private List<T> m_staticItems;
        /// <summary>Возможность отображения контроллера.</summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_visible = true;

        #endregion // Fields

        #region Static Methods

        /// <summary>
        /// Builds the item/state pairs for the shorter dynamic constructors with every value marked
        /// checked. A value that appears twice in items makes Dictionary.Add throw.
        /// </summary>
        private static IEnumerable<KeyValuePair<T, bool>> GetCheckedItems(T[] items)
        {
            var result = new Dictionary<T, bool>(items.Length);

            foreach (var item in items)
                result.Add(item, true);

            return result;
        }

        #endregion // Static Methods

        #region Methods

        private void OnChanged()
        {
            // Changed is a public field rather than an event, so the null check only guards
            // against the case where nothing is attached.
            if (!ReferenceEquals(Changed, null))
                Changed(this, EventArgs.Empty);
        }

        #endregion // Methods

        #region ~Default

        /// <summary>Конструктор статического фильтра.</summary>
        public FilterController(params T[] items)
        {
            // Static mode is marked by m_staticItems being non-null, which is what IsStatic tests.
            // The params array is copied into a new list, and m_items and m_descriptors stay null
            // in this mode.
            m_staticItems = new List<T>(items);
        }

        /// <summary>
        /// Конструктор динамического фильтра, с разметкой всех элементов контроллера
        /// <para> по умолчанию</para>
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para>localizer</para>
        ///   <para>- или -</para>
        ///   <para>images</para>
        ///   <para>- или -</para>
        ///   <para>items</para>
        /// </exception>   
        public FilterController(List<FilterPlaceDescriptor> descriptors, ILocalizerWithNameAndIcon<T> localizer,
            ImageList images, ILocalizer<T, string> descriptionLocalizer, params T[] items)
            : this(descriptors, localizer, images, descriptionLocalizer, null, items)
        {
        }

        /// <summary>
        /// Конструктор динамического фильтра, с разметкой всех элементов контроллера
        /// <para> по умолчанию</para>
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para>descriptors</para>
        ///   <para>- или -</para>
        ///   <para>localizer</para>
        ///   <para>- или -</para>
        ///   <para>images</para>
        ///   <para>- или -</para>
        ///   <para>items</para>
        /// </exception> 
        public FilterController(List<FilterPlaceDescriptor> descriptors, ILocalizerWithNameAndIcon<T> localizer,
            ImageList images, ILocalizer<T, string> descriptionLocalizer,
            ILocalizerWithNameAndIcon<FilterAllCheckButtonStates> allCheckLocalizer, params T[] items)
            : this(descriptors, localizer, images, descriptionLocalizer, allCheckLocalizer,
                GetCheckedItems(items))
        {
        }

        /// <summary>Конструктор динамического фильтра.</summary>
        /// <exception cref="ArgumentNullException">
        ///   <para>descriptors</para>
        ///   <para>- или -</para>
        ///   <para>localizer</para>
        ///   <para>- или -</para>
        ///   <para>images</para>
        ///   <para>- или -</para>
        ///   <para>items</para>
        /// </exception> 
        /// <exception cref="ArgumentException">
        ///   <see name="descriptors" />
        /// </exception>
        public FilterController(List<FilterPlaceDescriptor> descriptors, ILocalizerWithNameAndIcon<T> localizer,
            ImageList images, ILocalizer<T, string> descriptionLocalizer,
            ILocalizerWithNameAndIcon<FilterAllCheckButtonStates> allCheckLocalizer,
            IEnumerable<KeyValuePair<T, bool>> items)
        {
            if (ReferenceEquals(descriptors, null))
                throw new ArgumentNullException("descriptors");
            // At least one descriptor is required. Every item add, update bracket, visibility
            // change and select-all state is fanned out to the descriptors.
            if (descriptors.Count == 0)
                throw new ArgumentException(@"Descriptors' collection is empty", "descriptors");
            if (ReferenceEquals(localizer, null))
                throw new ArgumentNullException("localizer");
            if (ReferenceEquals(images, null))
                throw new ArgumentNullException("images");
            if (ReferenceEquals(items, null))
                throw new ArgumentNullException("items");
            m_descriptors = descriptors;
            // A clone of the item localizer is kept and its icons appended to images, so item
            // ImageIndex values refer to positions in that shared list. descriptionLocalizer may
            // be null, in which case items get empty descriptions.
            m_localizer = localizer.Clone();
            m_images = images;
            m_descriptionLocalizer = descriptionLocalizer;
            m_localizer.FillAppend(images);
            // The select-all localizer is optional. Without it no select-all button is created,
            // and every routine that updates the button returns early.
            if (!ReferenceEquals(allCheckLocalizer, null))
            {
                m_allCheckLocalizer = allCheckLocalizer;
                allCheckLocalizer.FillAppend(images);
            }
            // The dictionary must exist before InitFilter, which fills it while adding the
            // matching bar items to the descriptors.
            m_items = new Dictionary<T, BarCheckItem>();
            InitFilter(items, allCheckLocalizer);
        }

        #endregion // ~Default

        #region Properties

        public bool IsStatic
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return !ReferenceEquals(m_staticItems, null); }
        }

        /// <summary>Стиль всплывающей подсказки.</summary>
        public ToolTipType ToolTipType
        {
            get { return m_toolTipType; }
            set
            {
                // Setting the same style again does nothing. A static filter only records the
                // style.
                if (m_toolTipType == value)
                    return;
                m_toolTipType = value;
                if (IsStatic)
                    return;
                // Tooltips are rebuilt in the new style. The select-all state is reapplied because
                // the descriptors receive the tooltip type in that call.
                InitToolTip();
                SetAllCheckButtonState();
            }
        }

        /// <summary>Возможность отображения контроллера.</summary>
        public bool Visible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_visible; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The flag is stored even for static filters, but only dynamic ones push it to the
                // bar items and descriptors.
                m_visible = value;
                if (IsStatic)
                    return;
                // The update bracket lets descriptors receive the visibility change as one batch.
                // The finally block ends the bracket even if ApplyVisible throws.
                BeginUpdate();
                try
                {
                    ApplyVisible();
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        #endregion // Properties

        #region Methods

        /// <overloads>Получить список проверенных пунктов фильтра.</overloads>
        /// <summary>Получить список проверенных пунктов фильтра.</summary>
        /// <param name="allAsNull">Значение, указывающее, что если все пункты фильтра проверенны, тогда возвращаемое значение = null.</param>
        /// <returns>Список проверенных пунктов фильтра, либо null, если все пункты фильтра проверенны.</returns>
        public List<T> GetFilter(bool allAsNull)
        {
            return GetFilter(allAsNull, false);
        }

        /// <summary>Получить список проверенных пунктов фильтра.</summary>
        /// <param name="allAsNull">Значение, указывающее, что если все пункты фильтра проверенны, тогда возвращаемое значение = null.</param>
        /// <param name="ignoreInvisible">Значение, указывающее необходимость игнорирования невидимых пунктов фильтра.</param>
        /// <returns>Список проверенных пунктов фильтра, либо null, если все пункты фильтра проверенны.</returns>
        public List<T> GetFilter(bool allAsNull, bool ignoreInvisible)
        {
            // A static filter returns a copy of its stored list and ignores both flags, so it
            // never returns null.
            if (IsStatic) return new List<T>(m_staticItems);
            var result = new List<T>(m_items.Count);
            bool all = true;
            // With ignoreInvisible, hidden items neither join the result nor clear "all". For
            // example, A checked, B unchecked and C hidden gives [A] with "all" false. An empty or
            // fully checked visible set returns null when allAsNull is true.
            foreach (var item in m_items)
                if (!ignoreInvisible || item.Value.Visibility != BarItemVisibility.Never)
                    if (item.Value.Checked) result.Add(item.Key);
                    else all = false;
            if (all && allAsNull)
                return null;
            return result;
        }

        /// <summary>
        /// Инициализировать значения представлений динамического фильтра.
        /// </summary>
        /// <param name="checkedItems">Проверенные пункты фильтра. 
        /// Может быть = null, в этом случае все пункты фильтра проверенны.</param>
        public void Initialize(List<T> checkedItems)
        {
            if (IsStatic)
            {
                // For a static filter, null leaves the stored list unchanged and raises no
                // Changed. A non-null list is stored as the same instance, not a copy.
                if (ReferenceEquals(checkedItems, null))
                    return;
                m_staticItems = checkedItems;
            }
            else
            {
                if (ReferenceEquals(checkedItems, null))
                    foreach (var item in m_items) item.Value.Checked = true;
                else
                {
                    BarCheckItem mi;
                    // All items are cleared first, so only the listed values end up checked.
                    // Values with no matching item are ignored.
                    foreach (var item in m_items) item.Value.Checked = false;
                    foreach (var item in checkedItems)
                        if (m_items.TryGetValue(item, out mi)) mi.Checked = true;
                }
                // The button state is recomputed from the new check marks before Changed is
                // raised.
                SetAllCheckButtonState();
            }
            OnChanged();
        }

        /// <summary>
        /// Cменить локализатор.
        /// </summary>
        public void ChangeLocalizer(ILocalizerWithNameAndIcon<T> localizer, bool clearList)
        {
            // The null check comes before the static check, so static filters also throw on a null
            // localizer.
            if (ReferenceEquals(localizer, null))
                throw new ArgumentNullException("localizer");
            if (IsStatic)
                return;
            // With clearList the localizer uses Fill instead of FillAppend. Only in this branch
            // are the select-all icons appended to m_images again.
            if (clearList)
            {
                localizer.Fill(m_images);
                if (!ReferenceEquals(m_allCheckLocalizer, null))
                    m_allCheckLocalizer.FillAppend(m_images);
            }
            else
                localizer.FillAppend(m_images);
            // The localizer passed in is stored as is, whereas the constructor keeps a clone.
            m_localizer = localizer;
            BeginUpdate();
            foreach (var item in m_items)
            {
                // Existing items are only relabeled and re-iconed, and their checked state is left
                // as it was.
                NameAndIconPair value = localizer.Localize(item.Key);
                item.Value.ImageIndex = value.IcoIndex;
                item.Value.Caption = value.Name;
            }
            SetAllCheckButtonState();
            EndUpdate();
        }

        /// <summary>
        /// Задать видимость фильтра, на основе <paramref name="visibleValues"/>.
        /// </summary>
        /// <param name="visibleValues">Список значений, видимых в фильтре.</param> 
        public void SetPartialVisible(System.Collections.Generic.ICollection<T> visibleValues)
        {
            // Null hides the whole controller through the Visible setter, which also records the
            // flag for static filters.
            if (ReferenceEquals(visibleValues, null))
            {
                Visible = false;
                return;
            }
            if (IsStatic)
                return;
            // Values outside visibleValues are hidden per item, while m_visible is left unchanged.
            // Calling Visible or ApplyVisible later overrides this partial hiding.
            foreach (var item in m_items)
                item.Value.Visibility = visibleValues.Contains(item.Key)
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;
            if (!ReferenceEquals(m_allCheckButton, null))
            {
                // The select-all button is always shown here. Its state is recomputed from visible
                // items only, because hidden items are skipped by GetFilter(true, true).
                m_allCheckButton.Visibility = BarItemVisibility.Always;
                SetAllCheckButtonState();
            }
        }

        /// <summary>Добавить значение на основе <paramref name="item"/>.</summary>
        /// <param name="item">Добавляемое значение.</param> 
        public void AddIfNotPresent(T item)
        {
            if (IsStatic)
                return;
            // A value that is already present is not added again. Tooltips, the select-all state
            // and visibility are still refreshed for all items.
            if (!m_items.ContainsKey(item))
            {
                var mi = new BarCheckItem();
                NameAndIconPair ip = m_localizer.Localize(item);
                mi.ImageIndex = ip.IcoIndex;
                mi.Caption = ip.Name;
                mi.Tag = item;
                // New values start checked. Changed is not raised, so listeners only see the new
                // value on their next GetFilter call.
                mi.Checked = true;
                mi.ItemClick += Item_Click;
                mi.CloseSubMenuOnClick = false;
                // The new item goes to every descriptor before it enters m_items, using the same
                // wiring as InitFilter.
                AddItem(mi);
                m_items.Add(item, mi);
            }
            //Установить описания пунктов фильтра.
            InitToolTip();
            SetAllCheckButtonState();
            ApplyVisible();
        }

        private void BeginUpdate()
        {
            // Descriptor update brackets are opened and closed in the same order. Callers pair
            // BeginUpdate with EndUpdate.
            foreach (FilterPlaceDescriptor descriptor in m_descriptors)
                descriptor.BeginUpdate();
        }

        private void EndUpdate()
        {
            foreach (FilterPlaceDescriptor descriptor in m_descriptors)
                descriptor.EndUpdate();
        }

        private void AddItem(BarCheckItem item)
        {
            // The same BarCheckItem instance is handed to every descriptor, so one click or check
            // change shows up in all places.
            foreach (FilterPlaceDescriptor descriptor in m_descriptors)
                descriptor.AddItem(item);
        }

        private void AddSelectAllItem(BarButtonItem item)
        {
            foreach (FilterPlaceDescriptor descriptor in m_descriptors)
                descriptor.AddSelectAllItem(item);
        }

        /// <summary>Инициализация фильтра.</summary>
        private void InitFilter(IEnumerable<KeyValuePair<T, bool>> items,
            ILocalizerWithNameAndIcon<FilterAllCheckButtonStates> allCheckLocalizer)
        {
            BeginUpdate();
            try
            {
                //Создаем кнопку "Выделить все"
                if (!ReferenceEquals(allCheckLocalizer, null))
                {
                    // The select-all button is created before any item, so it is registered with
                    // the descriptors first.
                    m_allCheckButton = new BarButtonItem();
                    m_allCheckButton.ItemClick += allCheck_Click;
                    m_allCheckButton.CloseSubMenuOnClick = false;
                    AddSelectAllItem(m_allCheckButton);
                }
                //Инициализируем пункты фильтра
                foreach (var item in items)
                {
                    var mi = new BarCheckItem();
                    NameAndIconPair ip = m_localizer.Localize(item.Key);
                    mi.ImageIndex = ip.IcoIndex;
                    mi.Caption = ip.Name;
                    mi.Tag = item.Key;
                    // Each item takes its initial checked state from the pair's value. m_items.Add
                    // throws on a duplicate key after the bar item has already gone to the
                    // descriptors.
                    mi.Checked = item.Value;
                    mi.ItemClick += Item_Click;
                    mi.CloseSubMenuOnClick = false;
                    AddItem(mi);
                    m_items.Add(item.Key, mi);
                }
                // Captions must be set before InitToolTip, which copies them into the tooltips.
                // The select-all state reads the items' checked flags, and ApplyVisible then sets
                // every item to the controller's visibility.
                InitToolTip();
                SetAllCheckButtonState();
                ApplyVisible();
            }
            finally
            {
                EndUpdate();
            }
        }

        private void InitToolTip()
        {
            foreach (var item in m_items)
            {
                // Without a description localizer the tooltip shows only the caption.
                string description = string.Empty;
                if (!ReferenceEquals(m_descriptionLocalizer, null))
                    description = m_descriptionLocalizer.Localize(item.Key);
                // After Resolve only SuperTip and Standard are handled, and any other result
                // throws.
                switch (m_toolTipType.Resolve())
                {
                    case ToolTipType.SuperTip:
                        var supertip = new SuperToolTip();
                        supertip.Items.AddTitle(item.Value.Caption);
                        if (!String.IsNullOrEmpty(description))
                            supertip.Items.Add(description);
                        // Clearing the other tooltip kind ensures an item never shows both a hint
                        // and a super tip.
                        item.Value.Hint = null;
                        item.Value.SuperTip = supertip;
                        break;
                    case ToolTipType.Standard:
                        // The standard hint is the caption plus an optional second line. For
                        // example, caption "Tables" with description "User tables" becomes
                        // "Tables", a newline, then "User tables".
                        string hint = item.Value.Caption;
                        if (!String.IsNullOrEmpty(description))
                            hint = hint + Environment.NewLine + description;
                        item.Value.SuperTip = null;
                        item.Value.Hint = hint;
                        break;
                    default:
                        throw new ApplicationException(@"Wrong logical branch.");
                }
            }
        }

        /// <summary>Установить состояние кнопки "Выделить все" динамического фильтра.</summary>
        private void SetAllCheckButtonState()
        {
            if (ReferenceEquals(m_allCheckButton, null))
                return;
            // Only visible items count here. All checked gives null, which maps to Check, none
            // checked gives an empty list and NoCheck, and a mix gives Indeterminate. For example,
            // 3 of 3 checked is Check, 1 of 3 is Indeterminate, and no visible items at all also
            // yields Check.
            List<T> items = GetFilter(true, true);
            FilterAllCheckButtonStates state;
            if (ReferenceEquals(items, null))
                state = FilterAllCheckButtonStates.Check;
            else if (items.Count == 0)
                state = FilterAllCheckButtonStates.NoCheck;
            else
                state = FilterAllCheckButtonStates.Indeterminate;
            SetAllCheckButtonState(state);
        }

        /// <summary>Установить состояние кнопки "Выделить все" динамического фильтра.</summary>
        /// <param name="state">Состояние кнопки "Выделить все".</param>
        private void SetAllCheckButtonState(FilterAllCheckButtonStates state)
        {
            // The localizer is non-null whenever the button exists, because both are set together
            // in the constructor. The state is stored in Tag so the click handler can read it
            // back.
            NameAndIconPair ip = m_allCheckLocalizer.Localize(state);
            m_allCheckButton.ImageIndex = ip.IcoIndex;
            m_allCheckButton.Caption = ip.Name;
            m_allCheckButton.Hint = ip.Name;
            m_allCheckButton.Tag = state;
            switch (state)
            {
                case FilterAllCheckButtonStates.Check:
                    foreach (var descriptor in m_descriptors)
                        descriptor.SetAllSelected(m_toolTipType);
                    break;
                case FilterAllCheckButtonStates.NoCheck:
                    foreach (var descriptor in m_descriptors)
                        descriptor.SetNoneSelected(m_toolTipType);
                    break;
                case FilterAllCheckButtonStates.Indeterminate:
                    // This list ignores visibility, unlike the computation that chose the state,
                    // so hidden checked items are passed on too.
                    var checkedItems = GetFilter(true);
                    foreach (var descriptor in m_descriptors)
                        descriptor.SetIndeterminateState(m_toolTipType, checkedItems, m_localizer, m_images);
                    break;
                default:
                    throw new ApplicationException(@"Wrong logical branch.");
            }
        }

        /// <summary>
        /// Cменить состояние кнопки "Выделить все" по текущему состоянию.
        /// </summary>
        private void ChangeAllCheckButtonState()
        {
            if (ReferenceEquals(m_allCheckButton, null))
                return;
            // A click cycles the state: Check goes to NoCheck and unchecks everything, while
            // Indeterminate or NoCheck goes to Check and checks everything.
            var state = (FilterAllCheckButtonStates) m_allCheckButton.Tag;
            bool check;
            FilterAllCheckButtonStates setState;
            switch (state)
            {
                case FilterAllCheckButtonStates.Check:
                    check = false;
                    setState = FilterAllCheckButtonStates.NoCheck;
                    break;
                case FilterAllCheckButtonStates.Indeterminate:
                case FilterAllCheckButtonStates.NoCheck:
                    check = true;
                    setState = FilterAllCheckButtonStates.Check;
                    break;
                default:
                    throw new ApplicationException(@"Wrong logical branch.");
            }
            // Hidden items are included, so the whole selection changes, not just the visible
            // part.
            foreach (var button in m_items)
                button.Value.Checked = check;
            // The target state is applied directly instead of being recomputed, then listeners are
            // notified.
            SetAllCheckButtonState(setState);
            OnChanged();
        }

        private void ApplyVisible()
        {
            // Reads the controller-wide Visible flag, so it overwrites any per-item hiding done by
            // SetPartialVisible.
            var visibility = Visible ? BarItemVisibility.Always : BarItemVisibility.Never;
            if (!ReferenceEquals(m_allCheckButton, null))
                m_allCheckButton.Visibility = visibility;
            foreach (BarCheckItem item in m_items.Values)
                item.Visibility = visibility;
            foreach (FilterPlaceDescriptor descriptor in m_descriptors)
                descriptor.SetVisible(Visible);
        }

        private void allCheck_Click(object sender, ItemClickEventArgs e)
        {
            ChangeAllCheckButtonState();
        }

        private void Item_Click(object sender, ItemClickEventArgs e)
        {
            // Every item click re-derives the select-all state from the items and then notifies
            // listeners.
            SetAllCheckButtonState();
            OnChanged();
        }

        #endregion // Methods
    }
}
