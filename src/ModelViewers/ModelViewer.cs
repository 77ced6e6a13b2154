/*
 * Hosts one schema model view in a docking layout and switches between a plain viewer and a tree
 * viewer, both taken from a context resolved by ModelViewerType. OnDIContainerActivated builds
 * everything: panels, the toolbar controllers for filters, templates, root levels and data
 * grouping, and then the saved options, which load the active viewer. Initialize must come after
 * activation; it hands over the model manager and arguments, and setTemplate then clears and
 * re-initializes every panel and both viewers. Focus and selection are shared through one
 * SelectedObjectController and a chain of focused-object holders. Paired guard flags stop the
 * filter and template settings controllers from echoing each other's changes back and forth.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Quest.Common.Forms;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Common.Forms.Settings;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Shared;
using Quest.Shared.Changing;
using Quest.Shared.Collections;
using Quest.Shared.Dictionary;
using Quest.Shared.Localization;
using Quest.Shared.Memorizing;
using Quest.Shared.Options;
using Quest.Shared.Settings;
using Quest.Shared.Utils;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.DependencyInjection;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Filters.Legacy;
using Quest.Schema.Common.UI.Interfaces;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.Filter;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.TreeViewTemplate;
using Quest.Schema.Common.UI.ModelViewers.Options;
using Quest.Schema.Common.UI.ModelViewers.Panels;
using Quest.Schema.Common.UI.Properties;
using Quest.Schema.Common.UI.Tree.TemplateEditor;
using Quest.Schema.Common.UI.ModelViewers.Pair.Multi;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;

namespace Quest.Schema.Common.UI.ModelViewers
{
  public sealed class ModelViewer : SchemaBaseControl
  {
    /// <summary>
    /// Passed to the dock controller as the name of the public default layout and the private
    /// current layout.
    /// </summary>
    public static readonly string DefaultLayoutName = "Default";
    public static readonly string CurrentLayoutName = "current";

    #region Events

    /// <summary>
    /// Raised from OnFocusedObjectChanged once the shared focused-object holder has the new value.
    /// </summary>
    public event EventHandler FocusedNodeChanged;

    /// <summary>
    /// Raised at the end of loadViewer, after the new viewer is docked and wired.
    /// </summary>
    public event EventHandler ActiveViewerChanged;

    /// <summary>
    /// Relays CollectionChanged from the shared selected-object controller.
    /// </summary>
    public event EventHandler SelectedObjectCollectionChanged;

    private void OnFocusedNodeChanged()
    {
      // The delegate is copied to a local before the null test, so a handler removed between the
      // test and the call cannot cause a null invocation.
      var handler = FocusedNodeChanged;
      if (!ReferenceEquals(handler, null))
      {
        handler(this, EventArgs.Empty);
      }
    }

    private void OnActiveViewerChanged()
    {
      var handler = ActiveViewerChanged;
      if (!ReferenceEquals(handler, null))
      {
        handler(this, EventArgs.Empty);
      }
    }

    private void OnSelectedObjectCollectionChanged()
    {
      var handler = SelectedObjectCollectionChanged;
      if (!ReferenceEquals(handler, null))
      {
        handler(this, EventArgs.Empty);
      }
    }
    
    #endregion

    /// <summary>
    /// Builds only what does not depend on the DI container. The focused-object controller feeds
    /// OnFocusedObjectChanged, which writes into m_focusedObjectChangeHolder. Panels subscribe to
    /// that holder later, in OnDIContainerActivated.
    /// </summary>
    public ModelViewer()
    {
      InitializeComponent();
      
      m_dockController = new DockContainerControllerAdv(m_dockManager);
      m_selectedObjectController = new SelectedObjectController();
      m_selectedObjectController.CollectionChanged += selectedObjectController_CollectionChanged;
      // The begin bar controller is created with false and the end bar controller with barLayouts,
      // so callers can add items on both sides of the built-in toolbar items.
      m_beginBarController = new BarCustomController(m_barMain, false);
      m_endBarController = new BarCustomController(m_barMain, barLayouts);
      m_focusedObjectChangeHolder = new ChangeHolder<SearchLevels<string>>(null);
      m_focusedObjectChangeController = new ChangeHolderController<SearchLevels<string>>(OnFocusedObjectChanged);
    }

    /// <summary>
    /// Runs again each time ModelViewerType changes while a platform is set, so every step here
    /// rebuilds controllers from scratch. Layout and bar updates stay suspended until the end, and
    /// the early exit for None resumes them before it returns or throws.
    /// </summary>
    protected override void OnDIContainerActivated()
    {
      base.OnDIContainerActivated();
      
      SuspendLayout();
      m_barManager.BeginUpdate();

      var commonService = DIContainer.Get<SchemaService>();
      var uiService = DIContainer.Get<SchemaUIService>();
      var viewerService = DIContainer.Get<SchemaViewerService>();
      var viewerUiService = DIContainer.Get<SchemaViewerUIService>();
      var viewerOptionsUiService = DIContainer.Get<SchemaViewerOptionsUIService>();

      // Without a viewer type there is no context to build. The designer gets a silent return; at
      // run time this throws.
      if (ModelViewerType == ModelViewerType.None)
      {
        m_barManager.EndUpdate();
        ResumeLayout(false);
        if (DesignModeUtils.InDesignMode)
        {
          return;
        }
        throw new ApplicationException("ViewType property not setted");
      }

      m_context = viewerUiService.GetViewerContext(ModelViewerType);
      var panels = DIContainer.Get<SchemaViewerPanelsService>().GetPanels(ModelViewerType);
      // Sizes and visibility are saved with the layout, and visibility is restored after saving.
      // The two extractors split public named layouts from the private "current" one.
      m_dockController.Initialize(
        panels, 
        DIContainer.Get<SchemaUIService>().GetPanelInfoLocalizer(),
        barLayouts,
        viewerOptionsUiService.GetPublicPanelsExtractor(ModelViewerType), DefaultLayoutName,
        viewerOptionsUiService.GetPanelsPrivateExtractor(ModelViewerType), CurrentLayoutName,
        DockContainerControllerAdvConfig.SaveSizes | 
        DockContainerControllerAdvConfig.SaveVisibility | 
        DockContainerControllerAdvConfig.RestoreAfterSaveVisibility);

      Activate(Platform, m_dockController);
      // A fake viewer is never activated. It can still be selected later, but only a real viewer
      // is wired to the platform.
      if (!Context.TreeViewer.IsFake)
      {
        Activate(Platform, Context.TreeViewer);
      }
      if (!Context.PlainViewer.IsFake)
      {
        Activate(Platform, Context.PlainViewer);
      }
      
      m_changeViewController = new CheckGroupAdvancedActionController<ViewTypes>(new Guid("4BAF26E0-C4F6-4E78-85D3-B0FDC3FB5CC6"), changeViewType,
        new CheckGroupItem<ViewTypes>{ Value = ViewTypes.PlainView, Name = Resources.PlainViewCaption, Icon = Resources.PlainView.ToBitmap() },
        new CheckGroupItem<ViewTypes>{ Value = ViewTypes.TreeView, Name = Resources.TreeViewCaption, Icon = Resources.TreeView.ToBitmap() });
      m_dockController.AddToAdvanced(m_changeViewController);
      // Plain/tree switching only makes sense when both viewers are real, so the switch is hidden
      // otherwise.
      if (Context.TreeViewer.IsFake || Context.PlainViewer.IsFake)
      {
        m_changeViewController.Visible = false;
      }

      m_dockController.AddPanelsAdvanced();

      // The selected-objects panel shares this control's selection controller, so checks made in
      // either viewer show up there.
      m_dockController.Controller.GetPanelControl<SelectedObjectsViewer>(CommonPanels.Infos.Common.SelectedViewer).SetSelectedController(m_selectedObjectController);
      m_dockController.Controller.GetPanelControl<SelectedObjectsViewer>(CommonPanels.Infos.Common.SelectedViewer).InitializeGridController(Context.GetSelectedViewerGridController());

      // One pass over the docked panels. The filters panel and the properties panel are kept as
      // fields. Any other panel derived from PanelWithParentSelectedObjectController is subscribed
      // to the shared focused-object holder. The properties panel itself is not subscribed here,
      // because loadViewer wires it directly to the active viewer.
      foreach (PanelControlHolder pair in m_dockController.Holders)
      {
        FiltersPanel filter;
        if ((filter = pair.UserControl as FiltersPanel) != null)
        {
          m_filters = filter;
          continue;
        }

        PanelWithParentSelectedObjectController selectedObject;
        PropertiesPanel properties;
        if ((selectedObject = pair.UserControl as PanelWithParentSelectedObjectController) != null && 
          (properties = selectedObject as PropertiesPanel) != null)
        {
          m_properties = properties;
          continue;
        }

        if (selectedObject != null)
        {
          selectedObject.FocusedObjectChangeController.Add(m_focusedObjectChangeHolder);
        }
      }

      // Restores the layout only after all panels have been added, so saved sizes and visibility
      // apply to existing panels.
      m_dockController.RestoreCurrentOrDefault();

      // Relies on m_filters having been set by the loop above. The toolbar combo shares the
      // filters panel's settings collection, and the two Changed handlers keep their current
      // selections in sync.
      m_filtersSettingsController = new SettingsController(barComboBoxFilters, this.Filters.SettingsController.Collection,
        FilterStringsLocalizer.Instance, new FilterIconsLocalizer(), new FilterSettingsTypesLocalizer(),
        FilterButtonsNameLocalizer.Instance, SettingsControllerButtons.None);
      m_filtersSettingsController.Changed += filtersSettingsController_Changed;
      this.Filters.SettingsController.Changed += filtersPanelSettingsController_Changed;
      this.Filters.Changed += filters_Changed;
      this.Filters.Initialize(Context.Filters, viewerOptionsUiService.GetFilterLayoutPrivateExtractor(ModelViewerType),
        viewerOptionsUiService.GetFilterProfilePublicExtractor(ModelViewerType),
        viewerOptionsUiService.GetFilterProfilePrivateExtractor(ModelViewerType),
        viewerOptionsUiService.GetFilterProfileInfo(ModelViewerType));

      // saveTemplates is the callback that creates or edits a template when the templates combo
      // saves.
      var templatesSettings = new LayoutSettingsCollection(saveTemplates);
      templatesSettings.Initialize(
        viewerOptionsUiService.GetTreeTemplatePublicExtractor(ModelViewerType),
        viewerOptionsUiService.GetTreeTemplatePrivateExtractor(ModelViewerType),
        viewerOptionsUiService.GetTreeDefaultTemplateInfo(ModelViewerType));

      m_templatesSettingsController = new SettingsController(barComboBoxTemplates, templatesSettings,
       TreeViewTemplateSettingsStringsLocalizer.Instance, new TreeViewTemplateSettingsIconsLocalizer(), new TreeViewTemplateSettingsTypesLocalizer(),
       TreeViewTemplateSettingsButtonsNameLocalizer.Instance, SettingsControllerButtons.NotEditable | SettingsControllerButtons.None);
      m_templatesSettingsController.Changed += templatesSettingsController_Changed;

      initializeTemplateEditorSettings(new TreeViewTemplateEditorLocalizeSettings(viewerService.TreeViewEditSets.Get(ModelViewerType), 
        viewerService.TemplateContext, uiService.GetGroupInfoLocalizer(), uiService.GetRawTypeLocalizer(), 
        uiService.GetRawTypeLocalizer(), viewerService.NameResolverRawNameLocalizer, viewerUiService.GetFilterLocalizerDictionary(DIContainer)));
      
      // The root-levels filter sits on the main bar, just before the tracking button. It starts
      // hidden and is shown only through EnableChangeRootLevels.
      m_rootLevelsController = new FilterController<byte>(new List<FilterPlaceDescriptor>
      {
        new BarPlaceDescriptor(m_barMain, barButtonTrackingFocusedObjectFromProperties, BarItemInsertTypes.Before, true)
      }, uiService.GetTreeLevelsLocalizer(), m_images, commonService.TreeLevelsDescriptionLocalizer, Context.RootLevels){ Visible = false };
      m_rootLevelsController.Changed += rootLevelsFilter_Changed;

      // The grouping combo gets one item per grouping variant, plus an empty list at index 0 that
      // stands for no grouping. Each item's value is the list instance itself, and
      // initializeOptions later matches against these instances.
      var dataGroupVariants = Context.GetDataGroupVariants().ToList();
      if (ReferenceEquals(dataGroupVariants, null) || dataGroupVariants.Count == 0)
      {
        barEditGroup.Visibility = BarItemVisibility.Never;
      }
      else
      {
        barEditGroup.Visibility = BarItemVisibility.Always;
        var noGroup = new List<DataGroupInfo>();
        dataGroupVariants.Insert(0, noGroup);
        var localizer = commonService.DataGroupLocalizer;

        repositoryItemGroup.Items.Clear();
        foreach (var dataGroupVariant in dataGroupVariants)
        {
          var values = dataGroupVariant.SafeCast(localizer.Localize).ToList();
          string comboItemText;
          if (ReferenceEquals(values, null) || values.Count == 0)
          {
            comboItemText = Resources.ModelViewer_DataGrouping_None;
          }
          else
          {
            // Joins the localized names and swaps the last comma for the localized final
            // delimiter. For the text "A, B, C", the comma after B is removed and the delimiter is
            // inserted at that index, so the space before C stays.
            comboItemText = StringHelper.CombineWithDelimiter(", ", values);
            var index = comboItemText.LastIndexOf(",");
            if (index > -1)
            {
              comboItemText = comboItemText.Remove(index, 1);
              comboItemText = comboItemText.Insert(index, Resources.ModelViewer_DataGrouping_LastDelimiter);
            }
          }

          repositoryItemGroup.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(comboItemText, dataGroupVariant));
        }

        // Setting EditValue here can raise barEditGroup_EditValueChanged before initializeOptions
        // has created m_optionsController. That is why the handler tests the controller for null.
        barEditGroup.EditValue = noGroup;
      }

      this.Properties.InitializeContext(viewerUiService.GetPropertyViewerContext(ModelViewerType));

      // Options are applied last because they reach the root-levels controller, the settings
      // combos, the grouping combo and the properties panel, all of which exist only from this
      // point on.
      RefreshOptions();

      m_barManager.EndUpdate();
      ResumeLayout(false);
    }

    #region Properties

    #region View

    public ModelViewerContext Context
    {
      [DebuggerStepThrough]
      get { return m_context; }
    }

    private ModelViewerContext m_context;

    /// <summary>
    /// True only when the active viewer is the same instance as the context's plain viewer.
    /// </summary>
    public bool IsPlainViewerActive
    {
      [DebuggerStepThrough]
      get { return ReferenceEquals(m_viewer, PlainViewer); }
    }

    [Browsable(true)]
    public ModelViewerType ModelViewerType
    {
      [DebuggerStepThrough]
      get
      {
        return m_modelViewerType;
      }
      [DebuggerStepThrough]
      set
      {
        // Re-assigning the same type is a no-op. Any real change rebuilds the whole control, but
        // only once a platform has been set.
        if (m_modelViewerType == value)
        {
          return;
        }
        m_modelViewerType = value;

        if (Platform != ProviderPlatforms.None)
        {
          OnDIContainerActivated();
        }
      }
    }

    ModelViewerType m_modelViewerType;

    [Browsable(false)]
    public bool EnableChangeRootLevels
    {
      [DebuggerStepThrough]
      get
      {
        return m_rootLevelsController.Visible;
      }
      [DebuggerStepThrough]
      set
      {
        m_rootLevelsController.Visible = value;
      }
    }

    [Browsable(false)]
    public bool EnableChangeViewType
    {
      [DebuggerStepThrough]
      get
      {
        return m_changeViewController.Visible;
      }
      // If either viewer is fake, the switch cannot be enabled. Disabling it also forces a fixed
      // view: plain when the plain viewer is real, otherwise tree.
      set
      {
        if (Context.TreeViewer.IsFake || Context.PlainViewer.IsFake)
        {
          value = false;
        }

        if (!value)
        {
          if (!Context.PlainViewer.IsFake)
          {
            changeViewType(ViewTypes.PlainView);
          }
          else
          {
            changeViewType(ViewTypes.TreeView);
          }
        }
 
        m_changeViewController.Visible = value;
      }
    }

    [Browsable(false)]
    public bool EnableChangeViewTemplate
    {
      [DebuggerStepThrough]
      get 
      { 
        return barComboBoxTemplates.Visibility == BarItemVisibility.Always; 
      }
      set
      {
        barComboBoxTemplates.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
      }
    }

    [Browsable(false)]
    public bool ContextInitialized
    {
      get { return !ReferenceEquals(Context, null); }
    }

    #endregion View

    /// <summary>
    /// Reads the focus from the viewer loaded by loadViewer, not from the shared holder the panels
    /// follow.
    /// </summary>
    public SearchLevels<string> FocusedObject
    {
      [DebuggerStepThrough]
      get { return m_viewer.FocusedObjectHolder.Value; }
    }

    [Browsable(false)]
    public IViewerControl PlainViewer { [DebuggerStepThrough] get { return Context.PlainViewer; } }

    [Browsable(false)]
    public IViewerControl TreeViewer { [DebuggerStepThrough] get { return Context.TreeViewer; } }

    /// <summary>
    /// The shared focused-object holder is emptied before components are disposed. The context is
    /// disposed separately, whenever it exists.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && !ReferenceEquals(components, null))
      {
        m_focusedObjectChangeHolder.SetValue(null);
        components.Dispose();
      }

      if (disposing && !ReferenceEquals(Context, null))
      {
        Context.Dispose();
      }

      base.Dispose(disposing);
    }

    [Browsable(false)]
    public FiltersPanel Filters { get { return m_filters; } }

    [Browsable(false)]
    public PropertiesPanel Properties { get { return m_properties; } }
    
    /// <summary>
    /// Compares each holder's Info with == and returns the first match, or null when no docked
    /// panel matches.
    /// </summary>
    public PanelControlHolder GetPanel(PanelInfo panel)
    {
      foreach (PanelControlHolder holder in m_dockController.Holders)
      {
        if (holder.Info == panel)
        {
          return holder;
        }
      }

      return null;
    }

    private readonly DockContainerControllerAdv m_dockController;

    public BarCustomController GetBeginBarController()
    {
      return m_beginBarController;
    }

    public BarCustomController GetEndBarController()
    {
      return m_endBarController;
    }

    #endregion

    #region Actions

    private CheckGroupAdvancedActionController<ViewTypes> m_changeViewController;

    /// <summary>
    /// All check and uncheck actions below act on the active viewer only, and do nothing when it
    /// does not implement IObjectSelectionViewer.
    /// </summary>
    public void CheckUncheckAll()
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        (m_viewer as IObjectSelectionViewer).CheckUncheckAll();
      }
    }

    public void CheckAll()
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        (m_viewer as IObjectSelectionViewer).CheckAllItems();
      }
    }

    public void UncheckAll()
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        (m_viewer as IObjectSelectionViewer).UncheckAllItems();
      }
    }

    public void CheckItemsInCurrentView()
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        ((IObjectSelectionViewer)m_viewer).CheckItemsInCurrentView();
      }
    }

    public void UncheckItemsInCurrentView()
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        ((IObjectSelectionViewer)m_viewer).UncheckItemsInCurrentView();
      }
    }

    public void CheckUncheckItemsInCurrentView()
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        ((IObjectSelectionViewer)m_viewer).CheckUncheckItemsInCurrentView();
      }
    }

    /// <returns>SelectedObjectCollection instance.</returns>
    public SelectedObjectCollection GetSelectedObjects()
    {
      // rootLevelsFilter_Changed uses this to capture the selection before the viewers are reset
      // and hands it back through SetSelectedObjects.
      return m_selectedObjectController.Collection.Clone();
    }

    public void SetSelectedObjects(SelectedObjectCollection items)
    {
      m_selectedObjectController.Initialize(items);
    }

    public void SelectObjects(Predicate<ISearchLevelsDecorator<string>> predicate, bool uncheckExcluded)
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        (m_viewer as IObjectSelectionViewer).CheckItems(predicate, uncheckExcluded);
      }
    }

    public void SelectObjects(FiltersCollection selectFilter, bool uncheckExcluded)
    {
      if (m_viewer is IObjectSelectionViewer)
      {
        (m_viewer as IObjectSelectionViewer).CheckItems(selectFilter, uncheckExcluded);
      }
    }

    /// <summary>
    ///  Checks for selected objects..
    /// </summary>
    public void NormalizeSelectedObjects()
    {
      // Passes each selected entry through checkAndNormalizeSelectedObject against the current
      // manager and template.
      m_selectedObjectController.SyncObjects(checkAndNormalizeSelectedObject);
    }

    public void RefreshLayout()
    {
      m_dockController.RestoreCurrent();
    }

    /// <summary>
    /// Needs a context. It throws before activation or for type None. The stored options are loaded
    /// first, and then the context is refreshed with the current manager.
    /// </summary>
    public void RefreshOptions()
    {
      if (ReferenceEquals(Context, null))
      {
        throw new ApplicationException("Initialize viewer context first");
      }

      initializeOptions(DIContainer.Get<SchemaViewerOptionsUIService>().GetOptions(ModelViewerType));
      Context.Refresh(Platform, m_manager, m_dockController);
    }

    public bool HasSelectedObjects
    {
      [DebuggerStepThrough]
      get { return !m_selectedObjectController.IsEmpty; }
    }

    #endregion

    #region Common API

    public void SetRootLevels(List<byte> rootLevels)
    {
      m_rootLevelsController.Initialize(rootLevels);
    }

    /// <summary>
    /// Call this after activation. The manager and arguments are stored before setTemplate runs,
    /// because setTemplate returns early while m_manager is null. Passing m_currentTemplate
    /// re-applies any template chosen before a manager was available.
    /// </summary>
    public void Initialize(IModelViewManager manager, params object[] args)
    {
      m_manager = manager;
      m_args = args;

      Context.Refresh(Platform, m_manager, m_dockController);

      fillFilters();
      setTemplate(m_currentTemplate);
    }

    /// <summary>
    /// Empties both viewers and every docked panel that derives from SchemaBasePanelControl. Before
    /// a context exists this does nothing.
    /// </summary>
    public void Clear()
    {
      if (Context != null)
      {
        TreeViewer.Clear();
        PlainViewer.Clear();
        foreach (PanelControlHolder holder in m_dockController.Holders)
        {
          var control = holder.UserControl as SchemaBasePanelControl;
          if (control != null)
          {
            control.Clear();
          }
        }
      }
    }

    /// <summary>
    /// Always reads the plain viewer's selected rows, even while the tree viewer is active.
    /// </summary>
    public IEnumerable GetPlainObjects()
    {
      return Context.PlainViewer.GetSelectedRows();
    }

    public List<StorageDescriptor> GetSelectedTargets()
    {
      // Targets come only from the multi-pair targets panel. For every other viewer type the
      // result is null.
      if (ModelViewerType == ModelViewerType.MultiPairModel)
      {
        var panel = m_dockController.Controller.GetPanelControl<MultiPairModelTargetsPanel>(CommonPanels.Infos.MultiPairModel.Targets);
        return panel.GetCheckedTargets().Select(record => record.Descriptor).ToList();
      }
      return null;
    }

    private readonly ChangeHolder<SearchLevels<string>> m_focusedObjectChangeHolder;
    private readonly ChangeHolderController<SearchLevels<string>> m_focusedObjectChangeController;

    /// <summary>
    /// The value is written into the holder the docked panels follow, and then FocusedNodeChanged
    /// is raised.
    /// </summary>
    private void OnFocusedObjectChanged(SearchLevels<string> value)
    {
      m_focusedObjectChangeHolder.SetValue(value);
      OnFocusedNodeChanged();
    }

    #endregion
    #region Private Methods

    #region Options

    /// <summary>
    /// With no stored options, a worker with default ModelViewerOptions is used instead.
    /// IgnoreRaiseSave stays true for the whole block of control updates below and is cleared only
    /// before loadViewer runs.
    /// </summary>
    private void initializeOptions(OptionsWorker<ModelViewerOptions> worker)
    {
      if (ReferenceEquals(worker, null))
      {
        worker = new OptionsWorker<ModelViewerOptions>();
        worker.SetFromStrongOptions(new ModelViewerOptions());
      }
      m_optionsController = new OptionsWorkerController<ModelViewerOptions, ModelViewerOptions>(worker);
      m_optionsController.IgnoreRaiseSave = true;

      m_filtersSettingsController.InitializeOptions(new FiltersSettingsControllerPropertiesHolder(m_optionsController), true);
      m_templatesSettingsController.InitializeOptions(new TemplatesSettingsControllerPropertiesHolder(m_optionsController), true);

      // An empty stored root-level list falls back to the context defaults.
      m_rootLevelsController.Initialize(m_optionsController.Options.RootLevels.Count != 0 ? m_optionsController.Options.RootLevels : Context.DefaultRootLevels);
      if (!ReferenceEquals(Context.TreeViewerWithSelection, null))
      {
        Context.TreeViewerWithSelection.SelectedByDependHighlightColor = m_optionsController.Options.SelectedByDependHighlightColor;
      }
      if (!ReferenceEquals(Context.PlainViewerWithSelection, null))
      {
        Context.PlainViewerWithSelection.SelectedByDependHighlightColor = m_optionsController.Options.SelectedByDependHighlightColor;
      }

      var gridController = m_dockController.Controller.GetPanelControl<SelectedObjectsViewer>(CommonPanels.Infos.Common.SelectedViewer).GridViewController as IByDependStyleFormat;
      if (!ReferenceEquals(gridController, null))
      {
        gridController.BackColor = m_optionsController.Options.SelectedByDependHighlightColor;
      }
      TrackingFocusedObjectFromProperties = m_optionsController.Options.TrackingFocusedObjectFromProperties;
      // Only when the grouping combo is shown. Stored group indexes are mapped to DataGroupInfo
      // through SchemaService.DataGroups, then compared with each combo item's list using the
      // collection comparer. The matching item's own list instance becomes the edit value.
      if (barEditGroup.Visibility == BarItemVisibility.Always)
      {
        var dataGroupInxs = m_optionsController.Options.DataGrouping.Grouping;
        var dataGroupInfos = dataGroupInxs.SafeCast(index => DIContainer.Get<SchemaService>().DataGroups[index]).ToList();

        var enumeratorComparer = CollectionHelper.GetComparer<List<DataGroupInfo>, DataGroupInfo>(null);
        List<DataGroupInfo> realDataGroupInfos = null;
        foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in repositoryItemGroup.Items)
        {
          realDataGroupInfos = (List<DataGroupInfo>)item.Value;
          if (enumeratorComparer.Equals(dataGroupInfos, realDataGroupInfos))
          {
            break;
          }
          // Reset after each miss. If no item matches, the value stays null and the combo keeps
          // its current selection.
          realDataGroupInfos = null;
        }

        if (!ReferenceEquals(realDataGroupInfos, null))
        {
          barEditGroup.EditValue = realDataGroupInfos;
        }
      }

      m_optionsController.IgnoreRaiseSave = false;
      // The viewer is loaded using the switch's current value, so options are always applied
      // before the viewer is shown.
      loadViewer(m_changeViewController.Value);
    }

    /// <summary>
    /// The toggle button's Down state is the only storage for this setting.
    /// </summary>
    private bool TrackingFocusedObjectFromProperties
    {
      [DebuggerStepThrough]
      get { return barButtonTrackingFocusedObjectFromProperties.Down; }
      [DebuggerStepThrough]
      set { barButtonTrackingFocusedObjectFromProperties.Down = value; }
    }

    #endregion

    #region Edit Templates

    private void initializeTemplateEditorSettings(TreeViewTemplateEditorLocalizeSettings settings)
    {
      m_templateEditSettings = settings;
    }

    /// <summary>
    /// Settings callback for the templates combo. A new entry starts from an empty template;
    /// otherwise the current entry's stream is loaded. The result is written to the holder's stream
    /// only when the editor closes with OK. The return value says whether anything was saved.
    /// </summary>
    private bool saveTemplates(ThreadSafeObjectHolder<Stream> streamHolder, SaveSettingsContext context)
    {
      TreeViewTemplate template;
      if (context.SaveNew)
      {
        template = new TreeViewTemplate();
      }
      else
      {
        using (var stream = m_templatesSettingsController.GetCurrentSettingsStream())
        {
          template = TreeViewTemplate.Load(stream, DIContainer.Get<SchemaViewerService>().TemplateContext);
        }
      }
      
      using (var dialog = TreeViewTemplateEditorForm.GetEditor("Edit tree view template", m_templateEditSettings))
      {
        dialog.Mode = TreeViewTemplateEditorModes.WorkWithObjects;
        dialog.LoadTemplate(template);
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          template = dialog.GetTemplate();
          TreeViewTemplate.Save(streamHolder.Value, template);
          return true;
        }
      }

      return false;
    }

    #endregion

    #region Generals

    private readonly BarCustomController m_beginBarController;
    private readonly BarCustomController m_endBarController;

    /// <summary>
    /// Swaps the active viewer. First the old viewer's handler is detached and its selection
    /// controller cleared. Then the new viewer is chosen and wired, and the old control is replaced
    /// in m_viewerPanel. Finally the properties panel is pointed at the new viewer's focus. Any
    /// view type other than plain or tree throws.
    /// </summary>
    private void loadViewer(ViewTypes viewType)
    {
      var oldView = (Control)m_viewer;

      if (m_viewer != null)
      {
        m_viewer.DetailsStateChanged -= viewer_DetailsStateChanged;
        if (m_viewer is IObjectSelectionViewer)
        {
          var selectionViewer = (IObjectSelectionViewer)m_viewer;
          selectionViewer.SetSelectedController(null);
        }
      }

      switch (viewType)
      {
        case ViewTypes.PlainView:
          m_viewer = PlainViewer;
          break;
        case ViewTypes.TreeView:
          m_viewer = TreeViewer;
          break;
        default:
          throw new ApplicationException("Wrong logical branch.");
      }
      
      if (m_viewer is IObjectSelectionViewer)
      {
        var selectionViewer = (IObjectSelectionViewer)m_viewer;
        selectionViewer.SetSelectedController(m_selectedObjectController);
      }
      m_viewer.DetailsStateChanged += viewer_DetailsStateChanged;

      if (!ReferenceEquals(oldView, null))
      {
        m_viewerPanel.Controls.Remove(oldView);
      }
      ((Control)m_viewer).Dock = DockStyle.Fill;
      m_viewerPanel.Controls.Add((Control)m_viewer);
      m_viewerPanel.Refresh();

      // The properties panel follows only the active viewer, so the previous viewer's holder is
      // removed first.
      Properties.FocusedObjectChangeController.Clear();
      Properties.FocusedObjectChangeController.Add(m_viewer.FocusedObjectHolder);
      changeTrackingForFocusedObject();

      OnActiveViewerChanged();
    }

    /// <summary>
    /// Picks where the shared focus comes from. With the toggle down it follows the properties
    /// panel; otherwise it follows the active viewer. Clear runs first, so only one source feeds
    /// OnFocusedObjectChanged.
    /// </summary>
    private void changeTrackingForFocusedObject()
    {
      m_focusedObjectChangeController.Clear();
      if (TrackingFocusedObjectFromProperties)
      {
        m_focusedObjectChangeController.Add(Properties.FocusedObjectHolder);
      }
      else
      {
        m_focusedObjectChangeController.Add(m_viewer.FocusedObjectHolder);
      }
    }

    #region Fields

    private PropertiesPanel m_properties; 

    private IViewerControl m_viewer;
    #endregion

    #region Templates

    private SettingsController m_templatesSettingsController;

    private TreeViewTemplate m_currentTemplate;
    private TreeViewTemplateEditorLocalizeSettings m_templateEditSettings;
    /// <summary>
    /// Guards templatesSettingsController_Changed against re-entering itself.
    /// </summary>
    private bool m_templateChanging;

    /// <summary>
    /// The template is stored even without a manager, so Initialize can apply it later. Focus
    /// propagation is turned off while the manager gets the template. The selection is then
    /// normalized against that template, and every panel and both viewers are cleared and
    /// re-initialized. Only after that are filters rebuilt.
    /// </summary>
    private void setTemplate(TreeViewTemplate template)
    {
      m_focusedObjectChangeController.Enabled = false;
      m_currentTemplate = template;
      
      if (ReferenceEquals(m_manager, null))
      {
        return;
      }
      m_manager.Template = template;
      NormalizeSelectedObjects();
      Clear();
      foreach (PanelControlHolder holder in m_dockController.Holders)
      {
        var initialization = holder.UserControl as IModelManagerInitialization;
        if (!ReferenceEquals(initialization, null))
        {
          initialization.Initialize(m_manager, m_args);
        }
      }

      TreeViewer.Initialize(m_manager, m_args);
      PlainViewer.Initialize(m_manager, m_args);

      m_focusedObjectChangeController.Enabled = true;

      fillFilters();
    }

    #endregion

    #region Selection Logic

    /// <returns>If node cannot be checked returns null, otherwise normalized levels for this node.</returns>
    private SearchLevels<string> checkAndNormalizeSelectedObject(SearchLevels<string> levels)
    {
      // Returns null when there is no manager, when the levels do not resolve to a node, or when
      // the manager does not allow checking that node. Otherwise it returns the node's own levels.
      if (ReferenceEquals(m_manager, null))
      {
        return null;
      }

      TreeViewNode<string> node;
      if (!m_manager.TryGetNode(levels, out node))
      {
        return null;
      }

      if (!m_manager.CanCheckNode(node))
      {
        return null;
      }

      return node.Levels;
    }

    #endregion

    #region Changes

    private void changeViewType(ViewTypes viewType)
    {
      // The properties panel is told the new view type before the viewer is swapped in.
      Properties.ApplyViewType(viewType);
      loadViewer(viewType);
    }

    private void fillFilters()
    {
      // The filter context depends on the current root levels and the manager, so it is rebuilt
      // after either one changes.
      var 
        filterContext = Context.GetFilterContext(m_rootLevelsController.GetFilter(false), m_manager);
      Filters.FillFilters(filterContext);
    }

    /// <summary>
    /// Changing root levels resets both viewers. The selection is copied first and restored last,
    /// and the new levels are saved only when the options controller allows saving.
    /// </summary>
    private void rootLevelsFilter_Changed(object sender, EventArgs eventArgs)
    {
      var rootLevels = m_rootLevelsController.GetFilter(false);
      var collection = GetSelectedObjects();
      TreeViewer.SetRootLevels(rootLevels);
      PlainViewer.SetRootLevels(rootLevels);
      fillFilters();
      if (m_optionsController.CanSave)
      {
        m_optionsController.Options.RootLevels = rootLevels;
        m_optionsController.Save();
      }
      SetSelectedObjects(collection);
    }

    /// <summary>
    /// Set while one filter settings controller pushes its selection to the other. The other's
    /// Changed event then returns without pushing it back.
    /// </summary>
    private bool m_filterChanging;

    private SettingsController m_filtersSettingsController;
    private FiltersPanel m_filters;

    private void filtersSettingsController_Changed(object sender, EventArgs e)
    {
      if (!m_filterChanging)
      {
        m_filterChanging = true;
        Filters.SettingsController.SetCurrentSettings(m_filtersSettingsController.CurrentSettings);
        m_filterChanging = false;
      }
    }

    private void filtersPanelSettingsController_Changed(object sender, EventArgs e)
    {
      if (!m_filterChanging)
      {
        m_filterChanging = true;
        m_filtersSettingsController.SetCurrentSettings(Filters.SettingsController.CurrentSettings);
        m_filterChanging = false;
      }
    }

    /// <summary>
    /// Filter changes reach the plain viewer only, and only if it supports filters.
    /// </summary>
    private void filters_Changed(object sender, EventArgs eventArgs)
    {
      if (Context.PlainViewer.SupportFilters)
      {
        Context.PlainViewer.ApplyFilters(Filters.GetFilterItems());
      }
    }

    /// <summary>
    /// The combo value is the list of groups. The empty "none" list saves an empty index list. The
    /// options controller can still be null here during activation (see above).
    /// </summary>
    private void barEditGroup_EditValueChanged(object sender, EventArgs e)
    {
      var infos = (List<DataGroupInfo>)barEditGroup.EditValue;
      if (m_optionsController != null && m_optionsController.CanSave)
      {
        m_optionsController.Options.DataGrouping = new DataGrouping { Grouping = infos.SafeCast(info => info.Index).ToList() };
        m_optionsController.Save();
      }

      if (Context.PlainViewer.SupportGrouping)
      {
        Context.PlainViewer.ApplyGrouping(infos);
      }
    }

    private void viewer_DetailsStateChanged(object sender, DetailsStateChangedEventArgs e)
    {
      if (e.State == DetailsStates.Show)
        Properties.PanelHolder.ShowPanel();
    }

    /// <summary>
    /// A stored template is loaded and applied. When there is no stream, the default entry clears
    /// the template, and any other entry switches the combo to the default. The guard is dropped
    /// before that switch, so the Changed event it can cause is handled and not skipped. The
    /// finally block clears the guard in every case.
    /// </summary>
    private void templatesSettingsController_Changed(object sender, EventArgs e)
    {
      if (!m_templateChanging)
      {
        m_templateChanging = true;

        try
        {
          using (var stream = m_templatesSettingsController.GetCurrentSettingsStream())
          {
            if (!ReferenceEquals(stream, null))
            {
              var template = TreeViewTemplate.Load(stream, DIContainer.Get<SchemaViewerService>().TemplateContext);
              setTemplate(template);
            }
            else
            {
              var defaultInfo = DIContainer.Get<SchemaViewerOptionsUIService>().GetTreeDefaultTemplateInfo(ModelViewerType);
              if (m_templatesSettingsController.CurrentSettings == defaultInfo)
              {
                setTemplate(null);
              }
              else
              {
                m_templateChanging = false;
                m_templatesSettingsController.SetCurrentSettings(defaultInfo);
              }
            }
          }
        }
        finally
        {
          m_templateChanging = false;
        }
      }
    }

    private void selectedObjectController_CollectionChanged(object sender, SelectedObjectCollectionChangedEventArgs e)
    {
      OnSelectedObjectCollectionChanged();
    }

    #endregion

    #endregion

    #region Managers

    private IModelViewManager m_manager;
    private object[] m_args;

    #endregion

    #region Controllers
    
    private FilterController<byte> m_rootLevelsController;
    private IOptionsWorkerController<ModelViewerOptions> m_optionsController;
    #endregion

    private readonly SelectedObjectController m_selectedObjectController;

    #endregion

    #region Private Event Handlers
    /// <summary>
    /// The check-style button has already flipped Down when this runs. The new state is saved if
    /// allowed, and then the focus source is rewired.
    /// </summary>
    private void barButtonTrackingFocusedObjectFromProperties_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (m_optionsController.CanSave)
      {
        m_optionsController.Options.TrackingFocusedObjectFromProperties = TrackingFocusedObjectFromProperties;
        m_optionsController.Save();
      }
      changeTrackingForFocusedObject();
    }

    /// <summary>
    /// Only the glyph button opens the filters panel. Other buttons keep the combo's default
    /// behaviour.
    /// </summary>
    private void barFiltersComboBoxEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
      {
        Filters.PanelHolder.ShowPanel(true);
      }
    }

    #endregion
    #region User Interface

    #region Instance Initialization

    /// <summary>
    /// Designer-generated setup of the toolbar, its combo editors, the layouts submenu, the dock
    /// manager and m_viewerPanel, which hosts the active viewer.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelViewer));
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
      this.m_barMain = new DevExpress.XtraBars.Bar();
      this.barComboBoxTemplates = new DevExpress.XtraBars.BarEditItem();
      this.templatesRepositoryItemImageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.m_images = new System.Windows.Forms.ImageList(this.components);
      this.barEditGroup = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemGroup = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.barComboBoxFilters = new DevExpress.XtraBars.BarEditItem();
      this.barFiltersComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.barButtonTrackingFocusedObjectFromProperties = new DevExpress.XtraBars.BarButtonItem();
      this.barLayouts = new DevExpress.XtraBars.BarSubItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.m_dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
      this.filtersRepositoryItemImageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.m_viewerPanel = new DevExpress.XtraEditors.PanelControl();
      ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.templatesRepositoryItemImageComboBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.barFiltersComboBoxEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_dockManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.filtersRepositoryItemImageComboBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_viewerPanel)).BeginInit();
      this.SuspendLayout();
      // 
      // m_barManager
      // 
      this.m_barManager.AllowCustomization = false;
      this.m_barManager.AllowMoveBarOnToolbar = false;
      this.m_barManager.AllowQuickCustomization = false;
      this.m_barManager.AllowShowToolbarsPopup = false;
      this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_barMain});
      this.m_barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_barManager.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_barManager.Categories1")))});
      this.m_barManager.DockControls.Add(this.barDockControlTop);
      this.m_barManager.DockControls.Add(this.barDockControlBottom);
      this.m_barManager.DockControls.Add(this.barDockControlLeft);
      this.m_barManager.DockControls.Add(this.barDockControlRight);
      this.m_barManager.DockManager = this.m_dockManager;
      this.m_barManager.Form = this;
      this.m_barManager.Images = this.m_images;
      this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barComboBoxFilters,
            this.barComboBoxTemplates,
            this.barLayouts,
            this.barButtonTrackingFocusedObjectFromProperties,
            this.barEditGroup});
      this.m_barManager.LargeImages = this.m_images;
      this.m_barManager.MaxItemId = 34;
      this.m_barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.barFiltersComboBoxEdit,
            this.filtersRepositoryItemImageComboBox,
            this.templatesRepositoryItemImageComboBox,
            this.repositoryItemGroup});
      // 
      // m_barMain
      // 
      this.m_barMain.BarName = "Main";
      this.m_barMain.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
      this.m_barMain.DockCol = 0;
      this.m_barMain.DockRow = 0;
      this.m_barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.m_barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barComboBoxTemplates, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditGroup),
            new DevExpress.XtraBars.LinkPersistInfo(this.barComboBoxFilters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonTrackingFocusedObjectFromProperties, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLayouts)});
      this.m_barMain.OptionsBar.AllowQuickCustomization = false;
      this.m_barMain.OptionsBar.DisableClose = true;
      this.m_barMain.OptionsBar.DisableCustomization = true;
      this.m_barMain.OptionsBar.DrawDragBorder = false;
      this.m_barMain.OptionsBar.MultiLine = true;
      this.m_barMain.OptionsBar.UseWholeRow = true;
      resources.ApplyResources(this.m_barMain, "m_barMain");
      // 
      // barComboBoxTemplates
      // 
      resources.ApplyResources(this.barComboBoxTemplates, "barComboBoxTemplates");
      this.barComboBoxTemplates.Edit = this.templatesRepositoryItemImageComboBox;
      this.barComboBoxTemplates.Id = 23;
      this.barComboBoxTemplates.Name = "barComboBoxTemplates";
      this.barComboBoxTemplates.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
      // 
      // templatesRepositoryItemImageComboBox
      // 
      resources.ApplyResources(this.templatesRepositoryItemImageComboBox, "templatesRepositoryItemImageComboBox");
      this.templatesRepositoryItemImageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("templatesRepositoryItemImageComboBox.Buttons"))))});
      this.templatesRepositoryItemImageComboBox.Name = "templatesRepositoryItemImageComboBox";
      this.templatesRepositoryItemImageComboBox.SmallImages = this.m_images;
      // 
      // m_images
      // 
      this.m_images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_images.ImageStream")));
      this.m_images.TransparentColor = System.Drawing.Color.Transparent;
      this.m_images.Images.SetKeyName(0, "TrackingFocusedObjectFromProperties.ico");
      this.m_images.Images.SetKeyName(1, "DockContainer_MainBarItemDefault.ico");
      // 
      // barEditGroup
      // 
      resources.ApplyResources(this.barEditGroup, "barEditGroup");
      this.barEditGroup.Edit = this.repositoryItemGroup;
      this.barEditGroup.Id = 33;
      this.barEditGroup.Name = "barEditGroup";
      this.barEditGroup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
      this.barEditGroup.EditValueChanged += new System.EventHandler(this.barEditGroup_EditValueChanged);
      // 
      // repositoryItemGroup
      // 
      resources.ApplyResources(this.repositoryItemGroup, "repositoryItemGroup");
      this.repositoryItemGroup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemGroup.Buttons"))))});
      this.repositoryItemGroup.Name = "repositoryItemGroup";
      this.repositoryItemGroup.PopupSizeable = true;
      // 
      // barComboBoxFilters
      // 
      resources.ApplyResources(this.barComboBoxFilters, "barComboBoxFilters");
      this.barComboBoxFilters.Edit = this.barFiltersComboBoxEdit;
      this.barComboBoxFilters.Id = 9;
      this.barComboBoxFilters.Name = "barComboBoxFilters";
      this.barComboBoxFilters.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
      // 
      // barFiltersComboBoxEdit
      // 
      resources.ApplyResources(this.barFiltersComboBoxEdit, "barFiltersComboBoxEdit");
      this.barFiltersComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("barFiltersComboBoxEdit.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("barFiltersComboBoxEdit.Buttons1"))), resources.GetString("barFiltersComboBoxEdit.Buttons2"), ((int)(resources.GetObject("barFiltersComboBoxEdit.Buttons3"))), ((bool)(resources.GetObject("barFiltersComboBoxEdit.Buttons4"))), ((bool)(resources.GetObject("barFiltersComboBoxEdit.Buttons5"))), ((bool)(resources.GetObject("barFiltersComboBoxEdit.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("barFiltersComboBoxEdit.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("barFiltersComboBoxEdit.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("barFiltersComboBoxEdit.Buttons9"), resources.GetObject("barFiltersComboBoxEdit.Buttons10"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("barFiltersComboBoxEdit.Buttons11"))), ((bool)(resources.GetObject("barFiltersComboBoxEdit.Buttons12"))))});
      this.barFiltersComboBoxEdit.Name = "barFiltersComboBoxEdit";
      this.barFiltersComboBoxEdit.SmallImages = this.m_images;
      this.barFiltersComboBoxEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.barFiltersComboBoxEdit_ButtonClick);
      // 
      // barButtonTrackingFocusedObjectFromProperties
      // 
      this.barButtonTrackingFocusedObjectFromProperties.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonTrackingFocusedObjectFromProperties, "barButtonTrackingFocusedObjectFromProperties");
      this.barButtonTrackingFocusedObjectFromProperties.Id = 32;
      this.barButtonTrackingFocusedObjectFromProperties.ImageIndex = 0;
      this.barButtonTrackingFocusedObjectFromProperties.Name = "barButtonTrackingFocusedObjectFromProperties";
      this.barButtonTrackingFocusedObjectFromProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTrackingFocusedObjectFromProperties_ItemClick);
      // 
      // barLayouts
      // 
      this.barLayouts.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      resources.ApplyResources(this.barLayouts, "barLayouts");
      this.barLayouts.Id = 31;
      this.barLayouts.ImageIndex = 1;
      this.barLayouts.LargeImageIndex = 1;
      this.barLayouts.Name = "barLayouts";
      this.barLayouts.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
      // 
      // m_dockManager
      // 
      this.m_dockManager.Form = this;
      this.m_dockManager.Images = this.m_images;
      this.m_dockManager.MenuManager = this.m_barManager;
      this.m_dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
      // 
      // filtersRepositoryItemImageComboBox
      // 
      resources.ApplyResources(this.filtersRepositoryItemImageComboBox, "filtersRepositoryItemImageComboBox");
      this.filtersRepositoryItemImageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("filtersRepositoryItemImageComboBox.Buttons"))))});
      this.filtersRepositoryItemImageComboBox.Name = "filtersRepositoryItemImageComboBox";
      // 
      // m_viewerPanel
      // 
      this.m_viewerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      resources.ApplyResources(this.m_viewerPanel, "m_viewerPanel");
      this.m_viewerPanel.Name = "m_viewerPanel";
      // 
      // ModelViewer
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_viewerPanel);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "ModelViewer";
      ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.templatesRepositoryItemImageComboBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.barFiltersComboBoxEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_dockManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.filtersRepositoryItemImageComboBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_viewerPanel)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    
    #region Generated Controls
    
    private IContainer components = null;
    private BarManager m_barManager;
    private Bar m_barMain;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private ImageList m_images;
    private BarEditItem barComboBoxFilters;
    private RepositoryItemImageComboBox barFiltersComboBoxEdit;
    private RepositoryItemImageComboBox filtersRepositoryItemImageComboBox;
    private BarEditItem barComboBoxTemplates;
    private RepositoryItemImageComboBox templatesRepositoryItemImageComboBox;
    private BarSubItem barLayouts;
    private DevExpress.XtraBars.Docking.DockManager m_dockManager;
    private DevExpress.XtraEditors.PanelControl m_viewerPanel;
    private BarButtonItem barButtonTrackingFocusedObjectFromProperties;
    private BarEditItem barEditGroup;
    private RepositoryItemImageComboBox repositoryItemGroup;

    #endregion

    #endregion

    /// <summary>
    /// Gives the filter settings controller access to the filter profile's current entry and
    /// expanded flag in ModelViewerOptions. Saving goes through the shared options controller.
    /// </summary>
    private sealed class FiltersSettingsControllerPropertiesHolder : ISettingsControllerPropertiesHolder
    {
      private readonly IOptionsWorkerController<ModelViewerOptions> m_optionsController;
      public FiltersSettingsControllerPropertiesHolder(IOptionsWorkerController<ModelViewerOptions> optionsController)
      {
        if (ReferenceEquals(optionsController, null))
        {
          throw new ArgumentNullException("optionsController");
        }
        m_optionsController = optionsController;
      }

      public LayoutSettingsInfo CurrentSettings
      {
        [DebuggerStepThrough]
        get { return m_optionsController.Options.CurrentSettings; }
        [DebuggerStepThrough]
        set { m_optionsController.Options.CurrentSettings = value; }
      }

      public bool Expanded
      {
        [DebuggerStepThrough]
        get { return m_optionsController.Options.Expanded; }
        [DebuggerStepThrough]
        set { m_optionsController.Options.Expanded = value; }
      }

      public bool CanSave
      {
        [DebuggerStepThrough]
        get { return m_optionsController.CanSave; }
      }

      public void Save()
      {
        m_optionsController.Save();
      }
    }

    /// <summary>
    /// Template counterpart that stores the current entry in TemplatesCurrentSettings. Expanded
    /// always reads true, and writes to it are ignored.
    /// </summary>
    private sealed class TemplatesSettingsControllerPropertiesHolder : ISettingsControllerPropertiesHolder
    {
      private readonly IOptionsWorkerController<ModelViewerOptions> m_optionsController;
      public TemplatesSettingsControllerPropertiesHolder(IOptionsWorkerController<ModelViewerOptions> optionsController)
      {
        if (ReferenceEquals(optionsController, null))
        {
          throw new ArgumentNullException("optionsController");
        }
        m_optionsController = optionsController;
      }

      public LayoutSettingsInfo CurrentSettings
      {
        [DebuggerStepThrough]
        get { return m_optionsController.Options.TemplatesCurrentSettings; }
        [DebuggerStepThrough]
        set { m_optionsController.Options.TemplatesCurrentSettings = value; }
      }

      public bool Expanded
      {
        [DebuggerStepThrough]
        get { return true; }
        [DebuggerStepThrough]
        set { }
      }

      public bool CanSave
      {
        [DebuggerStepThrough]
        get { return m_optionsController.CanSave; }
      }

      public void Save()
      {
        m_optionsController.Save();
      }
    }
  }
}
