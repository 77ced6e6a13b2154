/*
 * Base for contexts that pair a plain viewer and a tree viewer of a model and supply what the
 * surrounding UI needs from them: data grouping variants, filters, root levels, a filter values
 * context and a refresh hook for docked panels. The constructor puts FakeViewerControl.Instance in
 * place of a missing viewer, so TreeViewer and PlainViewer never return null, and Dispose later
 * skips those fakes. Derived classes supply the groups, filters and levels. The base turns the
 * groups into variants and builds a default filter context.
 */
using System;
using System.Collections.Generic;

using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.TraceabilityTree.Model;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Shared;

namespace Quest.Schema.Common.UI.ModelViewers
{
    public abstract class ModelViewerContext: IDisposable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IViewerControl m_treeViewer;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IViewerControl m_plainViewer;

        /// <summary>
        /// Null whenever the plain viewer does not implement IObjectSelectionViewer, so callers of
        /// PlainViewerWithSelection must check for null; the same holds for the tree field below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IObjectSelectionViewer m_plainViewerWithSelection;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IObjectSelectionViewer m_treeViewerWithSelection;

        ///<summary>
        /// DataGroupInfos, available in user interface
        ///</summary>
        protected abstract IEnumerable<DataGroupInfo> DataGroups { get; }

        public abstract IEnumerable<FilterInfo> Filters { get; }

        public abstract List<byte> DefaultRootLevels { get; }

        public abstract byte[] RootLevels { get; }

        public abstract GridViewController<SelectedObject> GetSelectedViewerGridController();

        protected ModelViewerContext(IViewerControl plainViewer, IViewerControl treeViewer)
        {
            plainViewer = plainViewer ?? FakeViewerControl.Instance;
            treeViewer = treeViewer ?? FakeViewerControl.Instance;
            // At least one real viewer is required. Passing null or a fake for both throws, and
            // the exception names plainViewer even though either viewer would satisfy the check.
            if (plainViewer.IsFake && treeViewer.IsFake)
            {
                throw new ArgumentNullException("plainViewer");
            }
            this.m_plainViewer = plainViewer;
            this.m_treeViewer = treeViewer;
            this.m_plainViewerWithSelection = plainViewer as IObjectSelectionViewer;
            this.m_treeViewerWithSelection = treeViewer as IObjectSelectionViewer;
        }

        #region Common

        /// <summary>
        /// Gets the tree viewer.
        /// </summary>
        /// <value>The tree viewer.</value>
        public IViewerControl TreeViewer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_treeViewer;
            }
        }

        /// <summary>
        /// Gets the plain viewer.
        /// </summary>
        /// <value>The plain viewer.</value>
        public IViewerControl PlainViewer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_plainViewer;
            }
        }

        /// <summary>
        /// Gets the tree viewer.
        /// </summary>
        /// <value>The tree viewer.</value>
        public IObjectSelectionViewer TreeViewerWithSelection
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_treeViewerWithSelection;
            }
        }

        /// <summary>
        /// Gets the plain viewer.
        /// </summary>
        /// <value>The plain viewer.</value>
        public IObjectSelectionViewer PlainViewerWithSelection
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_plainViewerWithSelection;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only viewers passed in are disposed. The shared fake instance is skipped because every
        /// context that lacked a viewer holds the same object. A real viewer must implement
        /// IDisposable, or the cast throws InvalidCastException.
        /// </summary>
        public virtual void Dispose()
        {
            if (!ReferenceEquals(m_treeViewer, null) && !m_treeViewer.IsFake)
            {
                ((IDisposable)m_treeViewer).Dispose();
            }
            if (!ReferenceEquals(m_plainViewer, null) && !m_plainViewer.IsFake)
            {
                ((IDisposable)m_plainViewer).Dispose();
            }
        }

        #endregion

        public virtual IEnumerable<List<DataGroupInfo>> GetDataGroupVariants()
        {
            // Derived classes only list their DataGroups; building the sequence of grouping lists
            // from them is left to CombinationHelper.
            return CombinationHelper.GetAllVariants<DataGroupInfo>(DataGroups);
        }

        public virtual FilterValuesContext GetFilterContext(List<byte> rootLevels, IModelViewManager manager)
        {
            return new ModelViewerFilterValuesContext(rootLevels, manager);
        }

        /// <summary>
        /// Empty by default, so contexts that have no docked panels to update need not override it.
        /// </summary>
        public virtual void Refresh(ProviderPlatforms platform, IModelViewManager manager, DockContainerControllerAdv dockController)
        {
        }
    }
}
